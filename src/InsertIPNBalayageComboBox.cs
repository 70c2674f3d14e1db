/*
 * Registers the sweep-mode combo box as a fixed two-item list, first item selected, and exposes
 * its command by name.
 */
namespace SpaceClaim.Api.V22.Examples
{
    static class InsertIPNBalayageComboBox
    {
        private readonly static string[] items = new string[] {Properties.Resources.BalayagePasOK, Properties.Resources.BalayageOK};
        private const string commandName = "Weldments_v25r1.InsertIPNBalayage";

        public static void Initialize()
        {
            Command command = Command.Create(commandName);

            // CreateFixed allows only the listed items and starts on index 0.
            command.ControlState = ComboBoxState.CreateFixed(items, 0);
        }

        public static Command Command
        {
            get
            {
                return Command.GetCommand(commandName);
            }
        }
    }
}
