/*
 * Provides a command that, when the license check passes, puts the active window into a picking
 * tool for the rectangle profile. Initializing the command also builds the profile-type and sweep
 * combo boxes, and the profile list file is read at that point. While the tool is active, a click
 * on a preselected design curve makes it the only selection and runs the validate command, which
 * builds the solid from that selection and the combo box choices. The tool keeps its type field in
 * step with the profile combo box through a TextChanged handler that is attached on enable and
 * removed on disable.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = System.Drawing.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertCorniereRectangleDrawCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertCorniereRectangleDraw";

        public InsertCorniereRectangleDrawCapsule()
          : base(CommandName, Properties.Resources.InsertCorniereRectangleDrawText, Properties.Resources.InsertCorniereRectangleProfilImage, Properties.Resources.InsertCorniereRectangleDrawHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // The command starts disabled, and OnUpdate later decides whether the license allows
            // it.
            command.IsEnabled = false;
            // Both combo box commands are created here, so their entries exist before the tool or
            // the validate command reads them.
            InsertCorniereRectangleProfilComboBox.Initialize();
            InsertCorniereRectangleBalayageComboBox.Initialize();
        }

        protected override void OnUpdate(Command command)
        {
            // update whether the command is enabled
            command.IsEnabled = false;
            // The command was disabled just above, so if a licensing call throws, it stays
            // disabled after the error is shown.
            try
            {
                // The product data and ID are set on every update, before the two genuineness
                // checks that depend on them.
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int status = Cryptlex.LexActivator.IsLicenseGenuine();
                int isTrial = Cryptlex.LexActivator.IsTrialGenuine();

                // A zero return from either the license check or the trial check enables the
                // command; any other pair of codes leaves it disabled.
                if (status == 0 || isTrial == 0)
                {
                    String message = "License is activated: " + status;

                    command.IsEnabled = true;
                }
                else
                {
                    String message = "License is not activated: " + status;

                    command.IsEnabled = false;
                }
            }
            catch (Cryptlex.LexActivatorException ex)
            {
                // The exception's code and message are shown in a message box.
                String errorMessage = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(errorMessage);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            // Nothing happens without an active window; otherwise the window gets a new instance
            // of the picking tool.
            window.SetTool(new InsertCorniereRectangleDraw());
        }

        /// <summary>
        /// An interactive tool that only picks design curves and hands them to the validate
        /// command; it creates no geometry itself.
        /// </summary>
        private class InsertCorniereRectangleDraw : Tool
        {
            #region custom options manipulation

            /// <summary>
            /// Holds the text of the rectangle profile combo box while the tool is enabled.
            /// </summary>
            private string type;

            public InsertCorniereRectangleDraw()
              : base(InteractionMode.Solid)
            {
            }

            /// <summary>
            /// Returns XML describing the custom options for this tool
            /// </summary>
            public override string OptionsXml { get { return Properties.Resources.InsertCorniereRectangleProfilOptions; } }

            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }

            /// <summary>
            /// Sets up the tool for a new edit by resetting its data.
            /// </summary>
            private void Reset()
            {
                this.Rendering = null;
                // Components are listed as selectable types, but AdjustSelection turns anything
                // that is not a design curve into null.
                this.SelectionTypes = new Type[] { typeof(DesignCurve), typeof(IComponent) };
                this.StatusText = Properties.Resources.InsertProfilStatusText;
            }

            /// <summary>
            /// Only design curves can be selected; anything else returns null.
            /// </summary>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                return (docObject as IDesignCurve);
            }

            /// <summary>
            /// What happens when the user left-clicks the mouse
            /// </summary>
            protected override bool OnClickStart(Point cursorPos, Line cursorRay)
            {
                // Uses the object under the cursor rather than the current selection, so a click
                // on anything other than a design curve is ignored.
                DesignCurve designCurve = InteractionContext.Preselection as DesignCurve;
                if (designCurve == null)
                    return false;

                // The validate command works from the active selection, so the picked curve must
                // be made the single selection before it runs.
                Window.ActiveContext.SingleSelection = designCurve;

                Command.Execute(InsertCorniereRectangleDrawValidateCapsule.CommandName);

                // Returns false whether or not a curve was picked.
                return false;
            }

            protected override bool OnDragEvent(Point cursorPos, Line cursorRay)
            {
                return false;
            }

            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                // Puts the validate command and the ProfilRotateDrawBody command together in one
                // tool guide button group.
                layout.AddButtonGroup(2, new Command[] { Command.GetCommand(InsertCorniereRectangleDrawValidateCapsule.CommandName), Command.GetCommand("Weldments_v25r1.ProfilRotateDrawBody") });
                SetToolGuideLayout(layout);
            }

            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertCorniereRectangleProfilComboBox.Command.Text;
            }

            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    // The current text is read here because the handler only fires on later
                    // changes.
                    type = InsertCorniereRectangleProfilComboBox.Command.Text;
                    // Subscribing on enable and unsubscribing on disable stops the static combo
                    // box command from calling back into a tool that is no longer enabled.
                    InsertCorniereRectangleProfilComboBox.Command.TextChanged += typeCommand_TextChanged;
                }
                else
                    InsertCorniereRectangleProfilComboBox.Command.TextChanged -= typeCommand_TextChanged;
            }
            #endregion
        }

    }
}
