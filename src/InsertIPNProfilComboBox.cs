/*
 * Registers the IPN size combo box as a fixed list from IPN100 to IPN300 with the first size
 * selected, and exposes the command by name for the tool and the validate command.
 */
using System.Collections.Generic;

namespace SpaceClaim.Api.V22.Examples
{
    static class InsertIPNProfilComboBox
    {
        private readonly static string[] items = new string[] { "IPN100", "IPN120", "IPN140", "IPN160", "IPN180", "IPN200", "IPN220", "IPN240", "IPN260", "IPN280", "IPN300" };
        private const string commandName = "Weldments_v25r1.InsertIPNProfilType";

        public static void Initialize()
        {
            Command command = Command.Create(commandName);

            // The list passed to CreateFixed is built locally; the combo box shows these eleven
            // sizes in this order.
            List<string> items = new List<string>()
            {
                "IPN100", "IPN120", "IPN140", "IPN160", "IPN180", "IPN200", "IPN220", "IPN240", "IPN260", "IPN280", "IPN300"
            };

            // Index 0 makes IPN100 the starting choice.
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
