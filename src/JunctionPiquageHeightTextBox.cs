using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;


namespace SpaceClaim.Api.V22.Examples
{
    static class JunctionPiquageHeightTextBox
    {
        private const string commandName = "Weldments_v25r1.JunctionPiquageHeightTextBox";
        private const string commandText = "10";

        /// <summary>
        /// Initializes the command with its intial value.
        /// </summary>
        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.Text = commandText;
        }

        /// <summary>
        /// Gets the Command object associated with this control.
        /// </summary>
        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }
    }
}
