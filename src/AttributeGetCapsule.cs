/*
 * Shows the coupe text attribute of a single selected planar face in a message box. If the face
 * carries no such attribute, a "no attribute" message is shown instead.
 */
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Application = SpaceClaim.Api.V22.Application;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class AttributeGetCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.AttributeGet";
        public AttributeGetCapsule()
            : base("Weldments_v25r1.AttributeGet", "GetAtt", null, "Get attribut")
        {
			
        }
       
        protected override void OnUpdate(Command command)
        {
            // The command is available whenever a window is open; selection is checked only when
            // it runs.
            command.IsEnabled = (Window.ActiveWindow != null);
        }

        protected override void OnExecute(Command command, ExecutionContext context,System.Drawing.Rectangle buttonRect)
        {
            CreateHole();
        }

        private static void CreateHole()
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;

            InteractionContext context = window.ActiveContext;

            // Exactly one selected object is needed, and it must be a design face; anything else
            // ends the command silently.
            IDesignFace designFace = context.SingleSelection as IDesignFace;
            if (designFace == null)
                return;

            DesignFace cutFace = designFace.Master;
            Face face = cutFace.Shape;
            // Faces that are not planes are skipped before the attribute is read.
            Plane plane = face.GetGeometry<Plane>();
            if (plane == null)
                return;

            // A selection point must also exist for the face, otherwise nothing is shown.
            Point? selectedPoint = context.GetSelectionPoint(designFace);
            if (selectedPoint == null)
                return;

            string value;
            // The attribute is read from the master face, so every occurrence of that face shares
            // the same value.
            if (designFace.Master.TryGetTextAttribute("coupe", out value) == false)
            {
                System.Windows.Forms.MessageBox.Show($"no attribute");
                return;
            }

            System.Windows.Forms.MessageBox.Show(value);
        }
    }
}
