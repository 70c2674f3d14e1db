/*
 * Registers a command shown as a fixed combo box holding two resource strings, and gets that
 * command back by name lookup.
 */
using System.Windows.Forms;
using SpaceClaim.Api.V22;

namespace SpaceClaim.Api.V22.Examples
{
    static class InsertSquareDrawBalayageComboBox
    {

        private const string commandName = "Weldments_v25r1.InsertSquareDrawBalayageType";
        private static readonly string[] items = new[] { Properties.Resources.BalayagePasOK, Properties.Resources.BalayageOK };

        public static void Initialize()
        {

            Command typeCommand = Command.Create(commandName);
            // CreateFixed fixes the item list, and index 0 makes BalayagePasOK the starting
            // choice.
            typeCommand.ControlState =ComboBoxState.CreateFixed (items, 0);
        }

        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }
    }
}
