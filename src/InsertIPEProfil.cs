/*
 * Provides a command that, once a license or trial check passes, installs an interactive tool for
 * placing IPE profiles on design curves. OnUpdate re-runs the license check and switches the
 * button on or off. OnExecute hands a new tool to the active window. The tool builds no geometry
 * itself: its guide holds the validate command that does the sweep, it limits picks to design
 * curves, and it follows the profile combo box text while enabled.
 */
using System;
using System.Drawing;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using Window = SpaceClaim.Api.V22.Window;
using Point = System.Drawing.Point;
using System.Windows.Forms;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertIPEProfilCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertIPEProfil";

        public InsertIPEProfilCapsule()
            : base(CommandName, Resources.InsertIPEProfilText, Resources.InsertIPEProfilImage, Resources.InsertIPEProfilHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled, so the button cannot be used until OnUpdate has run the license
            // check.
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            // Disabled before the check so that a LexActivatorException, caught below, leaves the
            // command disabled.
            command.IsEnabled = false;
             try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                int status = LexActivator.IsLicenseGenuine();
                int trialResult = LexActivator.IsTrialGenuine();
                // Either a genuine license or a genuine trial enables the command; LA_OK from just
                // one of the two calls is enough.
                if (status == LexActivator.LA_OK || trialResult == LexActivator.LA_OK)
                {
                    string message = "License is activated: " + status;
                    command.IsEnabled = true;
                }
                else
                {
                    string message = "License is not activated: " + status;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(message);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // The pattern match skips setting a tool when there is no active window.
            if (Window.ActiveWindow is Window wnd)
            {
                wnd.SetTool(new InsertIPEProfil());
            }
        }

        private class InsertIPEProfil : Tool
        {
            private string type;
            public InsertIPEProfil()
                : base(InteractionMode.Solid)
            {
            }

            public override string OptionsXml
            {
                get { return Resources.InsertIPEProfilOptions; }
            }

            protected override void OnInitialize()
            {
                this.InitializeToolGuides();
            }

            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // Returns null for anything that is not a design curve, so the selection the
                // validate command reads holds curves only.
                return docObject as IDesignCurve;
            }

            protected override bool OnClickEvent(Point cursorPos, Line cursorRay)
            {
                // Returning false means the tool does not consume the click.
                return false;
            }

            protected override bool OnDragEvent(Point cursorPos, Line cursorRay)
            {
                return false;
            }
            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                // The only guide button runs the validate command by name, so this string must
                // equal InsertIPEProfilValidateCapsule.CommandName.
                layout.AddButton(Command.GetCommand("Weldments_v25r1.InsertIPEProfilValidate"));
                this.SetToolGuideLayout(layout);
            }

            void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertIPEProfilComboBox.Command.Text;
            }
            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    // Reads the current text at enable time, because TextChanged only reports
                    // later edits.
                    type = InsertIPEProfilComboBox.Command.Text;
                    // Removing with a fresh delegate below works because delegates compare equal
                    // by target and method, so each enable/disable pair leaves no handler behind.
                    InsertIPEProfilComboBox.Command.TextChanged += new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
                }
                else
                    InsertIPEProfilComboBox.Command.TextChanged -= new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
            }
        }
    }
}
