/*
 * Wraps a spin box command. Initialize creates it with a starting state, and Value reads or
 * rewrites that SpinBoxState through the command found by name. Value must not be read before
 * Initialize, since the getter casts ControlState to SpinBoxState.
 */
using SpaceClaim.Api.V22;

namespace SpaceClaim.Api.V22.Examples
{
    static class GoussetSimpleLength2SpinBox
    {
        const string commandName = "Weldments_v25r1.GoussetSimpleLongueur2";
        public static void Initialize()
        {
            var command = Command.Create(commandName);
            command.ControlState = SpinBoxState.Create(30, 10, 300); // Default value, min, max
        }

        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }

        public static double Value
        {
            get
            {
                
                // The cast assumes ControlState still holds the SpinBoxState set by Initialize or
                // by the setter.
                var state = (SpinBoxState)Command.ControlState;
                return state.Value;
            }

            set
            {
                var state = (SpinBoxState)Command.ControlState;
                // Minimum and maximum are copied from the old state, so only the value changes.
                Command.ControlState = SpinBoxState.Create(value, state.MinimumValue, state.MaximumValue);
            }
        }
    }
}
