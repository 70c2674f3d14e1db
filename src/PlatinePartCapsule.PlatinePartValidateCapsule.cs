/*
 * Builds a rectangular plate with rounded corners and four holes, and places it on the first
 * selected planar face. The plate's size comes from the PlatinePart spin boxes. The geometry is
 * drawn centred at the world origin in the XY plane, extruded by a signed thickness, then mapped
 * onto the face's centre and orientation. It is stored as a design body in a new part under the
 * main part. Finally the plate command is executed again.
 */
using System.Collections.Generic;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using RU = SpaceClaim.Api.V22.Examples.Properties.Resources;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Geometry;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading.Tasks;
using static SpaceClaim.Api.V22.Command;
using static SpaceClaim.Api.V22.Window;
using static SpaceClaim.Api.V22.UI.ToolGuide;
using static SpaceClaim.Api.V22.Examples.WriteBlock;

namespace SpaceClaim.Api.V22.Examples
{
    class PlatinePartValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.PlatinePartValidate";
        public PlatinePartValidateCapsule()
            : base(CommandName, //command capsule's identifier ("command name")
                  RU.InsertTubeProfilValidateText, //result of Language Service (file Resources.fr-fr.json) change according to language
                  RU.Validate,
                  RU.InsertTubeProfilValidateHint)
        {

        }

        /// <summary>
        /// The enabled state is left untouched here, so this command is not covered by the license
        /// check that controls the plate button.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
                       
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            PlatinePartValidate();
        }


        private static void PlatinePartValidate()
        {
            // The document and the root part are taken from the active window before the task
            // runs, and the task later uses them to create the part.
            Document document = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part root = window.Document.MainPart;

            // This message box blocks on every click, before the geometry task is queued.
            System.Windows.Forms.MessageBox.Show("En cours de dev...");

            // All model edits happen inside the task passed to WriteBlock.ExecuteTask, which is
            // labelled with this command's name.
            WriteBlock.ExecuteTask(PlatinePartValidateCapsule.CommandName, new Task(delegate
            {
                if (window == null)
                    return;

                Part part = window.Document.MainPart;
                Debug.Assert(part != null, "part != null");

                // récupération des paramètres
                double l = PlatinePartLongueurSpinBox.Value * .001;
                // Each spin-box value is multiplied by .001 to convert it to the API's metre
                // units. For example, 150 becomes 0.15.
                double w = PlatinePartLargeurSpinBox.Value * .001;
                double h = PlatinePartHauteurSpinBox.Value * .001;
                double R = PlatinePartRayonSpinBox.Value * .001;
                double d = PlatinePartDiameterSpinBox.Value * .001;

                // récupération de la forme surfacique
                ICollection<IDocObject> docObject = window.ActiveContext.Selection;
                List<IDocObject> docObjects = new List<IDocObject>();

                // The selection is copied into a list so that its first element can be read by
                // index.
                foreach (IDocObject item in docObject)
                {
                    docObjects.Add(item);
                }

                // Only the first selected object is used. If nothing is selected, or the first
                // item is not a face, the task ends without changes.
                IDesignFace face = docObjects.Count > 0 ? docObjects[0] as IDesignFace : null;
                if (face == null)
                    return;

                // The centre of the face's bounding box becomes the plate's placement point.
                Point center = face.Shape.GetBoundingBox(Matrix.Identity).Center;

                PointUV location = face.Shape.BoxUV.Center;
                // Non-planar faces return null here and end the task.
                Plane plane = face.Shape.GetGeometry<Plane>();
                if (plane == null)
                    return;
                Frame frame = plane.Frame;
                ITrimmedSurface sur = face.Shape;

                // The sign of the thickness follows the face's IsReversed flag. For example, h =
                // 0.02 gives -0.02 on a reversed face, which flips the extrusion side.
                bool reverse = sur.IsReversed;

                double thickness = 0;

                if (!reverse)
                {
                    thickness = h;
                }

                if (reverse)
                {
                    thickness = -h;
                }

                // The outline is drawn around the world origin on the XY plane and moved onto the
                // face later.
                Point newCenter = Point.Create(0,0,0);

                Frame frame1 = Frame.Create(newCenter, Direction.DirX, Direction.DirY);
                Plane plane1 = Plane.Create(frame1);

                // definition de points pour le tracé de la platine

                Point point1 = Point.Create(l / 2, w / 2 - R, 0);
                // These are the eight points where the straight sides meet the corner arcs of
                // radius R. For example, with l = 0.2, w = 0.15 and R = 0.02, point1 is (0.1,
                // 0.055) and point2 is (0.08, 0.075). The outline stays consistent only while 2R
                // does not exceed l or w.
                Point point2 = Point.Create(l / 2 - R, w / 2, 0);
                Point point3 = Point.Create(-l / 2 + R, w / 2, 0);
                Point point4 = Point.Create(-l / 2, w / 2 - R, 0);
                Point point5 = Point.Create(-l / 2, -w / 2 + R, 0);
                Point point6 = Point.Create(-l / 2 + R, -w / 2, 0);
                Point point7 = Point.Create(l / 2 - R, -w / 2, 0);
                Point point8 = Point.Create(l / 2, -w / 2 + R, 0);

                // congé des 4 coins

                Point congExtHD = Point.Create(l / 2 - R, w / 2 - R, 0);
                // Each arc centre sits R inside its corner, so each arc is a quarter circle
                // joining two neighbouring outline points.
                Point congExtHG = Point.Create(-l / 2 + R, w / 2 - R, 0);
                Point congExtBG = Point.Create(-l / 2 + R, -w / 2 + R, 0);
                Point congExtBD = Point.Create(l / 2 - R, -w / 2 + R, 0);

                List<ITrimmedCurve> edges = new List<ITrimmedCurve>();


                // cercles des 4 percages

                Frame frame2 = Frame.Create(Point.Create(l / 2 - R, w / 2 - R, 0), Direction.DirX, Direction.DirY);
                // The holes use the same centres as the corner arcs, with radius d/2. For example,
                // d = 0.02 gives circles of radius 0.01 centred at (±0.08, ±0.055).
                Circle circle = Circle.Create(frame2, d / 2);
                Frame frame3 = Frame.Create(Point.Create(-(l / 2 - R), w / 2 - R, 0), Direction.DirX, Direction.DirY);
                Circle circle1 = Circle.Create(frame3, d / 2);
                Frame frame4 = Frame.Create(Point.Create(l / 2 - R, -(w / 2 - R), 0), Direction.DirX, Direction.DirY);
                Circle circle2 = Circle.Create(frame4, d / 2);
                Frame frame5 = Frame.Create(Point.Create(-(l / 2 - R), -(w / 2 - R), 0), Direction.DirX, Direction.DirY);
                Circle circle3 = Circle.Create(frame5, d / 2);

                Point[] points = new Point[] { point1, point2, point3, point4, point5, point6, point7, point8 };
                List<ITrimmedCurve> curves = new List<ITrimmedCurve>();

                // The curves go around Z anticlockwise, alternating between an arc and a side: arc
                // from point1 to point2, top side from point2 to point3, and so on. The last side,
                // from point8 back to point1, closes the loop.
                curves.Add(CurveSegment.CreateArc(congExtHD, point1, point2, Direction.DirZ));
                curves.Add(CurveSegment.Create(points[1], points[2]));

                curves.Add(CurveSegment.CreateArc(congExtHG, point3, point4, Direction.DirZ));
                curves.Add(CurveSegment.Create(points[3], points[4]));

                curves.Add(CurveSegment.CreateArc(congExtBG, point5, point6, Direction.DirZ));
                curves.Add(CurveSegment.Create(points[5], points[6]));

                curves.Add(CurveSegment.CreateArc(congExtBD, point7, point8, Direction.DirZ));
                curves.Add(CurveSegment.Create(points[7], points[0]));

                // The four full circles are added to the same curve list, so they enter the
                // profile along with the outer loop.
                curves.Add(CurveSegment.Create(circle));
                curves.Add(CurveSegment.Create(circle1));
                curves.Add(CurveSegment.Create(circle2));
                curves.Add(CurveSegment.Create(circle3));

                Profile profile = new Profile(plane1, curves);

                // The body is extruded by the signed thickness along the Z axis of plane1.
                Body body = Body.ExtrudeProfile(profile, thickness);

                // This mapping sends the origin to the face's bounding-box centre and aligns X and
                // Y with the plane frame, so the plate lies on the picked face.
                Matrix matrix = Matrix.CreateMapping(Frame.Create(center, frame.DirX, frame.DirY));
                body.Transform(matrix);

                // Each run creates a new part named "plate_round", adds it as a component of the
                // main part, and puts the body into it as "plate".
                Part createPart = SpaceClaim.Api.V22.Part.Create(document, "plate_round");
                Component component = SpaceClaim.Api.V22.Component.Create(root, createPart);
                DesignBody designBody = DesignBody.Create(createPart, "plate", body);

                // The plate command runs again. Its OnExecute installs the face-picking tool anew,
                // so another plate can be placed straight away.
                Command.Execute(PlatinePartCapsule.CommandName);

            }));

           



        }        

    }
}
