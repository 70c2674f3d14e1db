/*
 * Creates a command under a fixed name with "2" as its starting text. Command looks it up by that
 * name on each access, so it finds it only after Initialize has created it.
 */
namespace SpaceClaim.Api.V22.Examples
{
    static class EmboutRondGapTextBox
    {
        private const string commandName = "Weldments_v25r1.EmboutRondGapTextBox";
        private const string commandText = "2";

        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.Text = commandText;
        }

        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }
    }
}
