/*
 * Creates the spin-box command for the corner radius and gives int access to its value through a
 * static property. The validate command converts this value to metres with .001 and uses it both
 * for the corner arcs and to place the hole centres R inside each corner.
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
    static class PlatinePartRayonSpinBox
    {
        private const string commandName = "Weldments_v25r1.PlatinePartRayon";
        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            
            // Starts at 20 and allows 5 to 30. For example, 20 gives R = 0.02.
            command.ControlState = SpinBoxState.Create(20, 5, 30);
        }
        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }
        public static int Value
        {
            get
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                // Reading truncates any fractional value to an int.
                return (int)state.Value;
            }
            set
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                // The new state keeps the previous bounds and changes only the value.
                Command.ControlState = SpinBoxState.Create(value, state.MinimumValue, state.MaximumValue);
            }
        }
    }
}
