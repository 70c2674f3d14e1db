/*
 * Registers the fixed combo box that the tube validate command reads to choose one sweep along all
 * curves or one tube per curve.
 */
using SpaceClaim.Api.V22.Examples.Properties;

namespace SpaceClaim.Api.V22.Examples
{
    static class InsertTubeBalayageComboBox
    {
        private const string commandName = "Weldments_v25r1.InsertTubeBalayage";

        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            // Index 0 makes the first item the default.
            command.ControlState = ComboBoxState.CreateFixed(items, 0);
        }

        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }

        private static readonly string[] items = new string[]
        {
            Resources.BalayageOK,
            Resources.BalayagePasOK
        };
    }
}
