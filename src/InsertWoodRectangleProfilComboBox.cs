using SpaceClaim.Api.V22.Examples.Properties;
using static System.Net.Mime.MediaTypeNames;
using SpaceClaim.Api.V22;
using Frame = SpaceClaim.Api.V22.Geometry.Frame;
using Image = System.Drawing.Image;

namespace SpaceClaim.Api.V22.Examples
{
    static class InsertWoodRectangleProfilComboBox
    {
        // This is a ComboBoxState where the input commands are fixed
        // This combox box state is referenced in the ribbon

        const string commandName = "Weldments_v25r1.InsertWoodRectangleProfilType";
        static readonly string[] items = new[] { "60x40", "80x40", "60x80", "100x80", "120x100", "220x80", "160x60", "100x50", "140x40", "140x25", "120x25", "100x25" };
        public static void Initialize()
        {
            Command command = Command.Create(commandName);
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
