/*
 * Provides the rectangle-profile insert command. When the capsule initializes, it creates the
 * profile and sweep combo box commands. The button is enabled only when a license or trial check
 * passes, and running it gives the active window a tool. That tool builds no geometry: its guide
 * holds the rectangle validate command, picks are limited to design curves, and the profile combo
 * text is followed while the tool is enabled.
 */
using System;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using System.Windows;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Geometry;
using Cryptlex;
using Point = System.Drawing.Point;


namespace SpaceClaim.Api.V22.Examples
{
    class InsertRectangleProfilCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertRectangleProfil";

        public InsertRectangleProfilCapsule()
            : base(CommandName, Resources.InsertRectangleProfilText, Resources.InsertRectangleProfilImage, Resources.InsertRectangleProfilHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Stays disabled until OnUpdate has checked the license.
            command.IsEnabled = false;

            System.Globalization.CultureInfo myCI = System.Globalization.CultureInfo.InstalledUICulture;

            // Both combo commands are created here, once per capsule initialization, so they exist
            // before the tool and other code look them up by name.
            InsertRectangleProfilComboBox.Initialize();
            InsertRectangleBalayageComboBox.Initialize();
        }
        protected override void OnUpdate(Command command)
        {
            // Disabled before the check, so a LexActivatorException caught below leaves the button
            // disabled.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                int status = LexActivator.IsLicenseGenuine();
                int trialResult = LexActivator.IsTrialGenuine();
                // A genuine license or a genuine trial is enough on its own to enable the command.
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
                System.Windows.Forms.MessageBox.Show(message);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Nothing happens when no window is active.
            if (Window.ActiveWindow is Window wnd)
            {
                wnd.SetTool(new InsertRectangleProfil());
            }
        }

        private class InsertRectangleProfil : Tool
        {
            private string type;
            public InsertRectangleProfil()
                : base(InteractionMode.Solid)
            {
            }

            public override string OptionsXml
            {
                get { return Resources.InsertRectangleProfilOptions; }
            }

            protected override void OnInitialize()
            {
                this.InitializeToolGuides();
            }

            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // Non-curve objects map to null, so only design curves stay selected while the
                // tool is active.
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
                // The guide's only button runs the rectangle validate command by name, and the
                // string must match that command's registered name.
                layout.AddButton(Command.GetCommand("Weldments_v25r1.InsertRectangleProfilValidate"));
                this.SetToolGuideLayout(layout);
            }

            void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertRectangleProfilComboBox.Command.Text;
            }
            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    // Reads the current text first, because the handler only fires on later
                    // changes.
                    type = InsertRectangleProfilComboBox.Command.Text;
                    // Removal below uses a new delegate, which still matches because delegates
                    // compare by target and method, so each enable/disable pair leaves no handler
                    // attached.
                    InsertRectangleProfilComboBox.Command.TextChanged += new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
                }
                else
                    InsertRectangleProfilComboBox.Command.TextChanged -= new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
            }
        }
    }
}
