/*
 * Registers a fixed combo box command whose two items come from resources, with the first item
 * selected at start.
 */
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;

namespace SpaceClaim.Api.V22.Examples
{
    internal static class InsertHEABalayageComboBox
    {
        private const string commandName = "Weldments_v25r1.InsertHEABalayage";
        public static void Initialize()
        {

            Command c = Command.Create(commandName);
            c.ControlState = (ControlState)ComboBoxState.CreateFixed(items, 0);
        }
        public static Command Command
        {
            get { return SpaceClaim.Api.V22.Command.GetCommand(commandName); }
        }

        /// <summary>
        /// Order matters: index 0 in Initialize selects the first of these two resource strings.
        /// </summary>
        readonly static string[] items = new string[] { Resources.BalayagePasOK, Resources.BalayageOK };
    }
}
