/*
 * Provides the licence-gated command that starts a picking tool for placing a T profile along
 * sketched curves. OnInitialize also initializes the T profile and sweep combo boxes. OnUpdate
 * enables the command only when LexActivator reports a genuine licence or trial, and shows a
 * message box if the check throws. The nested tool accepts a click on a preselected design curve,
 * makes it the single selection and runs Weldments_v25r1.InserTDrawValidate, the command defined
 * by InsertTDrawValidateCapsule, which builds the solids from that selection.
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
    internal class InsertTDrawCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertTDraw";

        public InsertTDrawCapsule()
          : base(
            CommandName, Commands.InsertTDrawText, Commands.InsertTProfilImage, Commands.InsertTDrawHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
            // The combo boxes are initialized here, before the tool or the validate command reads
            // their Command.Text.
            InsertTProfilComboBox.Initialize();
            InsertTBalayageComboBox.Initialize();
        }

        protected override void OnUpdate(Command command)
        {
            // Disabled by default; only a status of 0 from the licence check or the trial check
            // below enables it.
            command.IsEnabled = false;

            try
            {
                // Set the product's public RSA key.
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");

                // Set the product's ID.
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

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
                string errorMessage = "Error code: " + ex.Code + " Error message: " + ex.Message;
                // The command stays disabled after the error is displayed.
                MessageBox.Show(errorMessage);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            // SetTool replaces whatever tool the active window was running.
            window.SetTool(new InsertTDraw());
        }

        private class InsertTDraw : Tool
        {
            /// <summary>
            /// Holds the T profile combo box text while the tool is enabled.
            /// </summary>
            private string type;
            public InsertTDraw()
              : base(InteractionMode.Solid)
            {
            }

            public override string OptionsXml { get { return Commands.InsertTProfilOptions; } }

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
                // Anything that is not a design curve, including a component, maps to null.
                return docObject as IDesignCurve;
            }

            protected override bool OnClickStart(System.Drawing.Point cursorPos, Line cursorRay)
            {
                DesignCurve curve = this.InteractionContext.Preselection as DesignCurve;
                if (curve == null)
                {
                    return false;
                }

                // InsertTProfilValidate reads the window's selection, so the clicked curve must
                // become the single selection before the command runs.
                this.Window.ActiveContext.SingleSelection = curve;

                // This name must match InsertTDrawValidateCapsule.CommandName character for
                // character, or the call finds no command.
                Command.Execute("Weldments_v25r1.InserTDrawValidate");
                return false;
            }

            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }

            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                // A single group of two buttons: validate, and the
                // Weldments_v25r1.ProfilRotateDrawBody command.
                layout.AddButtonGroup(2, new[] { Command.GetCommand("Weldments_v25r1.InserTDrawValidate"), Command.GetCommand("Weldments_v25r1.ProfilRotateDrawBody") });            
                this.SetToolGuideLayout(layout);
            }

            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertTProfilComboBox.Command.Text;
            }

            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    // The current value is read before subscribing, since TextChanged reports only
                    // later edits. The handler is removed on disable so the combo box stops
                    // calling into a tool that is no longer active.
                    type = InsertTProfilComboBox.Command.Text;
                    InsertTProfilComboBox.Command.TextChanged += new EventHandler<CommandTextChangedEventArgs>(this.typeCommand_TextChanged);
                }
                else
                    InsertTProfilComboBox.Command.TextChanged -= new EventHandler<CommandTextChangedEventArgs>(this.typeCommand_TextChanged);
            }
        }
    }
}
