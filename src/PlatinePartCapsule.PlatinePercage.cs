/*
 * Registers a command that has a French label and no control state, and makes it reachable through
 * a static property that looks it up by name. Its name has no "Weldments_v25r1." prefix, so
 * lookups must use exactly this string.
 */
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using RU = SpaceClaim.Api.V22.Examples.Properties.Resources;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Geometry;
using System.Windows.Forms;
using static SpaceClaim.Api.V22.Command;
using static SpaceClaim.Api.V22.Window;
using static SpaceClaim.Api.V22.UI.ToolGuide;
using static SpaceClaim.Api.V22.Examples.WriteBlock;

namespace SpaceClaim.Api.V22.Examples
{
    static class PlatinePartPercageCheckBox
    {
        private const string commandName = "PlatinePartPercage";
        private const string commandText = "Ajoute un perçage";
        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            // Only the text is set. No control state is created, and none is read anywhere here.
            command.Text = commandText;
        }
        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }
    }
}
