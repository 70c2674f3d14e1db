/*
 * Registers the fixed combo box that the rectangle validate command reads; its two entries come
 * from the BalayagePasOK and BalayageOK resources, and that command compares the chosen text with
 * "Oui"/"Yes" and "Non"/"No".
 */
using System.IO;

namespace SpaceClaim.Api.V22.Examples
{
    static class InsertCorniereRectangleBalayageComboBox
    {
        const string commandName = "Weldments_v25r1.InsertCorniereRectangleBalayage";

        public static void Initialize()
        {
            var command = Command.Create(commandName);
            command.ControlState = ComboBoxState.CreateFixed(items, 0);
        }

        public static Command Command
        {
            get { return SpaceClaim.Api.V22.Command.GetCommand(commandName); }
        }

        static readonly string[] items = new string[] { Properties.Resources.BalayagePasOK, Properties.Resources.BalayageOK };
    }
}
