/*
 * Adds a license-gated command that, when run, puts the active window into a curve-selecting tool
 * whose options panel and tool guide come from project resources. The capsule's OnInitialize
 * creates two helper commands, a spin box and a text box, before anything reads them. OnUpdate
 * enables the command only when a LexActivator license or trial check returns 0. While the tool is
 * enabled it copies the spin box value into its own field and follows later text changes, and
 * disabling the tool drops that subscription.
 */
namespace SpaceClaim.Api.V22.Examples
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using SpaceClaim.Api.V22.Display;
    using SpaceClaim.Api.V22.Extensibility;
    using SpaceClaim.Api.V22.Geometry;
    // Reference the LexActivator Namespace.
    using Cryptlex;

    /// <summary>
    /// Wraps a spin-box command and gives typed int access to its current value; the Croquage tool
    /// reads and writes the count through Value.
    /// </summary>
    static class CroquageNBSpinBox
    {
        /// <summary>
        /// Initialize registers the command under this name and Command later finds it by the same
        /// name, so the two must match exactly.
        /// </summary>
        private const string commandName = "Weldments_v25r1.CroquageNBSpinBox";

        /// <summary>
        /// Must run before Command or Value are used, since both look the command up by name and
        /// Value expects the SpinBoxState stored here; the capsule's OnInitialize calls it.
        /// </summary>
        public static void Initialize()
        {
            Command command = Command.Create(commandName);

            // initialize the command to have a SpinBox starting at 8 that will allow the user to choose
            // a value between 2 and 200.
            command.ControlState = SpinBoxState.Create(
                8,
                2,
                200);
        }
        /// <summary>
        /// The command is looked up by name on every access rather than cached.
        /// </summary>
        public static Command Command
        {
            get
            {
                return Command.GetCommand(commandName);
            }
        }
        public static int Value
        {
            get
            {
                // The cast relies on ControlState still holding a SpinBoxState, which both
                // Initialize and the setter store.
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                // If the state holds a fractional value, the int cast drops the fraction, so 7.9
                // reads as 7.
                return (int)state.Value;
            }
            set
            {
                // The value is not changed in place: a new state is built that carries over the
                // old limits, so setting 5 on the initial state gives a state of 5 within 2 to
                // 200.
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                Command.ControlState = SpinBoxState.Create(
                    value,
                    state.MinimumValue,
                    state.MaximumValue);
            }
        }
    }
    /// <summary>
    /// Registers a text-box command whose text starts as the constant below; callers reach it only
    /// through Command, by name.
    /// </summary>
    static class CroquageGapTextBox
    {
        private const string commandName = "Weldments_v25r1.CroquageGapTextBox";
        private const string commandText = "10";

        public static void Initialize()
        {
            Command command = Command.Create(commandName);

            // initialize the command with a default text value.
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

    internal class CroquageCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.Croquage";
        // a Croquage tool

        public CroquageCapsule()
            : base(
                CroquageCapsule.CommandName,
                Properties.Resources.CroquageText,
                Properties.Resources.Tessellate,
                Properties.Resources.CroquageHint)
        {
        }

        /// <summary>
        /// Starts disabled so the command is unavailable until OnUpdate's license check passes, and
        /// creates the two helper commands the tool depends on.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
            CroquageNBSpinBox.Initialize();
            CroquageGapTextBox.Initialize();
        }
        protected override void OnUpdate(Command command)
        {
            // Cleared first so that a failed check or a caught LexActivatorException leaves the
            // command unavailable; only a 0 from either check turns it back on.
            command.IsEnabled = false;

            try
            {
                // Set Product Data.
                // Pass RSA_SIGN_DATA_FROM_ACTIVATION() string as parameter.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                // Set Product Id.
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                // Check License.
                Int32 licenseGenuine = LexActivator.IsLicenseGenuine();
                // Both checks run on every update, even when the license check has already
                // returned 0.
                Int32 trialGenuine = LexActivator.IsTrialGenuine();
                // Successful validation.
                if (licenseGenuine == 0 || trialGenuine == 0)
                {
                    command.IsEnabled = true;
                }
            }
            // Display Error message.
            catch (LexActivatorException ex)
            {
                // Only LexActivatorException is caught; its code and message go to a dialog, which
                // appears again each time OnUpdate runs and the error recurs.
                String error = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(error);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // a new croquage tool is chosen when this command executes
            Window window = Window.ActiveWindow;
            // With no active window there is nowhere to install the tool, so execution does
            // nothing.
            if (window == null)
                return;
            // A fresh tool is created on each run, so its count starts from the spin box value
            // read in OnEnable.
            window.SetTool(new Croquage());

        }

        /// <summary>
        /// Tool that lets the user pick design curves, leaves clicks and drags unhandled and keeps
        /// a copy of the spin box count.
        /// </summary>
        private class Croquage : Tool
        {
            /// <summary>
            /// Copy of CroquageNBSpinBox.Value, refreshed when the tool is enabled and whenever the
            /// spin box text changes.
            /// </summary>
            private int CroquageNB;
            // variable to store the croquage number

            public Croquage()
                : base(InteractionMode.Solid)
            {
            }
            public override string OptionsXml
            {
                get
                {
                    // the options panel is controlled via an XML file stored in the resources file of the project
                    return Properties.Resources.CroquageOptions;
                }
            }
            protected override void OnInitialize()
            {
                // Reset clears any rendering and sets the status hint before the tool guide button
                // is laid out.
                Reset();
                InitializeToolGuides();
            }
            /// <summary>
            /// The as cast maps any object that is not an IDesignCurve to null, which is how
            /// non-curves are filtered out of the selection.
            /// </summary>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // only allow users to select curves
                return docObject as IDesignCurve;
            }
            /// <summary>
            /// Returning false reports that this tool did not handle the click or drag.
            /// </summary>
            protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }
            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }

            // this create the command button to validate and execute the command
            private void InitializeToolGuides()
            {
                ToolGuideLayout toolGuideLayout = new ToolGuideLayout();
                // The button is found by command name, so it depends on a command registered under
                // exactly this name.
                toolGuideLayout.AddButton(Command.GetCommand("Weldments_v25r1.CroquageValidate"));
                this.SetToolGuideLayout(toolGuideLayout);
            }
            private void Reset()
            {
                // Setting Rendering to null removes any graphics the tool had drawn.
                this.Rendering = null;
                this.StatusText = Properties.Resources.ValidateHint;
            }
            /// <summary>
            /// Subscribing on enable and unsubscribing on disable keeps one handler attached and
            /// stops the static command from holding a reference to a disabled tool.
            /// </summary>
            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    this.CroquageNB = CroquageNBSpinBox.Value;
                    CroquageNBSpinBox.Command.TextChanged += widthCommand_TextChanged;
                }
                else
                    CroquageNBSpinBox.Command.TextChanged -= widthCommand_TextChanged;
            }
            /// <summary>
            /// Reads the spin box into CroquageNB and writes the same integer back, so the state is
            /// rebuilt through the Value setter with its limits kept; a fractional 7.9 would be
            /// stored back as 7.
            /// </summary>
            private void widthCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                this.CroquageNB = CroquageNBSpinBox.Value;
                CroquageNBSpinBox.Value = CroquageNB;
            }
        }
    }
}
