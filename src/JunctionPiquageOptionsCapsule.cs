/*
 * Offers a command that, when enabled, replaces the active window's tool with a tool whose options
 * panel is loaded from a resource XML and whose tool guide shows one button, the validate command.
 * OnInitialize sets up the six spin-box and text-box option controls that the validate command
 * reads later. Each time OnUpdate runs, it enables the command only if the LexActivator license
 * check or the trial check succeeds. The tool draws nothing, sets a status text and does nothing
 * on click.
 */
using Cryptlex;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Windows.Forms;
using System.Drawing;

namespace SpaceClaim.Api.V22.Examples
{
    class JunctionPiquageOptionsCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.JunctionPiquageOptions";

        public JunctionPiquageOptionsCapsule()
            : base(CommandName, "PiquageOptions", Resources.JunctionPiquage, Resources.TenonTubeHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled; only the license check in OnUpdate can enable the command.
            command.IsEnabled = false;
            // These controls must be initialized here because the validate command reads their
            // Value and Text when it builds the geometry.
            JunctionPiquageLengthSpinBox.Initialize();
            JunctionPiquageQtySpinBox.Initialize();
            JunctionPiquageGapLengthTextBox.Initialize();
            JunctionPiquageGapWidthTextBox.Initialize();
            JunctionPiquageGapTextBox.Initialize();
            JunctionPiquageHeightTextBox.Initialize();
        }

        protected override void OnUpdate(Command command)
        {
            // Disabling first means the command stays off if a LexActivator call throws and the
            // catch block runs.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                var licensingStatus = LexActivator.IsLicenseGenuine();
                var resultInt = LexActivator.IsTrialGenuine();

                // LexActivator returns 0 on success, so a genuine license or a genuine trial is
                // enough to enable the command.
                if (licensingStatus == 0 || resultInt == 0)
                {
                    string msg = "License is activated: " + licensingStatus;
                    command.IsEnabled = true;
                }
                else
                {
                    string errMsg = "License is not activated: " + licensingStatus;
                    command.IsEnabled = false;
                }

            }
            catch (LexActivatorException ex)
            {
                // On a licensing exception, the code and message are shown to the user, and the
                // command stays disabled from the first line.
                string errMsg = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(errMsg);
            }                                                                                                                   
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Active window
            var window = Window.ActiveWindow;

            // Activates the piquage options tool
            window.SetTool(new JunctionPiquage());
        }

        // Piquage options tool
        private class JunctionPiquage : Tool
        {
            public JunctionPiquage()
                : base(InteractionMode.Solid)
            {
            }

            public override string OptionsXml
            {
                get
                {
                    // The options panel layout comes from an embedded resource string rather than
                    // from code.
                    return Resources.JunctionPiquageOptions;
                }
            }

            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }

            double JunctionPiquageHeigth;
            double JunctionPiquageGapLength;

            protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }

            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                // This string must match JunctionPiquageOptionsValidateCapsule.CommandName, or the
                // button will not find the command.
                layout.AddButton(Command.GetCommand("Weldments_v25r1.JunctionPiquageOptionsValidate"));
                SetToolGuideLayout(layout);
            }

            private void Reset()
            {
                // Clearing Rendering removes any preview graphics left over from an earlier state
                // of the tool.
                this.Rendering = null;
                this.StatusText = "blablabla";
            }
        }
    }
}
