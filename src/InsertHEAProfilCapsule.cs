/*
 * Enables a weldment command only when a LexActivator license or trial is genuine. Running the
 * command puts the active window into a selection tool that accepts only design curves. The tool
 * guide holds one button bound to the validate command, which builds profiles from the curves
 * picked here and then re-executes this command to return to the tool. While the tool is enabled,
 * it copies the profile combo box text into a field, subscribing on enable and unsubscribing on
 * disable.
 */
using System;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Miscellaneous;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertHEAProfilCapsule : CommandCapsule
    {
        /// <summary>
        /// Registered name of the command. The validate command executes this exact string to
        /// reinstate the tool after building profiles, so both must change together.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.InsertHEAProfil";
        public InsertHEAProfilCapsule()
            : base(CommandName, Properties.Resources.InsertHEAProfilText, Properties.Resources.InsertHEAProfilImage, Properties.Resources.InsertHEAProfilHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled, so the command cannot be used until OnUpdate has checked the
            // license.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Reset to disabled on every update, so a failed check or a thrown LexActivator
            // exception leaves the command off.
            command.IsEnabled = false;

            try
            {
                // Product data and id are set before the checks, because the genuineness calls
                // below are made against them.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int isValidLicense;
                int isValidTrial;

                // Checks the license and trial status.
                isValidLicense = LexActivator.IsLicenseGenuine();
                isValidTrial = LexActivator.IsTrialGenuine();
                // Either a genuine license or a genuine trial is enough. Both calls return status
                // codes, and only LA_OK counts as valid.
                if (isValidLicense == LexStatusCodes.LA_OK || isValidTrial == LexStatusCodes.LA_OK)
                {
                    string msg = "License is activated: " + isValidLicense;
                    command.IsEnabled = true;
                }
                else
                {
                    string msg = "License is not activated: " + isValidLicense;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                string msg = "Error code: " + ex.Code + " Error message: " + ex.Message;
                // LexActivator errors are shown to the user, and the command stays disabled
                // because of the reset at the top.
                MessageBox.Show(msg);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            // Without an active window there is nothing to attach the tool to, so execution does
            // nothing.
            Window activeWin = Window.ActiveWindow;
            if (activeWin == null)
                return;
            activeWin.SetTool(new InsertHEAProfil());
        }
        /// <summary>
        /// A tool that selects the curves along which the profile is inserted
        /// </summary>
        private class InsertHEAProfil : Tool
        {
            /// <summary>
            /// Command Options for this Tool
            /// </summary>
            public override string OptionsXml
            {
                get { return Properties.Resources.InsertHEAProfilOptions; }
            }

            /// <summary>
            /// Holds the combo box text, refreshed when the tool is enabled and whenever that text
            /// changes.
            /// </summary>
            private string type;


            public InsertHEAProfil()
              : base(InteractionMode.Solid)
            {
            }
            /// <summary>
            /// Initializes the tool
            /// </summary>
            protected override void OnInitialize()
            {
                // Create the tool guide
                InitializeToolGuides();
            }

            /// <summary>
            /// Adjust the selection
            /// </summary>
            /// <param name="docObject"></param>
            /// <returns></returns>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // The as-cast turns every object that is not a design curve into null, so only
                // curves can be picked.
                return docObject as IDesignCurve;
            }

            /// <summary>
            /// Handle a click event
            /// </summary>
            protected override bool OnClickEvent(System.Drawing.Point cursorPos, SpaceClaim.Api.V22.Geometry.Line cursorRay)
            {
                // Returning false leaves clicks to the base selection handling, which
                // AdjustSelection filters.
                return false;
            }

            /// <summary>
            /// Handle a drag event
            /// </summary>
            protected override bool OnDragEvent(System.Drawing.Point cursorPos, SpaceClaim.Api.V22.Geometry.Line cursorRay)
            {
                // Drags are likewise left unhandled by the tool.
                return false;
            }

            /// <summary>
            /// Initializes the tool guides for this tool
            /// </summary>
            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();

                // The name must match the validate command's registered CommandName for this
                // button to resolve to it.
                layout.AddButton(Command.GetCommand("Weldments_v25r1.InsertHEAProfilValidate"));

                SetToolGuideLayout(layout);
            }

            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertHEAProfilComboBox.Command.Text;
            }

            /// <summary>
            /// Bind or unbind event handlers, depending on selected/unselected state
            /// </summary>
            protected override void OnEnable(bool enable)
            {
                if (enable)
                {

                    // Reads the current text first, so the field is right even if the combo box
                    // never changes while the tool is active.
                    type = InsertHEAProfilComboBox.Command.Text;

                    // The removal uses a new delegate instance, which still detaches the handler
                    // because delegates compare equal by target and method. Pairing add with
                    // remove keeps repeated enables from stacking handlers.
                    InsertHEAProfilComboBox.Command.TextChanged += new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
                }
                else
                    InsertHEAProfilComboBox.Command.TextChanged -= new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
            }
        }
    }
}
