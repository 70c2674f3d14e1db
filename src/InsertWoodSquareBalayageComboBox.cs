using SpaceClaim.Api.V22.Examples.Properties;


namespace SpaceClaim.Api.V22.Examples
{
    static class InsertWoodSquareBalayageComboBox
    {
        // This is a ComboBoxState where the input commands are fixed
        // This combox box state is referenced in the ribbon

        const string commandName = "Weldments_v25r1.InsertWoodSquareBalayage";
        static readonly string[] items = new[] { Resources.BalayagePasOK ,Resources.BalayageOK, };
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
