/*
 * Creates and reads the named controls used by the tenon tube command, and provides the capsule
 * that opens its tool. Each spin box helper registers a command with a default value and a minimum
 * and maximum, and each text box helper registers a command with default text. Controls are always
 * found again by command name, so Initialize must run before Command or Value is used. The capsule
 * initializes the length spin box and the three text boxes, enables itself from a LexActivator
 * licence or trial check, and on click installs a TenonTube tool in the active window. The tool
 * shows its options panel and a validate button.
 */
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Unsupported;
using SpaceClaim.Api.V22.Modeler;
using System.Windows.Forms;
using Cryptlex;      // For Cryptlex Licence activation Message Box

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Spin box holding the tenon tube length.
    /// </summary>
    static class TenonTubeLengthSpinBox
    {
        private const string commandName = "Weldments_v25r1.TenonTubeLength";

        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            // Default 30 within 10 to 300; the argument order is value, minimum, maximum, as the
            // Value setter shows.
            command.ControlState = SpinBoxState.Create(30, 10, 300);
        }

        public static Command Command
        {
            get
            {
                // Looked up by name on each access, so it returns the command registered by
                // Initialize.
                return Command.GetCommand(commandName);
            }
        }

        public static double Value
        {
            get
            {
                // The control state must be a SpinBoxState; the cast fails otherwise.
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                return (double)state.Value;
            }
            set
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                // The whole control state is replaced, so the current minimum and maximum are read
                // first and carried over with the new value.
                Command.ControlState = SpinBoxState.Create(value, state.MinimumValue, state.MaximumValue);
            }
        }
    }

    static class TenonTubeGapLengthSpinBox
    {
        private const string commandName = "Weldments_v25r1.TenonTubeGapLength";

        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            // Default 2 within 1 to 10.
            command.ControlState = SpinBoxState.Create(2, 1, 10);
        }

        public static Command Command
        {
            get
            {
                return Command.GetCommand(commandName);
            }
        }

        public static double Value
        {
            get
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                return (double)state.Value;
            }
            set
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                Command.ControlState = SpinBoxState.Create(value, state.MinimumValue, state.MaximumValue);
            }
        }
    }

    static class TenonTubeGapWidthSpinBox
    {
        private const string commandName = "Weldments_v25r1.TenonTubeGapWidth";

        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            // Default 1 within 0.1 to 10; this is the only spin box here whose range allows values
            // below 1.
            command.ControlState = SpinBoxState.Create(1, 0.1, 10);
        }

        public static Command Command
        {
            get
            {
                return Command.GetCommand(commandName);
            }
        }

        public static double Value
        {
            get
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                return (double)state.Value;
            }
            set
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                Command.ControlState = SpinBoxState.Create(value, state.MinimumValue, state.MaximumValue);
            }
        }
    }

    static class TenonTubeGapHeigthSpinBox
    {
        private const string commandName = "Weldments_v25r1.TenonTubeGapHeigth";

        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            // Default 5 within 1 to 10.
            command.ControlState = SpinBoxState.Create(5, 1, 10);
        }

        public static Command Command
        {
            get
            {
                return Command.GetCommand(commandName);
            }
        }

        public static double Value
        {
            get
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                return (double)state.Value;
            }
            set
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                Command.ControlState = SpinBoxState.Create(value, state.MinimumValue, state.MaximumValue);
            }
        }
    }

    /// <summary>
    /// Text box command; its content is the command's Text, starting at the value below.
    /// </summary>
    static class GapLengthTextBox
    {
        private const string commandName = "Weldments_v25r1.GapLengthTextBox";
        private const string commandText = "0.2";

        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.Text = commandText;
        }

        public static Command Command
        {
            get
            {
                return Command.GetCommand(commandName);
            }
        }
    }

    static class GapWidthTextBox
    {
        private const string commandName = "Weldments_v25r1.GapWidthTextBox";
        private const string commandText = "0.2";

        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.Text = commandText;
        }

        public static Command Command
        {
            get
            {
                return Command.GetCommand(commandName);
            }
        }
    }

    static class GapHeightTextBox
    {
        private const string commandName = "Weldments_v25r1.GapHeightTextBox";
        /// <summary>
        /// This text box starts at "0", unlike the other two, which start at "0.2".
        /// </summary>
        private const string commandText = "0";

        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.Text = commandText;
        }

        public static Command Command
        {
            get
            {
                return Command.GetCommand(commandName);
            }
        }
    }


    class TenonTubeCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.TenonTube";

        public TenonTubeCapsule()
          : base(CommandName,
          Properties.Resources.TenonTubeText,
          (Image)Properties.Resources.TenonTubeImage,
          Properties.Resources.TenonTubeHint)
        {
        }

        /// <summary>
        /// The command stays disabled until the licence check in OnUpdate enables it. Only the
        /// length spin box and the three text boxes are created here.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
            TenonTubeLengthSpinBox.Initialize();
            GapLengthTextBox.Initialize();
            GapWidthTextBox.Initialize();
            GapHeightTextBox.Initialize();
        }

        /// <summary>
        /// Same licence logic as the other capsule: enabled when either the licence or the trial
        /// check returns 0. An error is shown in a message box and leaves the command disabled.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("PRODUCT-DATA-PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT-ID-PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                int status = LexActivator.IsLicenseGenuine();

                int trial = LexActivator.IsTrialGenuine();

                if (status == 0 || trial == 0)
                {
                    string messageBoxText = "License is activated: " + status.ToString();
                    command.IsEnabled = true;
                }
                else
                {
                    string messageBoxText = "License is not activated: " + status.ToString();
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                string messageBoxText = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(messageBoxText);
            }
        }

        /// <summary>
        /// Nothing happens without an active window; otherwise the window's current tool is
        /// replaced by a new TenonTube tool.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            window.SetTool(new TenonTube());
        }

        /// <summary>
        /// Tool working in solid interaction mode.
        /// </summary>
        class TenonTube : Tool
        {
            double TenonTubeHeigth;
            double TenonTubeGapLength;

            public TenonTube()
              : base(InteractionMode.Solid)
            {
            }

            /// <summary>
            /// The options panel layout is read from the project resources.
            /// </summary>
            public override string OptionsXml
            {
                get
                {
                    return Properties.Resources.TenonTubeOptions;
                }
            }

            /// <summary>
            /// Reset must run first so that rendering and status text are set before the guide
            /// layout appears.
            /// </summary>
            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }

            /// <summary>
            /// Returning false leaves clicks unhandled by this tool.
            /// </summary>
            protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }

            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                // The validate button is found by command name, so that command must already be
                // registered.
                layout.AddButton(Command.GetCommand("Weldments_v25r1.TenonTubeValidate"));
                SetToolGuideLayout(layout);
            }

            private void Reset()
            {
                // Clears any preview graphics and sets the status-bar prompt from resources.
                Rendering = null;
                StatusText = Properties.Resources.GussetSimpleStatusText;
            }

            protected override void OnEnable(bool enable)
            {
            }
        }

    } // class TenonTubeCapsule : CommandCapsule
} // namespace SpaceClaim.Api.V22.Examples
