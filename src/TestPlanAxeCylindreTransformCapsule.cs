/*
 * A SpaceClaim command, enabled while LexActivator reports a genuine license or trial, builds
 * construction geometry around a selected cylindrical face. From the pick point it finds the
 * nearest edge of the face, then creates two datum planes normal to the cylinder's axis in master
 * space, the second centred where the edge's start vertex projects onto the axis. It shows in a
 * message box the separation to a body face with the same axis direction, and finds the smallest
 * face bordering the nearest edge. It then draws two concentric circles of radius r and r minus
 * 0.01 on the second plane. Finally it cuts matching arcs from both circles and builds line
 * segments joining their ends.
 */
namespace SpaceClaim.Api.V22.Examples
{
    using System.Drawing;
    using SpaceClaim.Api.V22.Geometry;
    using SpaceClaim.Api.V22.Modeler;
    using SpaceClaim.Api.V22.Extensibility;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Cryptlex;
    using Point = SpaceClaim.Api.V22.Geometry.Point;

    internal class TestPlanAxeCylindreTransformCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.TestPlanAxeCylindreTransform";
        /// <summary>
        /// Registers under CommandName with button text TestPlanTrans and with the image and hint
        /// from the resources.
        /// </summary>
        public TestPlanAxeCylindreTransformCapsule()
            : base(CommandName, "TestPlanTrans", Properties.Resources.JunctionPiquage, Properties.Resources.ProfilConnectHint)
        {
        }


        protected override void OnInitialize(Command command)
        {
            // Disabled until OnUpdate's license check passes.
            command.IsEnabled = false;
        }

        //Detection du bouton:
        protected override void OnUpdate(Command command)
        {
            // Cleared first so that only a successful check can leave the button enabled,
            // including when the catch below runs.
            command.IsEnabled = false;

            try
            {

                // Product data and ID are set on every update, before the two genuine checks.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                var signVal = LexActivator.IsLicenseGenuine();
                var trialVal = LexActivator.IsTrialGenuine();


                // A genuine trial alone enables the command even when the license check fails.
                if (signVal == LexStatusCodes.LA_OK || trialVal == LexStatusCodes.LA_OK)
                {
                    string licenseTxtTest = "License is activated: " + signVal.ToString();
                    command.IsEnabled = true;
                }
                else
                {
                    string licenseTxtTest2 = "License is not activated: " + signVal.ToString();
                    command.IsEnabled = false;

                }
            }

            catch (LexActivatorException ex)
            {
                // On a licensing exception the button stays disabled, and the code and message are
                // shown.
                string errorMessage = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(errorMessage);
            }
        }

        //Methode a executer lorsque le bouton est activé:
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;
            Part part = window.Document.MainPart;
            double p, l, l1, l2;
            // API lengths are in metres, so p is 15 mm and l1 and l2 are 1 mm each; p and l2 set
            // the arc spans computed further down.
            p = 0.015;
            l = 2;
            l1 = 1.0 / 1000;
            l2 = 1.0 / 1000;

            //Recuperation de la Selectionpoint
            ICollection<IDocObject> Selcollection = window.ActiveContext.Selection;
            List<IDocObject> Selcollection2 = new List<IDocObject>();

            // Copied into a list for indexed access to the first selected object.
            foreach (IDocObject Selcollection2_item in Selcollection)
            {
                Selcollection2.Add(Selcollection2_item);
            }

            // Null when nothing is selected or the first object is not a face; either case shows
            // the message and stops.
            IDesignFace cylindre1 = Selcollection2.Count > 0 ? Selcollection2[0] as IDesignFace : null;
            if (cylindre1 == null)
            {
                System.Windows.Forms.MessageBox.Show("La sélection 1 doit être une face cylindrique");
                return;
            }
            IDesignBody body = cylindre1.Parent;
            Body shape = body.Master.Shape;
            IComponent comp = body.GetAncestor<IComponent>();
            // The datum planes and the second copy of each circle go into the part owning the
            // master body.
            Part thePartMaster = body.Master.Parent;
            Matrix m_comp1 = comp != null ? comp.TransformToMaster : Matrix.Identity;

            ICollection<Edge> edgess = cylindre1.Master.Shape.Edges;
            ICollection<Vertex> verticess = shape.Vertices;
            // A face selected without a pick point ends the command silently.
            if (!Window.ActiveWindow.ActiveContext.GetSelectionPoint(cylindre1).HasValue) return;
            Point selected_pt = Window.ActiveWindow.ActiveContext.GetSelectionPoint(cylindre1).Value;

            IDesignEdge closedEdges = null;
            double minDistance = double.PositiveInfinity;

            ICollection<IDesignEdge> allEdges = cylindre1.Edges;

            double distOK = double.PositiveInfinity;
            double val21 = 0;

            // Keeps the edge whose projection of the pick point lies nearest; the strict less-than
            // keeps the first edge on ties. Example: distances of 0.02, 0.005 and 0.03 select the
            // second edge.
            foreach (IDesignEdge edge in allEdges)
            {
                CurveEvaluation projection = edge.Shape.ProjectPoint(selected_pt);
                double dist = (projection.Point.Vector - selected_pt.Vector).Magnitude;
                if (dist < minDistance)
                {
                    minDistance = dist;
                    closedEdges = edge;
                }
            }
            IDesignEdge closed_face_edge = closedEdges;
            // P1 is the start vertex of that edge's master shape.
            Point P1 = closed_face_edge.Master.Shape.StartVertex.Position;
            double val2 = 0;

            //Si le selection est une face Cylindrique :
            if (cylindre1.Shape.Geometry.GetType().Name == "Cylinder")
            {
                Matrix transform = cylindre1.TransformToMaster;
                // plane1 passes through P1, normal to the cylinder axis mapped into master space.
                // axeCyl uses the same mapping, so it crosses plane1 perpendicularly and p_int is
                // the foot of P1 on the axis.
                Plane plane1 = CreatePlane(P1, cylindre1.TransformToMaster * cylindre1.Shape.GetGeometry<Cylinder>().Axis.Direction);
                Line axeCyl = cylindre1.TransformToMaster * cylindre1.Shape.GetGeometry<Cylinder>().Axis;
                Point p_int = Point.Origin;
                plane1.TryIntersectLine(axeCyl, out p_int);
                // Same normal as plane1, but its origin lies on the axis, so the UV origin used by
                // the circle profiles below is that axis point.
                Plane plane2 = CreatePlane(p_int, cylindre1.TransformToMaster * cylindre1.Shape.GetGeometry<Cylinder>().Axis.Direction);

                //Creation des Plans de construction:
                DatumPlane monplan1 = DatumPlane.Create(thePartMaster, "plan", plane1);
                // Both planes are added as named datum planes to the master part.
                DatumPlane monplan2 = DatumPlane.Create(thePartMaster, "plan1", plane2);

                var shapefaces = shape.Faces;
                // Scans the master body's faces for cylinders whose axis direction equals the
                // selected cylinder's; an axis pointing the opposite way is a different direction
                // and does not match. val2 keeps the separation from the last match in enumeration
                // order and stays 0 when nothing matches.
                foreach (var face in shapefaces)
                {
                    if (face.Geometry.GetType().Name != "Cylinder")
                    {
                        continue;
                    }
                    else if (face.GetGeometry<Cylinder>().Axis.Direction.Equals(cylindre1.Shape.GetGeometry<Cylinder>().Axis.Direction))

                    {
                        val2 = face.GetClosestSeparation(cylindre1.Shape).Distance;

                    }
                }
                // Displays that separation.
                System.Windows.Forms.MessageBox.Show(val2.ToString());
                ICollection<IDesignFace> alldesignfaces = closed_face_edge.Faces;
                var valList = new List<double>();

                IDesignFace SmallestFace = null;
                double smallestArea = double.PositiveInfinity;

                // Picks the face of least area among those bordering the nearest edge; on equal
                // areas the first one found is kept.
                foreach (IDesignFace designface in alldesignfaces)
                    {
                        double area = designface.Shape.Area;
                        if (area < smallestArea)
                        {
                            smallestArea = area;
                            SmallestFace = designface;
                        }
                    }

                ICollection<IDesignEdge> smallestFaceEdges = SmallestFace.Edges;
                IDesignEdge[] IDesignedgge = smallestFaceEdges.ToArray();

                CurveSegment inn_c = null, inn_d = null, inn_e = null, inn_f = null, outt_c = null, outt_d = null, outt_e = null, outt_f = null;

                // These are angles in radians, obtained by dividing arc length by radius. With r1
                // = 0.05, theta = 0.015 / 0.05 = 0.3 and theta_z = (0.015 + 0.0005) / 0.05 = 0.31.
                // That gives spans of -0.15..0.15 and -0.155..0.155, which are arc lengths of p
                // and p + l2/2 on the outer circle, centred on parameter 0.
                double r1 = cylindre1.Shape.GetGeometry<Cylinder>().Radius;
                double theta = p / r1;
                double theta_z = (p + (l2 / 2)) / r1;
                double theta_inn = -(0.5) * theta_z;
                double theta_out = (0.5) * theta_z;
                double Length_inn = -(0.5) * theta;
                double Length_out = (0.5) * theta;
                // Two circles centred on plane2's origin, the inner one 0.01 smaller in radius, so
                // r1 = 0.05 gives 0.04; r1 must exceed 0.01 for a positive inner radius.
                CircleProfile p21 = new CircleProfile(plane2, r1, PointUV.Origin, 0);
                CircleProfile p111 = new CircleProfile(plane2, r1 - (0.01), PointUV.Origin, 0);
                ITrimmedCurve cs1, cs2;
                // The first boundary curve of each circle profile is the full circle.
                cs1 = p21.Boundary.ToArray()[0];
                cs2 = p111.Boundary.ToArray()[0];

                // Each circle goes into the model twice: into the main part, moved by the inverse
                // of the face's master transform, and unchanged into the master part.
                DesignCurve.Create(part, cs1).Transform(transform.Inverse);
                DesignCurve.Create(part, cs2).Transform(transform.Inverse);
                DesignCurve.Create(thePartMaster, cs1);
                DesignCurve.Create(thePartMaster, cs2);





                // Arcs of both circles over the same parameter span, which for circle geometry is
                // an angle, so their end points line up radially.
                inn_c = CurveSegment.Create(cs1.Geometry, Interval.Create(Length_inn, Length_out));
                inn_d = CurveSegment.Create(cs2.Geometry, Interval.Create(Length_inn, Length_out));
                // If inn_c's start lies nearer inn_d's end than inn_d's start, a reversed copy of
                // inn_c is paired with inn_d; otherwise starts and ends are joined directly. When
                // the two distances are equal, neither branch runs and inn_e and inn_f stay null.
                if ((inn_c.StartPoint - inn_d.StartPoint).Magnitude > (inn_c.StartPoint - inn_d.EndPoint).Magnitude)
                {
                    CurveSegment cs = inn_c.CreateReversedCopy();
                    inn_e = CurveSegment.Create(cs.StartPoint, inn_d.StartPoint);
                    inn_f = CurveSegment.Create(cs.EndPoint, inn_d.EndPoint);
                }

                if ((inn_c.StartPoint - inn_d.StartPoint).Magnitude < (inn_c.StartPoint - inn_d.EndPoint).Magnitude)
                {
                    // For concentric arcs over the same span this branch applies: with radii 0.05
                    // and 0.04, each joining segment is radial and 0.01 long.
                    inn_e = CurveSegment.Create(inn_c.StartPoint, inn_d.StartPoint);
                    inn_f = CurveSegment.Create(inn_c.EndPoint, inn_d.EndPoint);
                }

                    // Same pairing for the wider span from theta_inn to theta_out.
                    outt_c = CurveSegment.Create(cs1.Geometry, Interval.Create(theta_inn, theta_out));
                    outt_d = CurveSegment.Create(cs2.Geometry, Interval.Create(theta_inn, theta_out));
                    if ((outt_c.StartPoint - outt_d.StartPoint).Magnitude > (outt_c.StartPoint - outt_d.EndPoint).Magnitude)
                    {
                        CurveSegment cs = outt_c.CreateReversedCopy();
                        outt_e = CurveSegment.Create(cs.StartPoint, outt_d.StartPoint);
                        outt_f = CurveSegment.Create(cs.EndPoint, outt_d.EndPoint);
                    }

                    if ((outt_c.StartPoint - outt_d.StartPoint).Magnitude < (outt_c.StartPoint - outt_d.EndPoint).Magnitude)
                    {
                        outt_e = CurveSegment.Create(outt_c.StartPoint, outt_d.StartPoint);
                        outt_f = CurveSegment.Create(outt_c.EndPoint, outt_d.EndPoint);
                    }
            }
            else
            {
                // Reached when the first selection is a face but not a cylinder.
                System.Windows.Forms.MessageBox.Show("La sélection 1 doit être une face cylindrique");
            }
        }

        /// <summary>
        /// Returns a plane through origin perpendicular to normal, taken from a frame whose Z axis
        /// is the normal.
        /// </summary>
        private static Plane CreatePlane(Point origin, Direction normal)
        {
            return Plane.Create(Frame.Create(origin, normal));
        }
        /// <summary>
        /// Returns the selected faces of the active window, or an empty array when there is no
        /// window.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[] { };
            }
        }
    }

}
