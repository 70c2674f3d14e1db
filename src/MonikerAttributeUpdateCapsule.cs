/*
 * Runs a diagnostic on a selected planar face. It shows the moniker of the face's master, asks
 * whether to drill a hole, and then reports whether the master's update state changed. The command
 * is enabled whenever a window is active. It returns silently if the selection is not a single
 * planar design face or has no pick point.
 */
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class MonikerAttributeUpdateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.MonikerAttributeUpdate";
        public MonikerAttributeUpdateCapsule()
            : base(
                CommandName,
                "monik", Properties.Resources.AnimationToolImage,
                "Divers test dont Moniker et update state")
        {
        }

        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = Window.ActiveWindow != null;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            CreateHole();
        }
        private static void CreateHole()
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;

            InteractionContext context = window.ActiveContext;
            IDesignFace designFace = context.SingleSelection as IDesignFace;
            if (designFace == null)
                return;

            DesignFace face = designFace.Master;
            Modeler.Face shape = face.Shape;
            Plane plane = shape.GetGeometry<Plane>();
            if (plane == null)
                return;

            Point? point = context.GetSelectionPoint((IDocObject)designFace);
            if (!point.HasValue)
                return;


            string textmon = designFace.Master.Moniker.ToString();
            System.Windows.Forms.MessageBox.Show("moniker : " + textmon);


            // The state is captured before any edit so it can be compared after the optional
            // subtraction.
            UpdateState updatestate0 = designFace.Master.UpdateState;
            UpdateState updatestate1 = designFace.Master.Parent.UpdateState;

            string textupdate0 = updatestate0.ToString();
            string textupdate1 = updatestate1.ToString();
            System.Windows.Forms.DialogResult resultalert1 = System.Windows.Forms.MessageBox.Show("Add Hole ?", "Warning",
                 System.Windows.Forms.MessageBoxButtons.YesNo);
            if (resultalert1 == System.Windows.Forms.DialogResult.Yes)
            {
                Frame frame0 = plane.Frame;
                // The pick point is mapped into master space so that it matches the master face's
                // plane.
                Point pointledr = designFace.TransformToMaster * point.Value;
                Plane plane1 = Plane.Create(Frame.Create(pointledr, frame0.DirX, frame0.DirY));
                // The plane normal matches the face's outward normal unless the face is reversed,
                // so this sign drives the 0.1 extrusion into the body in both cases.
                double dist = shape.IsReversed ? +0.100 : -0.100;
                // Radius 0.005 circle centred on the pick point.
                Body body = Body.ExtrudeProfile(new CircleProfile(plane1, 0.005, default(PointUV), 0), dist);
                DesignBody body0 = face.Parent;
                // Besides being subtracted from the face's body, the cylinder is also kept as its
                // own design body named Cylinder in the same part.
                DesignBody.Create(body0.Parent, "Cylinder", body);
                body0.Shape.Subtract(body);
            }

            if (designFace.Master.UpdateState != updatestate0)
            {
                System.Windows.Forms.MessageBox.Show("face modification");
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("pas de modification");
            }

        }
    }
}
