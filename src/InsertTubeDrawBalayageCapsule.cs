/*
 * Provides a command that starts an interactive tool for picking the paths of a tube sweep. The
 * capsule is enabled by a LexActivator license or trial check alone, and executing it installs
 * InsertTubeDraw on the active window. The tool builds no geometry itself. It limits selection to
 * design curves and components, shows the tube profile options panel and tracks the profile text
 * from InsertTubeProfilComboBox. Its tool-guide button runs InsertTubeDrawBalayageValidateCapsule,
 * which builds the tube from the current selection.
 */
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Cryptlex;
using Point = System.Drawing.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertTubeDrawBalayageCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertTubeDrawBalayage";
        public InsertTubeDrawBalayageCapsule()
             : base(
               CommandName,
               Properties.Resources.SweepText,
               Properties.Resources.Balayage,
               Properties.Resources.InsertDrawBalayageHint)
        {
        }
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;

            // Cryptlex
            try
            {
                int licenseStatus = 0;
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                licenseStatus = LexActivator.IsLicenseGenuine();
                int trialstatus = LexActivator.IsTrialGenuine();

                // Unlike the 3D-curves command, no interaction mode is required; a 0 from either
                // check enables it.
                if (licenseStatus == 0 | trialstatus == 0)
                {
                    string message = "License is activated: " + licenseStatus;
                    command.IsEnabled = true;
                }
                else
                {
                    string message = "License is not activated: " + licenseStatus;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                // Library errors are shown in a message box and leave the command disabled from
                // the reset above.
                string error = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(error);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            // Without an active window there is nowhere to install the tool.
            if (window == null)
                return;
            window.SetTool(new InsertTubeDraw());
        }

        private class InsertTubeDraw : Tool
        {
            /// <summary>
            /// Latest profile text from the combo box, kept in step by OnEnable and the TextChanged
            /// handler.
            /// </summary>
            private string type;
            public InsertTubeDraw()
                : base(InteractionMode.Solid)
            {
            }
            public override string OptionsXml
            {
                get
                {
                    return Properties.Resources.InsertTubeProfilOptions;
                }
            }

            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();

            }

            private void Reset()
            {
                // Clears any custom rendering and limits picks to design curves and components,
                // which AdjustSelection then narrows.
                Rendering = null;
                SelectionTypes = new[] { typeof(DesignCurve), typeof(IComponent) };
                StatusText = Properties.Resources.InsertDrawBalayageHint;
            }

            /// <summary>
            /// Curves and components are returned as themselves, and every other object maps to
            /// null.
            /// </summary>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                IDesignCurve designCurve = docObject as IDesignCurve;
                if (designCurve != null)
                    return docObject as IDesignCurve;

                IComponent component = docObject as IComponent;
                if (component != null)
                    return docObject as IComponent ?? docObject.GetAncestor<IComponent>();

                return null;
            }

            /// <summary>
            /// Returning false marks clicks as not handled by this tool; what can be picked comes
            /// from SelectionTypes and AdjustSelection.
            /// </summary>
            protected override bool OnClickEvent(Point cursorPos, Line cursorRay)
            {
                return false;
            }

            protected override bool OnDragEvent(Point cursorPos, Line cursorRay)
            {
                return false;

            }

            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                // The only guide button runs the Validate command, which reads the current
                // selection to build the sweep.
                layout.AddButton(Command.GetCommand(InsertTubeDrawBalayageValidateCapsule.CommandName));
                SetToolGuideLayout(layout);
            }
            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = (string)InsertTubeProfilComboBox.Command.Text.ToString();


            }
            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    // Reads the current text once on enable and then subscribes to changes;
                    // disabling unsubscribes, so repeated enables don't stack handlers.
                    type = (string)InsertTubeProfilComboBox.Command.Text.ToString();
                    InsertTubeProfilComboBox.Command.TextChanged += typeCommand_TextChanged;
                }
                else
                    InsertTubeProfilComboBox.Command.TextChanged -= typeCommand_TextChanged;
            }
        }
    }
}
