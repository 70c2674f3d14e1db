/*
 * Registers a license-gated command that puts a component-picking tool into the active window. The
 * tool does nothing itself on click or drag; its tool guide offers Select and a group of five
 * placement commands (centre, left, right, top, bottom) that act on the selected tube component.
 * Picks on any face or body resolve to the owning component, so the placement commands see a whole
 * tube rather than its geometry.
 */
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using TrimmedCurve = SpaceClaim.Api.V22.Geometry.ITrimmedCurve;
using PointUV = SpaceClaim.Api.V22.Geometry.PointUV;
using Color = System.Drawing.Color;
using System.Windows.Forms;
using Cryptlex;


namespace SpaceClaim.Api.V22.Examples
{
    class ProfilMoveTubeCapsule : CommandCapsule
    {
        /// <summary>
        /// The tool's tool guide does not refer to this name; it is the button that sets the tool.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilMoveTube"; //Bouton

        public ProfilMoveTubeCapsule() : base(CommandName, Examples.Properties.Resources.ProfilMoveTubeText, Examples.Properties.Resources.ProfilMoveTube, Examples.Properties.Resources.ProfilMoveTubeHint) { }
        /// <summary>
        /// The command starts disabled until OnUpdate has checked the license.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false; //dans false
        }

        /// <summary>
        /// Disabling first means any failed check or exception leaves the command disabled; unlike
        /// the draw command, no message box is shown here.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                var isGenuinResult = LexActivator.IsLicenseGenuine();
                var isGenuinTrialResult = LexActivator.IsTrialGenuine();

                // LexActivator returns 0 on success, so either a genuine license or a genuine
                // trial enables the button.
                if (isGenuinResult == 0 || isGenuinTrialResult == 0)
                {
                    string message = "License is activated: " + isGenuinResult;
                    command.IsEnabled = true;
                }
                else
                {
                    string message1 = "License is not activated: " + isGenuinResult;
                    command.IsEnabled = false;
                }

            }
            catch (LexActivatorException ex)
            {
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
            }


        }

        /// <summary>
        /// Without an active window the tool cannot be set, so nothing happens.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            window.SetTool(new ProfilMoveTube());
        }
        class ProfilMoveTube : Tool
        {
            string type;

            public ProfilMoveTube() : base(InteractionMode.Solid) { }


            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }
            private void Reset()
            {
                Rendering = null;
                StatusText = Examples.Properties.Resources.ProfilMoveStatusText;

            }
            /// <summary>
            /// Returns the picked object if it is a component, otherwise its nearest component
            /// ancestor, so clicking a tube face selects the tube's component.
            /// </summary>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                return docObject as IComponent ?? docObject.GetAncestor<IComponent>();
            }
            protected override bool OnDragStart(System.Drawing.Point cursorPos, Line cursorRay)
            {

                return true;

            }
            /// <summary>
            /// Clicks are not handled by the tool; selection itself comes from the Select button in
            /// the guide.
            /// </summary>
            protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {

                return false;

            }
            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }

            /// <summary>
            /// Each string must match the CommandName of its placement capsule exactly, including
            /// "Weldments_v25r1.ProfilPlacementTubeBAs" with its capital A, or GetCommand will not
            /// find that command.
            /// </summary>
            private void InitializeToolGuides()
            {
                ToolGuideLayout guides = new ToolGuideLayout();
                guides.AddButton(Command.GetCommand("Select"));
                guides.AddButtonGroup(5, Command.GetCommand("Weldments_v25r1.ProfilPlacementTubeCentre"),
                        Command.GetCommand("Weldments_v25r1.ProfilPlacementTubeGauche"),
                        Command.GetCommand("Weldments_v25r1.ProfilPlacementTubeDroite"),
                        Command.GetCommand("Weldments_v25r1.ProfilPlacementTubeHaut"),
                    Command.GetCommand("Weldments_v25r1.ProfilPlacementTubeBAs"));
                SetToolGuideLayout(guides);
            }
        }
    }
}
