/*
 * Adds a licence-gated command that switches SpaceClaim to an interactive tool for placing an IPN
 * profile on curves. Initialisation creates the IPN size and sweep-mode combo boxes. OnUpdate
 * re-runs the LexActivator check on each refresh and enables the command only if that check
 * passes. Executing the command installs the nested tool. There, a click on a design curve makes
 * it the single selection and runs the IPN validate command by name.
 */
using System.Drawing;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Application = SpaceClaim.Api.V22.Extensibility.Application;
using Path = System.IO.Path;
using Point = System.Drawing.Point;
using SpaceClaim.Api.V22;
using System.Reflection.Emit;
using System.Windows.Forms;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertIPNDrawCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertIPNDraw";

        public InsertIPNDrawCapsule()
            : base(CommandName,
            Properties.Resources.InsertIPNDrawText, Properties.Resources.InsertIPNProfilImage,
            Properties.Resources.InsertIPNDrawHint)
        { }
        protected override void OnInitialize(Command command)
        {
            // Both combo-box commands are created here, before the tool's options panel refers to
            // them.
            command.IsEnabled = false;
            InsertIPNProfilComboBox.Initialize();

            InsertIPNBalayageComboBox.Initialize();
        }
        protected override void OnUpdate(Command command)
        {
            // Starts disabled so a LexActivatorException leaves the command off while its message
            // is shown.
            command.IsEnabled = false;
            try
            {
                // Instead of Setting the product details.json in VS project
                string encodedStr = "PRODUCT_DATA_PLACEHOLDER";
                // Product data and id are set before each genuineness query, which depends on
                // them.
                LexActivator.SetProductData(encodedStr);
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isLicensevalidWithMachineCode = LexActivator.IsTrialGenuine();

                // A zero return from either the licence or the trial check enables the command.
                if (isLicenseGenuine == 0 || isLicensevalidWithMachineCode == 0)
                {
                    command.IsEnabled = true;
                }
                else
                {
                    command.IsEnabled = false;
                }

            }
            catch (LexActivatorException ex)
            {
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(message);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Without an active window no tool can be installed, so the call returns.
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            window.SetTool(new InsertIPNDraw());
        }

        /// <summary>
        /// Tool that turns a click on a design curve into a call to the IPN validate command; it
        /// draws nothing itself.
        /// </summary>
        private class InsertIPNDraw : Tool
        {
            #region Constructor
            public InsertIPNDraw()
               : base(InteractionMode.Solid)
            { }
            #endregion
            #region Tool Members

            public override string OptionsXml
            {
                get
                {
                    return Properties.Resources.InsertIPNProfilOptions;
                }
            }
            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }
            private void Reset()
            {
                Rendering = null;
                // Curves and components are selectable, but AdjustSelection turns every candidate
                // that is not a design curve into null.
                SelectionTypes = new[] { typeof(DesignCurve), typeof(IComponent) };
                StatusText = Properties.Resources.InsertProfilStatusText;
            }
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                return docObject as IDesignCurve;
            }
            protected override bool OnClickStart(Point cursorPos, Line cursorRay)
            {
                // Only a preselected design curve counts; anything else leaves the selection
                // unchanged.
                var hit = InteractionContext.Preselection as DesignCurve;
                if (hit == null)
                    return false;
                // The clicked curve becomes the only selection, so the validate command sees just
                // this curve.
                Window.ActiveContext.SingleSelection = hit;
                Command.Execute("Weldments_v25r1.InsertIPNDrawValidate");
                // Returning false means no drag starts.
                return false;
            }
            protected override bool OnDragEvent(Point cursorPos, Line cursorRay)
            {
                return false;
            }
            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                // Shows the IPN validate command and the shared profile-rotate command as one
                // two-button group.
                layout.AddButtonGroup(
                    2,
                    Command.GetCommand("Weldments_v25r1.InsertIPNDrawValidate"),
                    Command.GetCommand("Weldments_v25r1.ProfilRotateDrawBody"));

                SetToolGuideLayout(layout);
            }
            string type;
            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertIPNProfilComboBox.Command.Text;
            }
            /// <summary>
            /// Hooks TextChanged only while the tool is enabled and removes it on disable, keeping
            /// one subscription per activation.
            /// </summary>
            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    type = InsertIPNProfilComboBox.Command.Text;
                    InsertIPNProfilComboBox.Command.TextChanged += typeCommand_TextChanged;
                }
                else
                    InsertIPNProfilComboBox.Command.TextChanged -= typeCommand_TextChanged;
            }
            /// <summary>
            /// Yields null when there is no active window, no single selection, or the single
            /// selection is not a design curve.
            /// </summary>
            private static IDesignCurve SelectedDesignCurve
            {
                get
                {
                    Window window = SpaceClaim.Api.V22.Window.ActiveWindow;
                    if (window == null)
                        return null;
                    IDocObject docObject = window.ActiveContext.SingleSelection;
                    if (docObject == null)
                        return null;
                    return docObject as IDesignCurve;
                }
            }
            #endregion
        }
    }
}
