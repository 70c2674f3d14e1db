/*
 * A SpaceClaim command that joins two selected design bodies by reshaping one chosen face on each.
 * OnUpdate enables the command only when the Cryptlex license or trial check returns OK and
 * exactly two objects are selected. For each body, OnExecute builds a frame from its largest face
 * and longest edge and measures the body's bounding box in that frame. It then keeps the planar
 * neighbours of that face whose middle box size equals the body's smallest size, and takes the one
 * nearest the click point. Equal plane normals lead to a taper-and-offset bevel. Otherwise both
 * faces are offset by a measured thickness, and "coupe" text attributes record which side was
 * lengthened.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22;

using Point = SpaceClaim.Api.V22.Geometry.Point;
using Face = SpaceClaim.Api.V22.Modeler.Face;
using System.Linq;



namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// SpaceClaim calls OnInitialize once, calls OnUpdate to refresh the enabled state, and calls
    /// OnExecute when the command is run. The name, text, image and hint given to the base
    /// constructor come from the add-in's resources.
    /// </summary>
    class ProfilConnectDroitBody1Capsule : CommandCapsule
    {
        /// <summary>
        /// Identifier passed to the base constructor; the command is registered under this exact
        /// string.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilConnectDroitBody1";
        public ProfilConnectDroitBody1Capsule()
            : base(ProfilConnectDroitBody1Capsule.CommandName, 
                  Properties.Resources.ProfilConnectDroitBodyText,
                  Properties.Resources.ProfilConnectDroitBody,
                  Properties.Resources.ProfilConnectDroitBodyHint)
        { }

        protected override void OnInitialize(Command command)
        { 
            // Starts disabled, so the command stays unavailable until OnUpdate has run the license
            // check.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Resetting to false first means the catch path and the unlicensed path both leave the
            // command disabled.
            command.IsEnabled = false;

            try
            {
                // Product data and product id must be set before the IsLicenseGenuine and
                // IsTrialGenuine queries below, which report on that product.
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int x = Cryptlex.LexActivator.IsLicenseGenuine();
                int y = Cryptlex.LexActivator.IsTrialGenuine();


                // Either a genuine license or a genuine trial is enough. Even then, the command is
                // enabled only with an active window and exactly two selected objects, because
                // OnExecute reads geoAdd[0] and geoAdd[1] without checking the count.
                if (x == Cryptlex.LexActivator.LA_OK || y == Cryptlex.LexActivator.LA_OK)
                {
                    string buf = "License is activated: " + (x).ToString();
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;


                }
                else
                {
                    string buf = "License is not activated: " + (x).ToString();
                    command.IsEnabled = false;

                }
            }
            catch (Cryptlex.LexActivatorException exception)
            {
                string message = "Error code: " + exception.Code.ToString() + " Error message: " + exception.Message;

                // A Cryptlex exception is shown with its code and message. IsEnabled keeps the
                // false value set at the top.
                System.Windows.Forms.MessageBox.Show(message);
            }

        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {

            // Get the main part

            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;

            // check if the part is null
            Debug.Assert(part != null, "part != null");


            // The selection is copied into a list so the first and second objects can be addressed
            // by index, in the collection's enumeration order.
            ICollection<IDocObject> selection = window.ActiveContext.Selection;

            List<IDocObject> geoAdd = new List<IDocObject>();
            List<IDocObject> faces = new List<IDocObject>();
            foreach (IDocObject objet in selection)
            {
                geoAdd.Add(objet);
            }


            // GetAncestor finds the component that holds each selected object. With no component,
            // identity placement and the main part are used instead.
            IComponent content = geoAdd[0].GetAncestor<IComponent>();
            IComponent content2 = geoAdd[1].GetAncestor<IComponent>();
            // The placements are later inverted to move datum planes from world space into each
            // master's own coordinates.
            Matrix placement = content != null ? content.Master.Placement : Matrix.Identity;
            Matrix placement2 = content2 != null ? content2.Master.Placement : Matrix.Identity;
            // part1 and part2 receive the coordinate systems and datum planes created further
            // down.
            Part part1 = content != null ? content.Content.Master : part;
            Part part2 = content2 != null ? content2.Content.Master : part;
            IDesignBody body1 = geoAdd[0] as IDesignBody;
            IDesignBody body2 = geoAdd[1] as IDesignBody;
            // Both selected objects must be design bodies. Anything else, such as a face or an
            // edge, stops the command before any change is made.
            if (body1 == null || body2 == null)
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }

            // The point where the user clicked on body1 decides which candidate face is cut. If no
            // such point is available, the command returns silently.
            Point? selPoint1 = Window.ActiveWindow.ActiveContext.GetSelectionPoint(body1);
            if (!selPoint1.HasValue) return;
            Point pointselect1 = selPoint1.Value;

            ICollection<IDesignFace> faces1 = body1.Faces;

            // Largest-area face search. It starts at 0 and uses a strict comparison, so among
            // faces with equal areas the first one enumerated wins.
            double p = 0;
            IDesignFace p1 = null;
            foreach (IDesignFace face in faces1)
            {
                double young = face.Shape.Area;
                if (young > p)
                {
                    p = young;
                    p1 = face;
                }
            }


            ICollection<IDesignFace> faces2 = body2.Faces;

            double q = 0;
            IDesignFace q1 = null;
            foreach (IDesignFace face in faces2)
            {
                double old = face.Shape.Area;
                if (old > q)
                {
                    q = old;
                    q1 = face;
                }
            }
            
            IDesignFace closestFace1 = p1;
            IDesignFace closestFace2 = q1;


            // These defaults are used when the largest face is not planar. DirX and DirY are
            // perpendicular, so the check below passes for them.
            Direction selectedFaceNormal = Direction.DirX;
            Direction selectedFacePerpendicularDir = Direction.DirY;
           
            // get the longest edge in body 1 
            ICollection<IDesignEdge> edges1 = body1.Edges;
            ICollection<IDocObject> edgeface1 = new List<IDocObject>();
            ICollection<IDocObject> edgeface2 = new List<IDocObject>();
            // Longest-edge search with the same first-wins rule. A is reused in the bevel branch
            // to find faces that border this edge.
            double a = 0;
            IDesignEdge A = null;
            foreach (IDesignEdge edge in edges1)
            {
                double c = edge.Shape.Length;
                if (c > a)
                {
                    a = c;
                    A = edge;
                }
            }
            // Plane geometry is detected by comparing the full type name. The normal is taken at
            // UV (0,0); a plane's normal is the same everywhere. The in-plane direction follows
            // the longest edge when that edge is straight, and is otherwise an arbitrary
            // perpendicular.
            if (closestFace1.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
            {
                SurfaceEvaluation closestFaceEvaluation = (closestFace1.Shape.Geometry).Evaluate(PointUV.Create(0.0, 0.0));
                Point closestFacePoint = closestFaceEvaluation.Point;
                selectedFaceNormal = closestFaceEvaluation.Normal.UnitVector.Direction;
                if (A.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                {
                    selectedFacePerpendicularDir = A.Shape.GetGeometry<Line>().Direction;

                }
                
                if (A.Shape.Geometry.ToString()!= "SpaceClaim.Api.V22.Geometry.Line")

                {
                    selectedFacePerpendicularDir = selectedFaceNormal.ArbitraryPerpendicular;
                }

            }

            // A straight longest edge that is not perpendicular to the face normal makes an
            // invalid frame, so the command stops here. This happens, for example, when that edge
            // runs along the normal.
            if (!selectedFacePerpendicularDir.IsPerpendicular(selectedFaceNormal))
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }



            // create a frame in the local coordinate system of the body's largest face
            Frame frame1 = Frame.Create(
               Point.Origin,
               selectedFaceNormal,
               selectedFacePerpendicularDir);

            // CreateMapping maps frame coordinates to world coordinates. Its inverse is passed to
            // GetBoundingBox, so the box is measured along the frame's axes rather than the world
            // axes.
            Matrix toLocal = Matrix.CreateMapping(frame1);

            Box box1 = body1.Shape.GetBoundingBox(toLocal.Inverse, true);


            List<double> boxsize1 = new List<double>();

            // Sizes go from metres to millimetres and are rounded to two decimals, so the later
            // equality test ignores tiny float noise. After sorting ascending, [0] is the smallest
            // dimension; for example, 0.02 × 0.04 × 1.0 m becomes [20, 40, 1000].
            boxsize1.Add(Math.Round(box1.Size.X * 1000, 2));
            boxsize1.Add(Math.Round(box1.Size.Y * 1000, 2));
            boxsize1.Add(Math.Round(box1.Size.Z * 1000, 2));

            boxsize1.Sort();

            Direction selectedFaceNormal1 = Direction.DirX;
            Direction selectedFacePerpendicularDir1 = Direction.DirY;
            Frame frame2 = Frame.World;
            // Candidate faces are the planar faces adjacent to the largest face of body1.
            ICollection<IDesignFace> adjacentFace1 = closestFace1.AdjacentFaces;

            // frame2 and the two direction fields are overwritten on every planar neighbour. After
            // the loop they describe the last neighbour processed, not necessarily the face
            // finally chosen.
            foreach (IDesignFace adjface in adjacentFace1)
            {

                if (adjface.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    continue;
                }

                if (adjface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {

                    // The longest edge of this neighbour supplies the in-plane axis of its frame,
                    // in the same way as for the body's largest face.
                    ICollection<IDesignEdge> edgesAdj1 = adjface.Edges;
                    double e = 0;
                    IDesignEdge edgeAdj = null;

                    foreach (IDesignEdge edge in edgesAdj1)
                    {
                        double h = edge.Shape.Length;
                        if (h > e)
                        {
                            e = h;
                            edgeAdj = edge;
                        }
                    }



                    if (adjface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                    {
                        SurfaceEvaluation closestFaceEvaluation = (adjface.Shape.Geometry).Evaluate(PointUV.Create(0.0, 0.0));
                        selectedFaceNormal1 = closestFaceEvaluation.Normal.UnitVector.Direction;
                        if (edgeAdj.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                        {
                            selectedFacePerpendicularDir1 = edgeAdj.Shape.GetGeometry<Line>().Direction;

                        }

                        if (edgeAdj.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")

                        {
                            selectedFacePerpendicularDir1 = selectedFaceNormal1.ArbitraryPerpendicular;
                        }

                    }

                    // One planar neighbour with a bad frame stops the whole command, even if other
                    // neighbours would qualify.
                    if (!selectedFacePerpendicularDir1.IsPerpendicular(selectedFaceNormal1))
                    {
                        MessageBox.Show("Vérifier la sélection");
                        return;
                    }

                    frame2 = Frame.Create(
                   Point.Origin,
                   selectedFaceNormal1,
                   selectedFacePerpendicularDir1);


                    Matrix toLocal2 = Matrix.CreateMapping(frame2);
                    // A flat face's box has one size near 0, so after sorting, [1] is its shorter
                    // side. In a 20×40×1000 mm bar, both a 20×40 end face ([0,20,40]) and a
                    // 20×1000 side face ([0,20,1000]) match a smallest body size of 20.
                    Box box2 = adjface.Shape.GetBoundingBox(toLocal2.Inverse, true);

                    List<double> boxsize2 = new List<double>();

                    boxsize2.Add(Math.Round(box2.Size.X * 1000, 2));
                    boxsize2.Add(Math.Round(box2.Size.Y * 1000, 2));
                    boxsize2.Add(Math.Round(box2.Size.Z * 1000, 2));

                    boxsize2.Sort();
                    // Exact equality on values rounded to 0.01 mm. Faces that differ by more than
                    // the rounding step are not candidates.
                    if (boxsize1[0] == boxsize2[1])
                    {


                        edgeface1.Add(adjface);
                    }
                }

            }
            IDesignFace edgeface11 = null;
            // Of the candidates, the one whose projected point lies closest to the click is kept.
            // The strict comparison keeps the first face among ties.
            double distance1 = double.PositiveInfinity;
            // point a la plus proche de face selectionnée
            foreach (IDesignFace face in edgeface1)
            {

                SurfaceEvaluation val = face.Shape.ProjectPoint(pointselect1);
                double a1 = (val.Point.Vector - (pointselect1.Vector)).Magnitude;
                if (a1 < distance1)
                {
                    distance1 = a1;
                    edgeface11 = face;
                }
            }
            // No qualifying face was found. Nothing has been modified yet at this point.
            if (edgeface11 == null)
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }
            faces.Add(edgeface11);
            // frame2 is rebuilt from the last neighbour's directions. It later becomes the "adj1"
            // coordinate system and is used in the parallel test against frame4.
            frame2 = Frame.Create(
                 Point.Origin,
                 selectedFaceNormal1,
                 selectedFacePerpendicularDir1);
            // The same search is repeated for body2, starting from its largest face q1 and its
            // longest edge F.
            IDesignFace adjacentFace2 = closestFace2;
            ICollection<IDesignFace> adjacentFaces2 = adjacentFace2.AdjacentFaces;


            Direction selectedFaceNormal2 = Direction.DirX;
            Direction selectedFacePerpendicularDir2 = Direction.DirY;
            ICollection<IDesignEdge> edges2 = body2.Edges;
            double f = 0;
            IDesignEdge F = null;
            foreach (IDesignEdge edge in edges2)
            {
                double c = edge.Shape.Length;
                if (c > f)
                {
                    f = c;
                    F = edge;
                }
            }
            if (closestFace2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
            {
                SurfaceEvaluation closestFaceEvaluation = (closestFace2.Shape.Geometry).Evaluate(PointUV.Create(0.0, 0.0));
                selectedFaceNormal2 = closestFaceEvaluation.Normal.UnitVector.Direction;
                if (F.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                {
                    selectedFacePerpendicularDir2 = F.Shape.GetGeometry<Line>().Direction;

                }

                if (F.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")

                {
                    selectedFacePerpendicularDir2 = selectedFaceNormal2.ArbitraryPerpendicular;
                }

            }
            // Same frame validity check as for body1. The command stops before any geometry
            // changes.
            if (!selectedFacePerpendicularDir2.IsPerpendicular(selectedFaceNormal2))
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }



            // create a frame in the local coordinate system of the body's largest face
            Frame frame3 = Frame.Create(
               Point.Origin,
               selectedFaceNormal2,
               selectedFacePerpendicularDir2);

            Matrix toLocal3 = Matrix.CreateMapping(frame3);

            // The smallest size of body2 (boxsize3[0]) is the candidate filter, and in the bevel
            // branch it is also the inward offset distance.
            Box box3 = body2.Shape.GetBoundingBox(toLocal3.Inverse, true);

            List<double> boxsize3 = new List<double>();

            boxsize3.Add(Math.Round(box3.Size.X * 1000, 2));
            boxsize3.Add(Math.Round(box3.Size.Y * 1000, 2));
            boxsize3.Add(Math.Round(box3.Size.Z * 1000, 2));

            boxsize3.Sort();



            Direction selectedFaceNormal12 = Direction.DirX;
            Direction selectedFacePerpendicularDir12 = Direction.DirY;
            Frame frame4 = Frame.World;
            // Mirrors the body1 loop, including frame4 ending with the last planar neighbour's
            // values.
            foreach (IDesignFace adjface in adjacentFaces2)
            {

                if (adjface.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    continue;
                }

                if (adjface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {

                    ICollection<IDesignEdge> edgesAdj1 = adjface.Edges;
                    double k = 0;
                    IDesignEdge edgeAdj = null;

                    foreach (IDesignEdge edge in edgesAdj1)
                    {
                        double l = edge.Shape.Length;
                        if (l > k)
                        {
                            k = l;
                            edgeAdj = edge;
                        }
                    }



                    if (adjface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                    {
                        SurfaceEvaluation closestFaceEvaluation = (adjface.Shape.Geometry).Evaluate(PointUV.Create(0.0, 0.0));
                        Point closestFacePoint = closestFaceEvaluation.Point;
                        selectedFaceNormal12 = closestFaceEvaluation.Normal.UnitVector.Direction;
                        if (edgeAdj.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                        {
                            selectedFacePerpendicularDir12 = edgeAdj.Shape.GetGeometry<Line>().Direction;

                        }

                        if (edgeAdj.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")

                        {
                            selectedFacePerpendicularDir12 = selectedFaceNormal12.ArbitraryPerpendicular;
                        }

                    }
                    
                    if (!selectedFacePerpendicularDir12.IsPerpendicular(selectedFaceNormal12))
                    {
                        MessageBox.Show("Vérifier la sélection");
                        return;
                    }

                    frame4 = Frame.Create(
                   Point.Origin,
                   selectedFaceNormal12,
                   selectedFacePerpendicularDir12);


                    Matrix toLocal4 = Matrix.CreateMapping(frame4);
                    Box box4 = adjface.Shape.GetBoundingBox(toLocal4.Inverse, true);

                    List<double> boxsize4 = new List<double>();

                    boxsize4.Add(Math.Round(box4.Size.X * 1000, 2));
                    boxsize4.Add(Math.Round(box4.Size.Y * 1000, 2));
                    boxsize4.Add(Math.Round(box4.Size.Z * 1000, 2));

                    boxsize4.Sort();
                    if (boxsize3[0] == boxsize4[1])
                    {


                        edgeface2.Add(adjface);
                    }
                }

            }
            // The click point on body2 is read only here. A missing point stops the command
            // silently, with no changes made so far.
            Point? selPoint2 = Window.ActiveWindow.ActiveContext.GetSelectionPoint(body2);
            if (!selPoint2.HasValue) return;
            Point pointselect2 = selPoint2.Value;
            IDesignFace edgeface22 = null;
            double distance3 = double.PositiveInfinity;
            // point a la plus proche de face selectionnée
            foreach (IDesignFace face in edgeface2)
            {

                SurfaceEvaluation val1 = face.Shape.ProjectPoint(pointselect2);
                double a1 = (val1.Point.Vector - (pointselect2.Vector)).Magnitude;
                if (a1 < distance3)
                {
                    distance3 = a1;
                    edgeface22 = face;
                }
            }
            if (edgeface22 == null)
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }
            faces.Add(edgeface22);
            frame4 = Frame.Create(
                 Point.Origin,
                 selectedFaceNormal12,
                 selectedFacePerpendicularDir12);

            // The two chosen faces become the selection before any geometry is changed. An abort
            // further down leaves them selected.
            window.ActiveContext.Selection = faces;
            List<Face> closedFace1 = new List<Face>();
            List<Face> closedFace2 = new List<Face>();
            // Master modeler faces are used because TaperFaces and OffsetFaces act on the master
            // body shapes.
            closedFace1.Add(edgeface11.Master.Shape);
            closedFace2.Add(edgeface22.Master.Shape);

            Frame framebody1 = Frame.Create(Point.Origin, selectedFaceNormal, selectedFacePerpendicularDir);
            Frame framebody2 = Frame.Create(Point.Origin, selectedFaceNormal2, selectedFacePerpendicularDir2);
            // The plane frame origins are compared later to choose between the existing-junction
            // path and the no-junction path.
            Point point1closestface = edgeface11.Master.Shape.GetGeometry<Plane>().Frame.Origin;;
            Point point2closestface = edgeface22.Master.Shape.GetGeometry<Plane>().Frame.Origin;;

            edgeface11.Master.SetColor(null, Color.Red);
            edgeface22.Master.SetColor(null, Color.Red);
            // Four coordinate systems are added to the parts as lasting markers: the two chosen
            // face frames, and frame2 and frame4.
            CoordinateSystem point1 = CoordinateSystem.Create(part1, "closest1", edgeface11.Master.Shape.GetGeometry<Plane>().Frame);
            CoordinateSystem point2 = CoordinateSystem.Create(part2, "closest2", edgeface22.Master.Shape.GetGeometry<Plane>().Frame);
            CoordinateSystem point3 = CoordinateSystem.Create(part1, "adj1", frame2);
            CoordinateSystem point4 = CoordinateSystem.Create(part2, "adj2", frame4);

            IDesignFace face12 = null;
            IDesignFace face22 = null;
            // Identical plane normals on the two chosen faces select the bevel path. Any other
            // orientation goes to the thickness-offset path.
            if (edgeface11.Master.Shape.GetGeometry<Plane>().Frame.DirZ == edgeface22.Master.Shape.GetGeometry<Plane>().Frame.DirZ)
            {
                MessageBox.Show("Biseau");
                // Each loop overwrites the result, so face12 and face22 end up as the last planar
                // face bordering each body's longest edge.
                ICollection<IDesignFace> eadjfac1 = A.Faces;
                foreach (IDesignFace seleface in eadjfac1)
                {
                    if (seleface.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                    {
                        continue;
                    }
                    face12 = seleface;
                }
                eadjfac1 = F.Faces;
                foreach (IDesignFace seleface in eadjfac1)
                {
                    if (seleface.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                    {
                        continue;
                    }
                    face22 = seleface;
                }
                
                if (face12 == null || face22 == null)
                {
                    MessageBox.Show("Vérifier la séléction");
                    return;
                }
                face12.Master.SetColor(null, Color.Green);
                edgeface22.Master.SetColor(null, Color.Yellow);
                // The closest separation between face12 and body2's chosen face is shown to the
                // user.
                double mindistance = face12.Shape.GetClosestSeparation(closedFace2[0]).Distance;
                MessageBox.Show(mindistance.ToString());

                // Datum planes are built from the bordering faces and transformed by the inverse
                // placements, so they sit in each master's coordinates before being used as taper
                // targets.
                DatumPlane plane5 = DatumPlane.Create(part1, "faceplan", face12.Shape.GetGeometry<Plane>());
                DatumPlane plane6 = DatumPlane.Create(part2, "faceplan", face22.Shape.GetGeometry<Plane>());
                plane5.Transform(placement.Inverse);

                plane6.Transform(placement2.Inverse);



                // A taper angle of 0 sends each chosen face onto its datum plane. Body2's face is
                // then offset by minus its smallest size, converted back to metres; 20 mm gives
                // -0.02.
                body1.Master.Shape.TaperFaces(closedFace1, plane5.Shape.Geometry, 0);
                body2.Master.Shape.TaperFaces(closedFace2, plane6.Shape.Geometry, 0);
                body2.Master.Shape.OffsetFaces(closedFace2, -(boxsize3[0] * 0.001));

            }
            else
            {
                // Numbered message boxes mark progress through this branch.
                MessageBox.Show("1");
                SurfaceEvaluation closestFaceEvaluation = (edgeface11.Shape.Geometry).Evaluate(PointUV.Create(0.0, 0.0));
                Direction closestFaceNormal = closestFaceEvaluation.Normal.UnitVector.Direction;
                MessageBox.Show("2");
                // The thickness is taken from planar faces next to body2's chosen face whose
                // normals are parallel to body1's chosen face. Only positive separations from that
                // face are collected.
                ICollection<IDesignFace> edgesAdjacentFaces = edgeface22.AdjacentFaces;
                List<double> edgeAlignedAdjacentFaces = new List<double>();
                MessageBox.Show("3");

                foreach (IDesignFace edgesAdjacentFace in edgesAdjacentFaces)
                {
                    // Only surfaces whose type name is "Plane" are evaluated. Other surfaces are
                    // skipped.
                    if (edgesAdjacentFace.Shape.Geometry.GetType().Name != "Plane") continue;

                    SurfaceEvaluation eval = (edgesAdjacentFace.Shape.Geometry).Evaluate(PointUV.Create(0.0, 0.0));
                    if (eval.Normal.UnitVector.Direction.IsParallel(closestFaceNormal))
                    {

                        double mindistance = edgesAdjacentFace.Shape.GetClosestSeparation(edgeface11.Shape).Distance;
                        if (mindistance > 0)
                        {
                            edgeAlignedAdjacentFaces.Add(mindistance);
                        }
                    }


                }
                // Sorted and then reversed, so [0] is the largest distance. For example, [0.02,
                // 0.06] gives a thickness2 of 0.06.
                edgeAlignedAdjacentFaces.Sort();
                edgeAlignedAdjacentFaces.Reverse();
                if (edgeAlignedAdjacentFaces.Count == 0)
                {
                    MessageBox.Show("Vérifier la séléction");
                    return;
                }
                double thickness2 = edgeAlignedAdjacentFaces[0];

                // Different face origins lead to the existing-junction path. It runs only when the
                // frame2 and frame4 X axes are not parallel.
                if (!point1closestface.Equals(point2closestface))
                {
                    if (!frame2.DirX.IsParallel(frame4.DirX))
                    {
                        string text1 = "junction existante";
                        // check if an attribute with the given name exists
                        if (edgeface11.Master.TryGetTextAttribute("coupe", out text1))
                        {
                            // modify the value assigned to the attribute
                            if (text1 == "DroiteLong")
                            {
                                body1.Master.Shape.OffsetFaces(closedFace1, -(thickness2));
                                body2.Master.Shape.OffsetFaces(closedFace2, (thickness2));
                                edgeface11.Master.SetTextAttribute("coupe", "DroiteCourt");
                                edgeface22.Master.SetTextAttribute("coupe", "DroiteLong");
                            }
                            if (text1 == "DroiteCourt")
                            {
                                body1.Master.Shape.OffsetFaces(closedFace1, (thickness2));
                                body2.Master.Shape.OffsetFaces(closedFace2, -(thickness2));
                                 edgeface11.Master.SetTextAttribute("coupe", "DroiteLong");
                                 edgeface22.Master.SetTextAttribute("coupe", "DroiteCourt");

                            }

                        }
                        
                        // add the attribute if it does not exist
                        if (!edgeface11.Master.TryGetTextAttribute("coupe", out text1))
                        {
                            edgeface11.Master.SetTextAttribute("coupe", "DroiteLong");
                            body1.Master.Shape.OffsetFaces(closedFace1, (thickness2));
                        }
                        if (!edgeface22.Master.TryGetTextAttribute("coupe", out text1))
                        {
                            edgeface22.Master.SetTextAttribute("coupe", "DroiteCourt");

                            body2.Master.Shape.OffsetFaces(closedFace2, -(thickness2));
                        }
                        

                    }
                }
                // Identical face origins lead to the no-junction path. Missing attributes, or
                // attributes holding the text "null", get default tags. The +thickness2 and
                // -thickness2 offsets then run whatever the tags were.
                if (point1closestface.Equals(point2closestface))
                {
                    if (!frame2.DirX.IsParallel(frame4.DirX))
                    {
                        string text1 = "No junction";
                        // check if an attribute with the given name exists
                        if (!edgeface11.Master.TryGetTextAttribute("coupe", out text1) || text1 == "null")
                        {
                            edgeface11.Master.SetTextAttribute("coupe", "DroiteLong");
                        }
                        if (!edgeface22.Master.TryGetTextAttribute("coupe", out text1) || text1 == "null")
                        {
                            edgeface22.Master.SetTextAttribute("coupe", "DroiteCourt");

                        }
                        body1.Master.Shape.OffsetFaces(closedFace1, (thickness2));
                        body2.Master.Shape.OffsetFaces(closedFace2, -(thickness2));
                    }
                }
                // The selection set earlier is cleared only at the end of this branch. The bevel
                // branch leaves the two faces selected.
                window.ActiveContext.Selection = null;

            }
        }



        /// <summary>
        /// Returns the design faces in the active window's selection, or an empty array when no
        /// window is open.
        /// </summary>
        static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                {
                    return window.ActiveContext.GetSelection<IDesignFace>();
                }
                return new IDesignFace[0];
            }
        }

    }
}
