/*
 * Registers a command that, once licensed, switches the active window to a picking tool for
 * placing a profile on a design curve. OnInitialize also builds the profile-type combo box. The
 * tool accepts curves and components as selection targets. Clicking a preselected curve makes it
 * the single selection and executes the validate command, which receives the chosen curve through
 * that selection. The tool guide shows a button for the same validate command, so the user can
 * also trigger it from there.
 */
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Curve = SpaceClaim.Api.V22.Geometry.Curve;
using Color = System.Drawing.Color;
using SpaceClaim.Api.V22.Proximity;
using Label = SpaceClaim.Api.V22.Display.Label;
using SpaceClaim.Api.V22.Display;
using Image = System.Drawing.Image;
using SpaceClaim.Api.V22.Extensibility.Filing;
using System.Threading;
using SpaceClaim.Api.V22.Selection;
using SpaceClaim.Api.V22.Unsupported;
using SpaceClaim.Api.V22.Collaboration;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    class USprofilCfichierTexteCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.USprofilCfichierTexte";
        public USprofilCfichierTexteCapsule() :
            base(CommandName,
                 "CTexte",
                 Resources.InsertSquareProfilImage,
                 Resources.InsertSquareDrawHint)
        { }

        protected override void OnInitialize(Command command)
        {
            // Disabled at start; the profile-type list is built here, once, before any update
            // runs.
            command.IsEnabled = false;
			USprofilCfichierTexteComboBox.Initialize();
        }

        protected override void OnUpdate(Command command)
        {
            // Cleared before the license check so that an exception leaves the command disabled.
            command.IsEnabled = false;

           try {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int license_activated = LexActivator.IsLicenseGenuine();
                int license_trial = LexActivator.IsTrialGenuine();
                // A genuine license or trial enables the command.
                if (license_activated == LexStatusCodes.LA_OK || license_trial == LexStatusCodes.LA_OK)
                {
                    string msg = "License is activated: " + license_activated.ToString();
                    command.IsEnabled = true;
                }
                else
                {
                    string msg = "License is not activated: " + license_activated.ToString();
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException e)
            {
                // handle exception here
                string msg = "Error code: " + e.Code.ToString() + " Error message: " + e.Message;
                // Licensing errors are shown; the command remains disabled.
                MessageBox.Show(msg);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            // Hands interaction to the tool below; clicks in the view then go to its overrides.
            window.SetTool(new InsertSquareDrawDataBase());
        }
				
        /// <summary>
        /// Solid-mode tool that turns a clicked curve into the selection and runs the validate
        /// command on it.
        /// </summary>
        private class InsertSquareDrawDataBase : Tool 
        {
            private string type;

            public InsertSquareDrawDataBase()
                : base(InteractionMode.Solid)
            {
            }

            public override string OptionsXml
            {
                // The tool's options panel layout comes from a resource string.
                get { return Resources.USprofilCfichierTexteOptions; }
            }
  
            protected override void OnInitialize()
            {
                // State is reset before the tool guide is built.
                Reset();
                InitializeToolGuides();
            }

            void Reset()
            {
                // No preview rendering; the status text prompts the user.
                Rendering = null;
                // Limits what the tool can pick to design curves and components.
                SelectionTypes = new[] {typeof (DesignCurve),typeof (IComponent)};
                StatusText = Resources.InsertProfilStatusText;
            }


            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // A curve is returned as is; a component is returned as itself; anything else
                // gives null and is not selectable.
                var curve = docObject as IDesignCurve;
                if (curve != null)
                return docObject as IDesignCurve;
                var speer = docObject as IComponent;
                return speer != null
                    ? docObject as IComponent ?? docObject.GetAncestor<IComponent>()
                    : null;
            }

            protected override bool OnClickStart(System.Drawing.Point cursorPos, Line cursorRay)
            {
                // Acts on the preselected object under the cursor; a non-curve preselection makes
                // the click do nothing.
                var curve = InteractionContext.Preselection as DesignCurve;
                
                if (curve == null) return false;
                // The validate command reads its input from the selection, so the curve must be
                // selected before it runs.
                Window.ActiveContext.SingleSelection = curve;

                Command.Execute("Weldments_v25r1.USprofilCfichierTexteCValidate");
                
                // Returns false whether or not a curve was found.
                return false;
            }

            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                // Dragging is not handled by this tool.
                return false;
            }

            void InitializeToolGuides()
            {
                var layout = new ToolGuideLayout();
				// Tool guide button that runs the same validate command as a click does.
				layout.AddButton(SpaceClaim.Api.V22.Command.GetCommand("Weldments_v25r1.USprofilCfichierTexteCValidate"));
                SetToolGuideLayout(layout);
            }
        }
    }
}
