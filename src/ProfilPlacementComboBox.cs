/*
 * Registers a fixed combo box of nine placement choices and exposes its command by name. The first
 * two labels come from resources and the other seven are literal strings.
 */
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;

namespace SpaceClaim.Api.V22.Examples
{
    static class ProfilPlacementComboBox
    {
        private static readonly string[] items = new string[]
            {
                Resources.CenterText,
                Resources.CenterBasText,
                "Centre haut",
                "Gauche bas",
                "Gauche centre",
                "Gauche haut",
                
                "Droit bas",
                "Droit centre",
                "Droit haut"
            };

        const string commandName = "Weldments_v25r1.ProfilPlacement";

        public static void Initialize()
        {
            // Unlike the rectangle combo box, there is no check for an existing command before
            // creating it.
            Command comboBox = Command.Create(commandName);

            // Index 0 makes the Resources.CenterText entry the default choice.
            comboBox.ControlState = ComboBoxState.CreateFixed(items, 0);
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
