/*
 * Provides a licence-gated command that switches the active window to a picking tool for placing a
 * rectangular profile on a sketched curve. OnUpdate asks LexActivator on every refresh whether a
 * licence or a trial is genuine, and enables the command only then. OnExecute installs the nested
 * tool, which narrows selection to design curves. A click over a preselected curve makes it the
 * single selection and runs Weldments_v25r1.InsertRectangleDrawValidate, which works from the
 * window selection. While enabled, the tool copies the profile combo box text into its own field
 * through a TextChanged subscription.
 */
#region Using Directives

using System;
using System.Drawing;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

using ACLI;
using Commands = SpaceClaim.Api.V22.Examples.Properties.Resources;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Settings = SpaceClaim.Api.V22.Examples.Properties.Settings;
using Cryptlex;
using System.Windows.Forms;
#endregion

namespace SpaceClaim.Api.V22.Examples
{
    internal class InsertRectangleDrawPreviewCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertRectangleDrawPreview";

        public InsertRectangleDrawPreviewCapsule()
          : base(
            CommandName, Commands.InsertRectangleDrawPreviewText, Commands.InsertRectangleProfilImage, Commands.InsertRectangleDrawHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled, so only the licence check in OnUpdate can turn it on.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // The command is reset to disabled first, so a LexActivator exception caught below
            // leaves it off.
            command.IsEnabled = false;

            try
            {
                // Set the product's public RSA key.
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");

                // Set the product's ID.
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                // Either status equal to 0 counts as valid. A genuine trial therefore enables the
                // command even when the licence status is non-zero.
                int licenseStatus = LexActivator.IsLicenseGenuine();
                int trialStatus = LexActivator.IsTrialGenuine();
                if (licenseStatus == 0 || trialStatus == 0)
                {
                    String msg = "License is activated: " + licenseStatus;
                    command.IsEnabled = true;
                }
                else
                {
                    String msg = "License is not activated: " + licenseStatus;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                // On failure the command stays disabled from the first line of OnUpdate, and
                // nothing is shown to the user here.
                string errorMessage = "Error code: " + ex.Code + " Error message: " + ex.Message;
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            // Without an active window there is nowhere to set the tool, so the command does
            // nothing.
            if (window == null)
                return;
            window.SetTool(new InsertRectangleDraw());
        }

        private class InsertRectangleDraw : Tool
        {
            /// <summary>
            /// Holds the profile combo box text, refreshed when the tool is enabled and on each
            /// text change.
            /// </summary>
            private string type;
            public InsertRectangleDraw()
              : base(InteractionMode.Solid)
            {
            }

            public override string OptionsXml { get { return Commands.InsertRectangleProfilOptions; } }

            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }

            private void Reset()
            {
                this.Rendering = null;
                this.SelectionTypes = new[] { typeof(DesignCurve), typeof(IComponent) };
                this.StatusText = Commands.InsertProfilStatusText;
            }

            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // Returns null for anything that is not a design curve, such as a component.
                return docObject as IDesignCurve;
            }

            protected override bool OnClickStart(System.Drawing.Point cursorPos, Line cursorRay)
            {
                // Preselection is the object under the cursor. A click on empty space or on
                // anything other than a design curve returns false and does nothing.
                DesignCurve curve = this.InteractionContext.Preselection as DesignCurve;
                if (curve == null)
                {
                    return false;
                }

                // The validate command reads the window's selection, so the clicked curve must
                // become the single selection before it runs.
                this.Window.ActiveContext.SingleSelection = curve;

                Command.Execute("Weldments_v25r1.InsertRectangleDrawValidate");
                return false;
            }

            protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }

            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }

            private void InitializeToolGuides()
            {
                // Lays out one validate button followed by three rows of three placement commands.
                ToolGuideLayout layout = new ToolGuideLayout();
                layout.AddButton(Command.GetCommand("Weldments_v25r1.InsertRectangleDrawValidate"));                
                layout.AddButtonGroup(3, new[] { Command.GetCommand("Weldments_v25r1.ProfilPlacementGaucheHaut"), Command.GetCommand("Weldments_v25r1.ProfilPlacementCentreHaut"), Command.GetCommand("Weldments_v25r1.ProfilPlacementDroiteHaut") });
                layout.AddButtonGroup(3, new[] { Command.GetCommand("Weldments_v25r1.ProfilPlacementGaucheCentre"), Command.GetCommand("Weldments_v25r1.ProfilPlacementCentre"), Command.GetCommand("Weldments_v25r1.ProfilPlacementDroiteCentre") });
                layout.AddButtonGroup(3, new[] { Command.GetCommand("Weldments_v25r1.ProfilPlacementGaucheBas"), Command.GetCommand("Weldments_v25r1.ProfilPlacementCentreBas"), Command.GetCommand("Weldments_v25r1.ProfilPlacementDroiteBas") });
                this.SetToolGuideLayout(layout);
            }

            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertRectangleProfilComboBox.Command.Text;
            }

            protected override void OnEnable(bool enable)
            {
                // The current text is read before subscribing, since TextChanged reports only
                // later edits. On disable the same handler is removed, which works because
                // delegates built from the same instance and method compare equal.
                if (enable)
                {
                    type = InsertRectangleProfilComboBox.Command.Text;
                    InsertRectangleProfilComboBox.Command.TextChanged += new EventHandler<CommandTextChangedEventArgs>(this.typeCommand_TextChanged);
                }
                else
                    InsertRectangleProfilComboBox.Command.TextChanged -= new EventHandler<CommandTextChangedEventArgs>(this.typeCommand_TextChanged);
            }

            /// <summary>
            /// Yields null when there is no active window, when nothing is singly selected, or when
            /// the selection is not a design curve.
            /// </summary>
            private static IDesignCurve SelectedDesignCurve
            {
                get
                {
                    Window window = Window.ActiveWindow;
                    if (window == null) return null;

                    IDocObject obj = window.ActiveContext.SingleSelection;
                    if (obj == null) return null;

                    return obj as IDesignCurve;
                }
            }
        }
    }
}
