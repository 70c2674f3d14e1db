/*
 * Adds a command, enabled only while the LexActivator licensing library reports a genuine license
 * or trial, that installs a component-picking tool in the active window. Any object the user picks
 * is raised to its enclosing component. The tool guide shows the Select command above a
 * three-by-three grid of placement commands. The tool's own mouse handlers change no geometry.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using Point = System.Drawing.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class ProfilMoveComponentCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.ProfilMoveComponent";
        public ProfilMoveComponentCapsule()
            : base(CommandName, Properties.Resources.ProfilMoveComponentText, Properties.Resources.ProfilMoveComponent, Properties.Resources.ProfilMoveComponentHint)
        {
        }
        protected override void OnInitialize(Command command)
        {
            // Disabled until OnUpdate has checked the license.
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            // Cleared first so that a failed or throwing check leaves the button off. Either a
            // genuine license or a genuine trial enables it.
            command.IsEnabled = false;

            try
            {
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int isGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int isGenuineTrial = Cryptlex.LexActivator.IsTrialGenuine();

                if (isGenuineTrial == Cryptlex.LexActivator.LA_OK || isGenuine == Cryptlex.LexActivator.LA_OK)
                {
                    string message = "License is activated: " + isGenuine.ToString();
                    command.IsEnabled = true;
                }
                else
                {
                    string message = "License is not activated: " + isGenuine.ToString();
                    command.IsEnabled = false;
                }
            }
            catch (Cryptlex.LexActivatorException ex)
            {
                // A licensing error is caught and not shown, unlike in the drawing command; the
                // button simply stays disabled.
                string message = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            // Nothing happens without an active window.
            window.SetTool(new ProfilMoveComponent());
        }
        class ProfilMoveComponent : Tool
        {
            string type;
            public ProfilMoveComponent()
                : base(InteractionMode.Solid)
            {
            }
            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }
            void Reset()
            {
                Rendering = null;
                StatusText = Properties.Resources.InsertProfilMoveComponentStatusText;
            }
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // Picks are raised to the nearest enclosing IComponent, so clicking a face or body
                // inside a component selects the component itself.
                return docObject as IComponent ?? docObject.GetAncestor<IComponent>();

            }

            /// <summary>
            /// Accepts the start of a drag, while the click and drag events return false and do
            /// nothing.
            /// </summary>
            protected override bool OnDragStart(Point cursorPos, Geometry.Line cursorRay)
            {
                return true;
            }
            protected override bool OnClickEvent(Point cursorPos, Geometry.Line cursorRay)
            {
                return false;
            }
            protected override bool OnDragEvent(Point cursorPos, Geometry.Line cursorRay)
            {
                return false;
            }
            void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                // The Select button comes first, then three groups of three placement commands,
                // one group per row.
                layout.AddButton(Command.GetCommand("Select"));
                layout.AddButtonGroup(3, new Command[] { Command.GetCommand("Weldments_v25r1.ProfilPlacementGaucheHaut"), Command.GetCommand("Weldments_v25r1.ProfilPlacementCentreHaut"), Command.GetCommand("Weldments_v25r1.ProfilPlacementDroiteHaut") });
                layout.AddButtonGroup(3, new Command[] { Command.GetCommand("Weldments_v25r1.ProfilPlacementGaucheCentre"), Command.GetCommand("Weldments_v25r1.ProfilPlacementCentre"), Command.GetCommand("Weldments_v25r1.ProfilPlacementDroiteCentre") });
                layout.AddButtonGroup(3, new Command[] { Command.GetCommand("Weldments_v25r1.ProfilPlacementGaucheBas"), Command.GetCommand("Weldments_v25r1.ProfilPlacementCentreBas"), Command.GetCommand("Weldments_v25r1.ProfilPlacementDroiteBas") });
                SetToolGuideLayout(layout);
            }
        }
    }
}
