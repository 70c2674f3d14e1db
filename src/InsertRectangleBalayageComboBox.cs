/*
 * Registers a fixed combo box command offering two sweep choices from resources, with the first
 * choice preselected, and exposes the command by name for other code to read.
 */
using SpaceClaim.Api.V22.Examples.Properties;


namespace SpaceClaim.Api.V22.Examples
{
    static class InsertRectangleBalayageComboBox
    {
        const string commandName = "Weldments_v25r1.InsertRectangleBalayage";
        private static readonly string[] items = {Resources.BalayagePasOK, Resources.BalayageOK };

        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.ControlState = ComboBoxState.CreateFixed(items, 0);
            
        }

        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }
    }
}
