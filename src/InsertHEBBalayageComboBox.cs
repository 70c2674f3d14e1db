//Script pour insérer un profil HEB en combobox
namespace SpaceClaim.Api.V22.Examples
{
    internal static class InsertHEBBalayageComboBox
    {
        private const string commandName = "Weldments_v25r1.InsertHEBBalayage";
        private static readonly string[] items =
            {
            Properties.Resources.BalayagePasOK,
            Properties.Resources.BalayageOK,
            };

        //Création de la combobox du balayage
        public static void Initialize()
        {
            // set up the control state for the options button
            Command command = Command.Create(commandName);
            command.ControlState = ComboBoxState.CreateFixed(items, 0);
        }

        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }
    }
}
