/*
 * Installs a selection tool in the active window that keeps only design curves and offers a single
 * Croquage2Validate button in its tool guide. The command becomes available only when a
 * LexActivator license or trial check, repeated on every update, returns zero. While enabled, the
 * tool mirrors CroquageNBSpinBox into a field. The actual cutting happens in the validate command,
 * which reads the spin box and the selection directly.
 */
using System.Windows.Forms;
using System.Drawing;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.AddInLibrary.UI;
using DesignCurve = SpaceClaim.Api.V22.DesignCurve;
using System.Windows;
using SpaceClaim.AddInLibrary;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using Cryptlex;
namespace SpaceClaim.Api.V22.Examples
{
    class Croquage2Capsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.Croquage2";
        /// <summary>
        /// Hands the command name and the shared text, icon and hint resources to the base capsule.
        /// </summary>
        public Croquage2Capsule()
            : base(CommandName,
            Resources.CroquageText,
            Resources.Tessellate, // 4 the command icon 
            Resources.CroquageHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Off until OnUpdate has checked licensing.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Reset to disabled first, so an exception or a non-zero check leaves the command
            // unavailable.
            command.IsEnabled = false;
            try
            {
                //PRODUCT_ID
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                // The queries below depend on the product data and ID being set first; LA_USER
                // ties activation to the current user.
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int isTrialGenuine = Cryptlex.LexActivator.IsTrialGenuine();
                // Either check returning zero is enough to enable the command; the
                // non-short-circuit | has no extra effect, since both calls ran above.
                if (isLicenseGenuine == 0 | isTrialGenuine == 0)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException ex)
            {
                // A licensing exception is reported in a message box, and the command keeps its
                // disabled state.
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(message);
            }
        }


        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            // Without an active window the tool cannot be set, so the command returns quietly.
            if (window == null)
                return;
            window.SetTool(new Croquage());
        }

        private class Croquage : Tool
        {
            public Croquage()
                : base(InteractionMode.Selection)
            {

            }

            public override string OptionsXml
            {
                get { return Resources.CroquageOptions; }
            }

            protected override void OnInitialize()
            {
                Reset();

                InitializeToolGuides();
            }

            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // The cast filters picks: non-design curves turn into null and are dropped from
                // the selection the validate command reads.
                return docObject as IDesignCurve;
            }

            protected override bool OnClickEvent(
                System.Drawing.Point cursorPos,
                SpaceClaim.Api.V22.Geometry.Line cursorRay)
            {
                // False hands clicks back to default selection handling.
                return false;
            }

            protected override bool OnDragEvent(
                System.Drawing.Point cursorPos,
                SpaceClaim.Api.V22.Geometry.Line cursorRay)
            {
                // False hands drags back to default selection handling.
                return false;
            }

            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();

                //add the button Validate
                layout.AddButton(Command.GetCommand(Croquage2ValidateCapsule.CommandName));

                // The layout holds only the validate button.
                this.SetToolGuideLayout(layout);
            }

            private void Reset()
            {
                // No custom rendering; the status line shows the validate hint.
                this.Rendering = null;
                this.StatusText = Resources.ValidateHint;
            }

            //BOUCLE description pour le tool temporaire Croquages
            private int CroquageNB;

            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    // The count is copied when the tool becomes enabled.
                    CroquageNB = CroquageNBSpinBox.Value;


                    // Subscribed on enable and unsubscribed on disable, so the handler is never
                    // attached twice.
                    CroquageNBSpinBox.Command.TextChanged += widthCommand_TextChanged;
                }
                else
                    CroquageNBSpinBox.Command.TextChanged -= widthCommand_TextChanged;
            }

            void widthCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                // Copies the current spin box value into the field whenever its text changes.
                CroquageNB = CroquageNBSpinBox.Value;
                CroquageNBSpinBox.Value = CroquageNB;
            }
        }        
    }
}
