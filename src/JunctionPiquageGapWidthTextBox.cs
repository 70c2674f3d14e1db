using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;


namespace SpaceClaim.Api.V22.Examples
{
    static class JunctionPiquageGapWidthTextBox
    {
        private const string commandName = "Weldments_v25r1.JunctionPiquageGapWidthTextBox";
        private const string commandText = "0";

        /// <summary>
        /// Initializes the command with its intial value.
        /// </summary>
        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.Text = "0";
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
