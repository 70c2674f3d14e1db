/*
 * Registers the SpaceClaim commands behind a plate tool: seven integer spin boxes, three check
 * boxes, and a capsule whose button starts an interactive tool. Each spin-box wrapper looks up its
 * command by name on every access and stores its value in a SpinBoxState. Its Initialize must
 * therefore run before its Value is read or written, and PlatineCapsule.OnInitialize runs it for
 * all ten controls. The capsule enables its button only when a LexActivator license or trial check
 * succeeds and a window is active. Running it installs the nested Platine tool, which accepts only
 * design faces and shows a validate button in its tool guide.
 */
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.AddInLibrary;
using System.Drawing;
using System.Windows.Forms;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Wraps the length spin box; the other spin-box classes below repeat this pattern, each with
    /// its own command name, default and range.
    /// </summary>
    internal static class PlatineLongueurSpinBox
    {
        /// <summary>
        /// Both Initialize and the Command getter use this key, so the state set at start-up is the
        /// one the property later finds.
        /// </summary>
        private const string commandName = "Weldments_v25r1.PlatineLongueur";
        /// <summary>
        /// Registers the command with a spin-box state of 150 within 30 to 400. Reading or writing
        /// Value before this would fail, since the command or its state would not exist yet.
        /// </summary>
        public static void Initialize()
        {
            var command = SpaceClaim.Api.V22.Command.Create(commandName);
            command.ControlState = SpinBoxState.Create(150, 30, 400);
        }

        /// <summary>
        /// Looks the command up by name on each access rather than caching it.
        /// </summary>
        public static Command Command
        {
            get { return SpaceClaim.Api.V22.Command.GetCommand(commandName); }
        }

        public static int Value
        {
            get {
                // The cast throws if ControlState has been replaced by anything other than a
                // SpinBoxState.
                var valueState = (SpinBoxState)Command.ControlState; 
                return (int)valueState.Value; }
            set
            {
                // Builds a new state rather than editing the old one, carrying over the minimum
                // and maximum so only the value changes; e.g. writing 200 after Initialize yields
                // Create(200, 30, 400).
                var valueState = (SpinBoxState)Command.ControlState;
                Command.ControlState = SpinBoxState.Create(value, valueState.MinimumValue, valueState.MaximumValue);
            }
        }
    }

    /// <summary>
    /// Width spin box: default 120, range 30 to 400.
    /// </summary>
    internal static class PlatineLargeurSpinBox
    {
        private const string commandName = "Weldments_v25r1.PlatineLargeur";
        public static void Initialize()
        {
            var command = SpaceClaim.Api.V22.Command.Create(commandName);
            command.ControlState = SpinBoxState.Create(120, 30, 400);
        }

        public static Command Command
        {
            get { return SpaceClaim.Api.V22.Command.GetCommand(commandName); }
        }

        public static int Value
        {
            get
            {
                var valueState = (SpinBoxState)Command.ControlState;
                return (int)valueState.Value;
            }
            set
            {
                var valueState = (SpinBoxState)Command.ControlState;
                Command.ControlState = SpinBoxState.Create(value, valueState.MinimumValue, valueState.MaximumValue);
            }
        }
    }

    /// <summary>
    /// Distance spin box: default 30, range 5 to 200.
    /// </summary>
    internal static class PlatineDistanceSpinBox
    {
        private const string commandName = "Weldments_v25r1.PlatineDistance";
        public static void Initialize()
        {
            var command = SpaceClaim.Api.V22.Command.Create(commandName);
            command.ControlState = SpinBoxState.Create(30, 5, 200);
        }

        public static Command Command
        {
            get { return SpaceClaim.Api.V22.Command.GetCommand(commandName); }
        }

        public static int Value
        {
            get
            {
                var valueState = (SpinBoxState)Command.ControlState;
                return (int)valueState.Value;
            }
            set
            {
                var valueState = (SpinBoxState)Command.ControlState;
                Command.ControlState = SpinBoxState.Create(value, valueState.MinimumValue, valueState.MaximumValue);
            }
        }
    }

    /// <summary>
    /// Height spin box: default 20, range 5 to 30.
    /// </summary>
    internal static class PlatineHauteurSpinBox
    {
        private const string commandName = "Weldments_v25r1.PlatineHauteur";
        public static void Initialize()
        {
            var command = SpaceClaim.Api.V22.Command.Create(commandName);
            command.ControlState = SpinBoxState.Create(20, 5, 30);
        }

        public static Command Command
        {
            get { return SpaceClaim.Api.V22.Command.GetCommand(commandName); }
        }

        public static int Value
        {
            get
            {
                var valueState = (SpinBoxState)Command.ControlState;
                return (int)valueState.Value;
            }
            set
            {
                var valueState = (SpinBoxState)Command.ControlState;
                Command.ControlState = SpinBoxState.Create(value, valueState.MinimumValue, valueState.MaximumValue);
            }
        }
    }

    /// <summary>
    /// Radius spin box: default 20, range 5 to 30.
    /// </summary>
    internal static class PlatineRayonSpinBox
    {
        private const string commandName = "Weldments_v25r1.PlatineRayon";
        public static void Initialize()
        {
            var command = SpaceClaim.Api.V22.Command.Create(commandName);
            command.ControlState = SpinBoxState.Create(20, 5, 30);
        }

        public static Command Command
        {
            get { return SpaceClaim.Api.V22.Command.GetCommand(commandName); }
        }

        public static int Value
        {
            get
            {
                var valueState = (SpinBoxState)Command.ControlState;
                return (int)valueState.Value;
            }
            set
            {
                var valueState = (SpinBoxState)Command.ControlState;
                Command.ControlState = SpinBoxState.Create(value, valueState.MinimumValue, valueState.MaximumValue);
            }
        }
    }

    /// <summary>
    /// Diameter spin box: default 16, range 5 to 30.
    /// </summary>
    internal static class PlatineDiametreSpinBox
    {
        private const string commandName = "Weldments_v25r1.PlatineDiametre";
        public static void Initialize()
        {
            var command = SpaceClaim.Api.V22.Command.Create(commandName);
            command.ControlState = SpinBoxState.Create(16, 5, 30);
        }

        public static Command Command
        {
            get { return SpaceClaim.Api.V22.Command.GetCommand(commandName); }
        }

        public static int Value
        {
            get
            {
                var valueState = (SpinBoxState)Command.ControlState;
                return (int)valueState.Value;
            }
            set
            {
                var valueState = (SpinBoxState)Command.ControlState;
                Command.ControlState = SpinBoxState.Create(value, valueState.MinimumValue, valueState.MaximumValue);
            }
        }
    }

    /// <summary>
    /// Spin box under the PlatineDist name: default 20, range 5 to 30.
    /// </summary>
    internal static class PlatineDistSpinBox
    {
        private const string commandName = "Weldments_v25r1.PlatineDist";
        public static void Initialize()
        {
            var command = SpaceClaim.Api.V22.Command.Create(commandName);
            command.ControlState = SpinBoxState.Create(20, 5, 30);
        }

        public static Command Command
        {
            get { return SpaceClaim.Api.V22.Command.GetCommand(commandName); }
        }

        public static int Value
        {
            get
            {
                var valueState = (SpinBoxState)Command.ControlState;
                return (int)valueState.Value;
            }
            set
            {
                var valueState = (SpinBoxState)Command.ControlState;
                Command.ControlState = SpinBoxState.Create(value, valueState.MinimumValue, valueState.MaximumValue);
            }
        }
    }

    /// <summary>
    /// Check-box command; unlike the spin boxes it gets no ControlState, so it exposes only the
    /// Command lookup and no Value property.
    /// </summary>
    internal static class PlatinePercageCheckBox
    {
        private const string commandName = "Weldments_v25r1.PlatinePercage";
        public static void Initialize()
        {
            var command = SpaceClaim.Api.V22.Command.Create(commandName);
             // Pas besoin de création d'un état car c'est un booléen.
        }

        public static Command Command
        {
            get { return SpaceClaim.Api.V22.Command.GetCommand(commandName); }
        }
    }

    /// <summary>
    /// Same pattern as PlatinePercageCheckBox under its own command name.
    /// </summary>
    internal static class PlatineCongeCheckBox
    {
        private const string commandName = "Weldments_v25r1.PlatineConge";
        public static void Initialize()
        {
            var command = SpaceClaim.Api.V22.Command.Create(commandName);
            // Pas besoin de création d'un état car c'est un booléen.
        }

        public static Command Command
        {
            get { return SpaceClaim.Api.V22.Command.GetCommand(commandName); }
        }
    }

    /// <summary>
    /// Same pattern as PlatinePercageCheckBox under its own command name.
    /// </summary>
    internal static class PlatineHoleDegazageCheckBox
    {
        private const string commandName = "Weldments_v25r1.PlatineHoleDegazage";
        public static void Initialize()
        {
            var command = SpaceClaim.Api.V22.Command.Create(commandName);
            // Pas besoin de création d'un état car c'est un booléen.
        }

        public static Command Command
        {
            get { return SpaceClaim.Api.V22.Command.GetCommand(commandName); }
        }
    }

    /// <summary>
    /// Command behind the plate button: it registers the option controls, gates the button on the
    /// license check and an open window, and starts the Platine tool.
    /// </summary>
    class PlatineCapsule : SpaceClaim.Api.V22.Extensibility.CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.Platine";

        /// <summary>
        /// Text, image and hint come from the resource file.
        /// </summary>
        public PlatineCapsule()
                : base(CommandName, Resources.PlatineText, Resources.PlatineCongeHole, Resources.PlatineHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled; OnUpdate decides later whether to enable it.
            command.IsEnabled = false;
            // Each call creates one control command with its default state, so all of them exist
            // before any wrapper's Value or Command is used.
            PlatineLongueurSpinBox.Initialize();
            PlatineLargeurSpinBox.Initialize();
            PlatineDistanceSpinBox.Initialize();
            PlatineHauteurSpinBox.Initialize();
            PlatineDiametreSpinBox.Initialize();
            PlatineDistSpinBox.Initialize();
            PlatineRayonSpinBox.Initialize();
            PlatinePercageCheckBox.Initialize();
            PlatineCongeCheckBox.Initialize();
            PlatineHoleDegazageCheckBox.Initialize();
        }

        protected override void OnUpdate(Command command)
        {
            // Disabled first, so a failed check or an exception leaves the button off.
            command.IsEnabled = false;

            try
            {
                // Product data and id must be set before the genuineness calls below, which check
                // against them.
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int isGenuineResult = LexActivator.IsLicenseGenuine();
                int isTrialGenuineResult = LexActivator.IsTrialGenuine();

                // LexActivator returns 0 for success; either a genuine license or a genuine trial
                // is enough.
                if (isGenuineResult == 0 || isTrialGenuineResult == 0)
                {
                    string s = "License is activated: " + isGenuineResult;
                    // Even with a valid license the button stays off without an active window,
                    // which OnExecute relies on.
                    command.IsEnabled = Window.ActiveWindow != null;
                }
                else
                {
                    string s = "License is not activated: " + isGenuineResult;
                    command.IsEnabled = false;
                }
            }

            catch (LexActivatorException ex)
            {
                // Licensing errors are shown in a message box with their code; the command stays
                // disabled from the first step.
                string s = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(s);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Assumes a non-null active window, which OnUpdate requires before enabling the
            // command.
            Window window = Window.ActiveWindow;
            window.SetTool(new Platine());
        }

        /// <summary>
        /// Interactive tool started by the capsule; it does no modelling itself and only sets up
        /// selection filtering, status text and the validate button.
        /// </summary>
        class Platine : Tool
        {
            string type;
            public Platine() : base(InteractionMode.Solid) { }

            /// <summary>
            /// The options panel layout is read from resources.
            /// </summary>
            public override string OptionsXml => Resources.PlatineOptions;

            /// <summary>
            /// Initialize gui of the tool window when it's activated.
            /// </summary>
            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }

            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // Non-face objects become null, so only design faces can be picked while the tool
                // is active.
                return docObject as IDesignFace;
            }

            protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                // Returning false leaves clicks unhandled by this tool.
                return false;
            }

            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                // Returning false leaves drags unhandled by this tool.
                return false;
            }

            /// <summary>
            /// Add the validate button to the ToolGuide
            /// </summary>
            private void InitializeToolGuides()
            {
                //--- Tool Guide Layout --- 
                var layout = new ToolGuideLayout();
                // The button is bound to whatever command is registered under this name; the
                // layout is applied in one call once it is built.
                layout.AddButton(Command.GetCommand("Weldments_v25r1.PlatineValidate"));

                // Set the Layout
                SetToolGuideLayout(layout);
            }

            /// <summary>
            /// Reset the tool when the tool start or restart.
            /// </summary>
            private void Reset()
            {
                // Clearing Rendering removes any preview graphics left by an earlier run.
                Rendering = null;
                StatusText = Resources.PlatineStatusText;
            }

            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {

            }
        }

    }
}
