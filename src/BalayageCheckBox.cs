/*
 * Registers a command under a fixed name with no control state, and gets that same command back by
 * name lookup.
 */
using System.Windows.Forms;
using SpaceClaim.Api.V22;

namespace SpaceClaim.Api.V22.Examples
{
    static class BalayageCheckBox
    {

        private const string commandName = "Weldments_v25r1.BalayageCheckBox";

        public static void Initialize()
        {

            Command typeCommand = Command.Create(commandName);
        }

        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }
    }
}
