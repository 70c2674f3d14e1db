namespace SpaceClaim.Api.V22.Examples
{
    using SpaceClaim.Api.V22.Extensibility;

    /// <summary>
    /// Represents the insert type UPE combobox during the load of the Add-In. Setting up list element for balayage variable
    /// </summary>
    internal static class InsertUPEBalayageComboBox
    {
        private static readonly string[] items = new string[] { Properties.Resources.BalayagePasOK, Properties.Resources.BalayageOK };
        private const string commandName = "Weldments_v25r1.InsertUPEBalayage";

        /// <summary>
        /// Creates a combobox for the UPE sweep option and set its contents.
        /// </summary>
        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.ControlState = ComboBoxState.CreateFixed(items, 0);
        }

        /// <summary>
        /// Gets the command for the combobox.
        /// </summary>
        public static Command Command
        {
            get
            {
                return Command.GetCommand(commandName);
            }
        }
    }
}
