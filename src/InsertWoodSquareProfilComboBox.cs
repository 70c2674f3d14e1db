using SpaceClaim.Api.V22.Examples.Properties;
using static System.Net.Mime.MediaTypeNames;
using SpaceClaim.Api.V22;
using Frame = SpaceClaim.Api.V22.Geometry.Frame;
using Image = System.Drawing.Image;

namespace SpaceClaim.Api.V22.Examples
{
    static class InsertWoodSquareProfilComboBox
    {
        // This is a ComboBoxState where the input commands are fixed
        // This combox box state is referenced in the ribbon

        const string commandName = "Weldments_v25r1.InsertWoodSquareProfilType";
        static readonly string[] items = new[] { "150x150"};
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
