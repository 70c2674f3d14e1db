/*
 * Builds a notch-shaped solid at the end of a selected cylindrical face so that it can meet a
 * second selected cylinder. OnUpdate keeps the command disabled unless the Cryptlex license or
 * trial check returns LA_OK. OnExecute checks the two faces and finds the edge of the first face
 * nearest the pick point. It places a profile plane on the cylinder axis at that edge and measures
 * the wall distance to a parallel cylindrical face of the same body. It then draws two concentric
 * arcs joined by two segments, extrudes that loop by the second cylinder's radius, and copies the
 * result into the root part and both master parts.
 */
using Cryptlex;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Windows.Forms;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class JunctionPiquageDone1Capsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.JunctionPiquageDone1";

        /// <summary>
        /// Registers the command under CommandName with the button text "1" and the shared junction
        /// icon and hint resources.
        /// </summary>
        public JunctionPiquageDone1Capsule()
            : base(CommandName, "1", Resources.JunctionPiquage, Resources.ProfilConnectHint)
        {
        }

        /// <summary>
        /// Starts disabled; only OnUpdate turns it on, once the license check passes.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }
        /// <summary>
        /// Resets to disabled before every check, so a path that never reaches an LA_OK result
        /// leaves the command unavailable, including one that throws a LexActivatorException.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;

            try
            {
                // Product data and product ID have to be set before IsLicenseGenuine and
                // IsTrialGenuine can be queried.
                LexActivator.SetProductData(
                "YOUR_PRODUCT_DATA");

                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int activatedRes = LexActivator.IsLicenseGenuine();
                int trialRes = LexActivator.IsTrialGenuine();


                // A genuine activated license or a genuine trial is each enough on its own to
                // enable the command.
                if (activatedRes == (int)LexStatusCodes.LA_OK || trialRes == (int)LexStatusCodes.LA_OK)
                {
                    string message = "License is activated: " + activatedRes;
                    command.IsEnabled = true;
                }
                else
                {
                    string message = "License is not activated: " + activatedRes;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                // Shows the error code and text to the user; the command stays disabled from the
                // reset above.
                string codeError = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(codeError);
            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            // get ref to the main part of the  document
            var rootPart = window.Document.MainPart;


            // cutterDiameter 0.015 sets the arc length of the notch on the outer circle; angle is
            // added to the extrusion length, so 0 keeps that length equal to the second radius.
            double cutterDiameter = 1.5 / 100;
            int numberofSidesOnTipPolygon = 2;
            double angle = 0;
            double gap = 1.0 / 1000;
            // Copies the selection in order: the first object is the face to cut and the second
            // the face to meet.
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            List<IDocObject> faces = new List<IDocObject>();
            foreach (IDocObject face in selection)
            {
                faces.Add(face);
            }
            // The first two selected objects must both be design faces; their cylindrical shape is
            // checked further down.
            if (faces.Count < 2 || !(faces[0] is IDesignFace) || !(faces[1] is IDesignFace))
            {
                MessageBox.Show("Sélectionner deux faces cylindriques");
                return;
            }
            IDesignFace testMyIdesignFaceMaster1 = faces[0] as IDesignFace;
            IDesignFace testMyIdesignFaceMaster2 = faces[1] as IDesignFace;


            // The parent bodies lead to master bodies and master parts, which is where the new
            // curves and bodies are created.
            IDesignBody testMyDesignBodyMaster1 = testMyIdesignFaceMaster1.Parent;
            IDesignBody testMyDesignBodyMaster2 = testMyIdesignFaceMaster2.Parent;

            SpaceClaim.Api.V22.Modeler.Body myDesignBodyMasterShape1 = testMyDesignBodyMaster1.Master.Shape;
            SpaceClaim.Api.V22.Modeler.Body myBodyMasterShape2 = testMyDesignBodyMaster2.Master.Shape;

            Part masterPartFromIdesignFace1 = testMyDesignBodyMaster1.Master.Parent;
            Part masterPartFromIdesignFace2 = testMyDesignBodyMaster2.Master.Parent;

            double distanceMin = 0;

            Point pos;
            IDesignEdge myDesignEdgeBaseFace = null;
            double bestDistance = double.PositiveInfinity;
            // The click point on the first face is needed to choose which of its edges to work
            // from; without it the command stops.
            if (!window.ActiveContext.GetSelectionPoint(testMyIdesignFaceMaster1).HasValue)
            {
                MessageBox.Show("Sélectionner deux faces cylindriques");
                return;
            }
            pos = window.ActiveContext.GetSelectionPoint(testMyIdesignFaceMaster1).Value;


            // Compares the runtime type name of the face geometry. A non-cylindrical first or
            // second face shows a message and ends the command with nothing created, because all
            // the work sits in the nested else branches.
            if (((Geometry.IShape)testMyIdesignFaceMaster1.Shape).Geometry.GetType().Name != "Cylinder")
            {
                MessageBox.Show("La sélection 1 doit être une face cylindrique");
            }
            else
            {
                if (((Geometry.IShape)testMyIdesignFaceMaster2.Shape).Geometry.GetType().Name != "Cylinder")
                {
                    MessageBox.Show("La sélection 2 doit être une face cylindrique");
                }
                else
                {
                    // Keeps the edge that lies closest to the pick point when the point is
                    // projected onto it. For example, clicking near one end of a tube picks the
                    // circular edge at that end rather than the far one.
                    foreach (IDesignEdge testDesignEdge in (testMyIdesignFaceMaster1.Edges))
                    {
                        var projection = testDesignEdge.Shape.ProjectPoint(pos);
                        double distance = (projection.Point.Vector - pos.Vector).Magnitude;
                        if (distance < bestDistance)
                        {
                            bestDistance = distance;
                            myDesignEdgeBaseFace = testDesignEdge;
                        }
                    }

                    IDesignEdge myDesignEdge = myDesignEdgeBaseFace;
                    // From here on the geometry is in master coordinates: the master edge's start
                    // vertex and the master cylinder axis.
                    Point startVertexPoint = myDesignEdge.Master.Shape.StartVertex.Position;

                    // A plane through that vertex perpendicular to the axis cuts the axis at the
                    // center of the edge's circle, and that intersection becomes the origin of the
                    // profile plane.
                    Plane planAppoint = CreatePlane(startVertexPoint, testMyIdesignFaceMaster1.Master.Shape.GetGeometry<Cylinder>().Axis.Direction);

                    Line solveLine = testMyIdesignFaceMaster1.Master.Shape.GetGeometry<Cylinder>().Axis;

                    Point point = Point.Origin;
                    bool solved = planAppoint.TryIntersectLine(solveLine, out point);




                    // The profile plane sits on the axis with its normal along the axis, so the
                    // circle profiles below, centered at PointUV.Origin, are concentric with the
                    // cylinder.
                    Plane profilePlane = CreatePlane(point, testMyIdesignFaceMaster1.Master.Shape.GetGeometry<Cylinder>().Axis.Direction);



                    Plane profilePlane2 = CreatePlane(point, ((Geometry.IShape)testMyIdesignFaceMaster1.Shape).GetGeometry<Cylinder>().Axis.Direction);

                    // Scans the other faces of the master body for a cylinder whose axis direction
                    // equals the selected face's axis direction mapped into master space. Its
                    // closest separation from the selected face is taken as the wall distance;
                    // when several faces match, the last one wins.
                    var clos = myDesignBodyMasterShape1.Faces;
                    foreach (var face in clos)
                    {
                        if (face == testMyIdesignFaceMaster1.Master.Shape)
                        {
                        }
                        else
                        {
                            if (face.Geometry.GetType().Name != "Cylinder")
                            {
                                continue;
                            }
                            else
                            {
                                if (face.GetGeometry<Cylinder>().Axis.Direction.Equals(testMyIdesignFaceMaster1.TransformToMaster * (((Geometry.IShape)testMyIdesignFaceMaster1.Shape).GetGeometry<Cylinder>().Axis.Direction)))
                                {
                                    distanceMin = face.GetClosestSeparation(testMyIdesignFaceMaster1.Master.Shape).Distance;
                                }
                            }
                        }
                    }
                    // Finding no parallel cylinder, or a separation of exactly zero, leaves
                    // distanceMin at 0 and stops the command before any geometry is made.
                    if (distanceMin == 0)
                    {
                        MessageBox.Show("Aucune face cylindrique coaxiale trouvée sur le corps");
                        return;
                    }










                    // Among the faces bounding the chosen edge, keeps the one with the smallest
                    // area; its IsReversed flag later decides the extrusion direction.
                    var facesGoing = myDesignEdge.Faces;
                    List<double> facesGoingList = new List<double>();
                    IDesignFace smallestArealFace = null;
                    double smallestAreal = double.PositiveInfinity;
                    foreach (var face in facesGoing)
                    {
                        double areal = face.Shape.Area;

                        if (areal < smallestAreal)
                        {
                            smallestAreal = areal;
                            smallestArealFace = face;
                        }
                    }
                    var edges = smallestArealFace.Edges;
                    var edgesArray = edges.ToArray<IDesignEdge>();
                    CurveSegment curveSegment = null; //the first cylidere part curve
                    CurveSegment curveSegment2 = null;//the seconde  cylidere part curve


                    CurveSegment curveSegment3 = null;
                    CurveSegment curveSegment4 = null;

                    // theta is the angle spanning an arc of length cutterDiameter on the outer
                    // circle. With radius 0.05, theta = 0.015 / 0.05 = 0.3 rad, so both arcs run
                    // from -0.15 to 0.15, centered on parameter zero.
                    double radiusMaster = testMyIdesignFaceMaster1.Shape.GetGeometry<Cylinder>().Radius;
                    double theta = cutterDiameter / radiusMaster;
                    double thetaExt = (cutterDiameter + gap / 2) / radiusMaster;




                    double squareAngle = -0.5 * theta;

                    double squareAngleEnd = 0.5 * theta;

                    // The outer circle uses the face radius and the inner circle is reduced by the
                    // wall distance, e.g. 0.05 - 0.004 = 0.046.
                    Profile profileCyl1 = new CircleProfile(profilePlane, radiusMaster, PointUV.Origin);
                    Profile profileCyl2 = new CircleProfile(profilePlane, radiusMaster - distanceMin, PointUV.Origin);

                    // The first boundary curve of each circle profile is the full circle; only its
                    // underlying geometry is reused, trimmed to the angle interval.
                    ITrimmedCurve edgeProfileCyl1 = profileCyl1.Boundary.ToArray<ITrimmedCurve>()[0];
                    ITrimmedCurve edgeProfileCyl2 = profileCyl2.Boundary.ToArray<ITrimmedCurve>()[0];



                    curveSegment = CurveSegment.Create(edgeProfileCyl1.Geometry, Interval.Create(squareAngle, squareAngleEnd));
                    curveSegment2 = CurveSegment.Create(edgeProfileCyl2.Geometry, Interval.Create(squareAngle, squareAngleEnd));

                    CurveSegment cSegment = null;
                    CurveSegment cSegment2 = null;

                    // Both arcs share one interval and one center, so their start points lie on
                    // the same radius and start-to-start is normally the shorter link. The
                    // endpoints are joined so that two arcs and two straight segments form one
                    // closed loop; when start-to-end is shorter, the outer arc is reversed before
                    // linking.
                    if ((curveSegment.StartPoint - curveSegment2.StartPoint).Magnitude > (curveSegment.StartPoint - curveSegment2.EndPoint).Magnitude)
                    {
                        {
                            CurveSegment csCopy = curveSegment.CreateReversedCopy();
                            cSegment = CurveSegment.Create(csCopy.StartPoint, curveSegment2.StartPoint);  //bas gauche
                            cSegment2 = CurveSegment.Create(csCopy.EndPoint, curveSegment2.EndPoint);  //verical droit

                        }

                    }

                    if ((curveSegment.StartPoint - curveSegment2.StartPoint).Magnitude < (curveSegment.StartPoint - curveSegment2.EndPoint).Magnitude)
                    {
                        cSegment = CurveSegment.Create(curveSegment.StartPoint, curveSegment2.StartPoint);  //bas gauche
                        cSegment2 = CurveSegment.Create(curveSegment.EndPoint, curveSegment2.EndPoint);  //verical droit

                    }

                    // Adds the notch outline to the first master part as visible design curves.
                    DesignCurve.Create(masterPartFromIdesignFace1, curveSegment);
                    DesignCurve.Create(masterPartFromIdesignFace1, curveSegment2);
                    DesignCurve.Create(masterPartFromIdesignFace1, cSegment);
                    DesignCurve.Create(masterPartFromIdesignFace1, cSegment2);




                    var facesGoingMaster2 = testMyIdesignFaceMaster2.Parent.Faces;


                    double anis = double.PositiveInfinity;

                    List<double> facesGoingList2 = new List<double>();

                    // The second face's radius sets the extrusion length.
                    double rayons = ((Geometry.IShape)testMyIdesignFaceMaster2.Shape).GetGeometry<Cylinder>().Radius;

                    var shap1 = smallestArealFace.Shape;
                    var shap2 = testMyIdesignFaceMaster2.Shape;

                    bool bol1 = shap1.IsReversed;
                    bool bol2 = shap2.IsReversed;

                    double complement1 = 0;
                    double complement2 = 0;

                    // The sign follows the orientation of the smallest adjacent face: not reversed
                    // extrudes by -rayons, reversed by +rayons. A radius of 0.03 therefore gives
                    // -0.03 or 0.03 along the profile plane normal.
                    if (bol1 == false)
                    {
                        complement1 = -rayons;

                    }
                    complement2 = -rayons;

                    if (bol1 == true)
                    {
                        complement1 = +rayons;

                    }
                    complement2 = +rayons;

                    List<ITrimmedCurve> profileCurves = new List<ITrimmedCurve>();
                    List<ITrimmedCurve> profileCurves2 = new List<ITrimmedCurve>();

                    // Outer arc, inner arc and the two connecting segments make up the closed loop
                    // the profile is built from.
                    profileCurves.Add(curveSegment);
                    profileCurves.Add(curveSegment2);
                    profileCurves.Add(cSegment);
                    profileCurves.Add(cSegment2);


                    // GetAncestor gives null when the face is not inside a component; the matrices
                    // further down fall back to the identity in that case.
                    Component comp1 = testMyIdesignFaceMaster1.GetAncestor<Component>();
                    Component comp2 = testMyIdesignFaceMaster2.GetAncestor<Component>();

                    Profile profile = new Profile(profilePlane, profileCurves);
                    foreach (var curvetoTest in profileCurves)
                    {
                        DesignCurve.Create(masterPartFromIdesignFace1, curvetoTest);
                    }
                    foreach (var curvetoTest in profileCurves2)
                    {
                        DesignCurve.Create(masterPartFromIdesignFace2, curvetoTest);
                    }

                    // Extrudes the loop from the profile plane; angle is 0, so the length is just
                    // complement1.
                    SpaceClaim.Api.V22.Modeler.Body body = SpaceClaim.Api.V22.Modeler.Body.ExtrudeProfile(profile, complement1 + angle);






                    // Each DesignBody gets its own Body instance. The body itself goes to the root
                    // part, fresh copies go to both master parts, and the copy taken here becomes
                    // the "mortaise" body in the first master part.
                    SpaceClaim.Api.V22.Modeler.Body body2 = body.Copy();

                    DesignBody myDesignBody1 = DesignBody.Create(rootPart, "tenon part - profile", body);
                    DesignBody myDesignBody2 = DesignBody.Create(masterPartFromIdesignFace1, "tenon part1 - profile", body.Copy());
                    DesignBody myDesignBody3 = DesignBody.Create(masterPartFromIdesignFace2, "tenon part2 - profile", body.Copy());


                    Matrix matrix = testMyDesignBodyMaster1.TransformToMaster;
                    DesignBody myDesignBody4 = DesignBody.Create(masterPartFromIdesignFace1, "mortaise", body2);



                    var myMatrix1 = comp1 != null ? comp1.TransformToMaster : Matrix.Identity;
                    var myMatrix2 = comp2 != null ? comp2.TransformToMaster : Matrix.Identity;
                    Matrix test1 = comp1 != null ? comp1.Master.Placement : Matrix.Identity;
                    Matrix test2 = comp2 != null ? comp2.Master.Placement : Matrix.Identity;
                }
            }
        }

        /// <summary>
        /// Builds a plane whose frame has the given origin and uses normal as its Z direction.
        /// </summary>
        private static Plane CreatePlane(Point origin, Direction normal)
        {
            return Plane.Create(Frame.Create(origin, normal));
        }

        /// <summary>
        /// Returns the design faces selected in the active window, or an empty array when no window
        /// is open.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                else
                    return new IDesignFace[0];
            }
        }
    }
}
