using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Modeler;
using System.IO;

namespace SpaceClaim.Api.V22.Examples
{
    static class JunctionPiquageQtySpinBox
    {
        private const string commandName = "Weldments_v25r1.JunctionPiquageQty";

        /// <summary>
        /// Initializes the command with its ControlState.
        /// </summary>
        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.ControlState = SpinBoxState.Create(3, 1, 20);
        }

        /// <summary>
        /// Gets the Command object associated with this control.
        /// </summary>
        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }

        /// <summary>
        /// Gets or sets the value in this SpinBox.
        /// </summary>
        public static int Value
        {
            get
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                return (int)state.Value;
            }

            set
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                Command.ControlState = SpinBoxState.Create(value, state.MinimumValue, state.MaximumValue);
            }
        }
    }
}
