/*
 * Two SpaceClaim commands each take two selected faces on two profile bodies. They taper each face
 * onto a reference plane taken from its own body, then pull the second body's face back by an
 * offset measured on the first body. OnUpdate enables a command only when LexActivator reports a
 * valid licence or trial and exactly two objects are selected, which is what lets OnExecute read
 * ids[0] and ids[1] directly. The U variant builds each reference plane from points on the body's
 * two longest edges. The T variant uses the smallest planar face touching each body's longest
 * edge. After the geometry changes, both tag the two faces with a "coupe" text attribute and clear
 * the selection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Color = System.Drawing.Color;

using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command that derives each body's reference plane from its longest edges, then tapers and
    /// offsets the two selected faces.
    /// </summary>
    class JunctionBiseauToDroitTaperFacesUCapsule : SpaceClaim.Api.V22.Extensibility.CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.JunctionBiseauToDroitTaperFacesU";
        /// <summary>
        /// Registers the command under the same identifier string held in CommandName, with the
        /// text, icon and hint passed to the base constructor.
        /// </summary>
        public JunctionBiseauToDroitTaperFacesUCapsule() : base("Weldments_v25r1.JunctionBiseauToDroitTaperFacesU", "JunctionBiseauToDroitTaperFacesU", Properties.Resources.ProfilConnectBiseau, Properties.Resources.ProfilConnectBiseauHint)
        {

        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled, so the button stays off until OnUpdate has checked the licence and
            // the selection.
            command.IsEnabled = false; 
        }

        /// <summary>
        /// Sets IsEnabled to false before anything else, so any path that does not enable it again,
        /// including a LexActivatorException, leaves the command disabled.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            // Do your command update logic

            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                // LexActivator returns 0 on success, so the test below enables the command when
                // either the full licence or the trial checks out.
                int isGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                if (isGenuine == 0 || isTrialGenuine == 0)
                {
                    string message = "License is activated: " + isGenuine;

                 
                    // Requiring exactly two selected objects guarantees two entries for OnExecute
                    // to index; their types are checked only there.
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2; 
                }
                else
                {
                    string message = "License is not activated: " + isGenuine;

                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException e)
            {
                string message = "Error code: " + e.Code + " Error message: " + e.Message;
                // The exception is only reported; the command keeps the disabled state set at the
                // top of the method.
                MessageBox.Show(message);
            }
        }
        /// <summary>
        /// Faces selected in the active window, or an empty array when no window is open.
        /// </summary>
        static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                var window = Window.ActiveWindow;
                return window == null ? new IDesignFace[0] : window.ActiveContext.GetSelection<IDesignFace>();
            }
        }

        /// <summary>
        /// Works entirely on the current selection and returns early, with no model change, if the
        /// faces, their bodies or the reference planes cannot be found.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            var window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            Debug.Assert(part != null, "part != null");
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            List<IDocObject> ids = new List<IDocObject>();
            foreach (IDocObject obj in selection)
            {
                ids.Add(obj);
            }
            // Get the design elements from the IDocObjects
            IDesignFace deFace0 = ids[0] as IDesignFace;
            IDesignFace deFace1 = ids[1] as IDesignFace;
            // Either selected object that is not a design face ends the command before any
            // geometry is read.
            if (deFace0 == null || deFace1 == null)
                return;

            // Get the design bodies containing the other profile elements
            IDesignBody deBody0 = deFace0.Parent as IDesignBody;
            IDesignBody deBody1 = deFace1.Parent as IDesignBody;

            // Get the components containing profile elements. In this case it is the same 
            // component but they both need to be transformed into the same space 
            IComponent component0 = deBody0.GetAncestor<IComponent>();
            IComponent component1 = deBody1.GetAncestor<IComponent>();

            // Get the components' placements in master coordinates
            Matrix componentPlacement0 = component0 != null ? component0.Master.Placement : Matrix.Identity;
            Matrix componentPlacement1 = component1 != null ? component1.Master.Placement : Matrix.Identity;

            // Get the bodies' transform to master coordinates
            Matrix bodyTransformToMaster0 = deBody0.TransformToMaster;
            Matrix bodyTransformToMaster1 = deBody1.TransformToMaster;
            ICollection<IDesignEdge> proSidePeg = deBody0.Edges;
            // Edges of both bodies are collected so that each body's reference plane can be built
            // from its own longest edges.
            ICollection<IDesignEdge> proSidebGedge = deBody1.Edges;

            // First we need to find the lonngest edge on the ProSide beg
            double LongestEdgeLength = 0;
            IDesignEdge LongestEdge = null;

            
            // dictionaries to sort edges
            IDictionary<IDesignEdge, double> proSidePegEdgeLengths = new Dictionary<IDesignEdge, double>();
            IDictionary<IDesignEdge, double> proSidebGedgeEdgeLengths = new Dictionary<IDesignEdge, double>();
            List<double> edgeLengths = new List<double>();
            List<double> edgeLengths1 = new List<double>();

            // Each edge is keyed to its length; the dictionaries are then sorted to rank the
            // edges.
            foreach (IDesignEdge edg in proSidePeg)
            {
                proSidePegEdgeLengths.Add(edg, edg.Shape.Length);
            }

            foreach (IDesignEdge edg in proSidebGedge)
            {
                proSidebGedgeEdgeLengths.Add(edg, edg.Shape.Length);
            }


            // Sorts by descending length; for edges of 120, 40 and 15 the order becomes 120, 40,
            // 15.
            Dictionary<IDesignEdge, double> sortedDict1 = proSidePegEdgeLengths.OrderByDescending(x => x.Value).ToDictionary(x => x.Key, x => x.Value);
            Dictionary<IDesignEdge, double> sortedDict2 = proSidebGedgeEdgeLengths.OrderByDescending(x => x.Value).ToDictionary(x => x.Key, x => x.Value);

            // Creazione delle ICollection a partire dai dizionari ordinati
            List<IDesignEdge> proSidePeg2 = new List<IDesignEdge>();
            List<IDesignEdge> proSidebGedge2 = new List<IDesignEdge>();

            // Copies the keys in the order the sorted dictionaries enumerate them, so index 0 is
            // treated as the longest edge and index 1 as the next.
            foreach (var pair in sortedDict1)
            {
                proSidePeg2.Add(pair.Key);
            }

            foreach (var pair in sortedDict2)
            {
                proSidebGedge2.Add(pair.Key);
            }
            LongestEdgeLength = 0;
            IDesignEdge LongestEdge2 = null;
            foreach (IDesignEdge edg in proSidebGedge)
            {
                edgeLengths1.Add(edg.Shape.Length);
                if (edg.Shape.Length > LongestEdgeLength)
                {
                    LongestEdgeLength = edg.Shape.Length;
                    LongestEdge2 = edg;
                }

            }

            // Get the longest edge geometry
            Point pptProSidePeg = (proSidePeg2[0].Shape as ITrimmedCurve).StartPoint;
            Point ppbProSidePeg = (proSidePeg2[0].Shape as ITrimmedCurve).EndPoint;
            Point ppeProSidePeg = (proSidePeg2[1].Shape as ITrimmedCurve).StartPoint;
            Point ppbProSidebG = (proSidebGedge2[0].Shape as ITrimmedCurve).StartPoint;
            Point pndProSidebG = (proSidebGedge2[0].Shape as ITrimmedCurve).EndPoint;
            Point pnfProSidebG = (proSidebGedge2[1].Shape as ITrimmedCurve).StartPoint;

            List<Point> triPprosildePeg = new List<Point>();
            List<Point> triPProSidebG = new List<Point>();

            triPprosildePeg.Add(pptProSidePeg);
            triPprosildePeg.Add(ppbProSidePeg);
            triPprosildePeg.Add(ppeProSidePeg);
           
            triPProSidebG.Add(ppbProSidebG);
            triPProSidebG.Add(pndProSidebG);
            triPProSidebG.Add(pnfProSidebG);


            Plane plProSidePegGlamourFaceSurface = null;
            Plane plProSidebGGlamourFaceSurface = null;

            // The planes are null-checked right after, so failing to build either plane stops the
            // command before anything is modified.
            AddInHelper.TryCreatePlaneFromPoints(triPprosildePeg, out plProSidePegGlamourFaceSurface);

            AddInHelper.TryCreatePlaneFromPoints(triPProSidebG, out plProSidebGGlamourFaceSurface);
            if (plProSidePegGlamourFaceSurface == null || plProSidebGGlamourFaceSurface == null)
                return;

            IDesignFace longestFacePeg = null;
            IDesignFace longestFacebG = null;

            ICollection<IDesignFace> proSidePegFaces = deBody0.Faces;
            // Looks for a planar face of the first body lying on its reference plane; if several
            // match, the last one enumerated is kept.
            foreach (IDesignFace face in proSidePegFaces)
            {
                if (face.Shape.Geometry is Plane)
                {
                    if (AddInHelper.isCooincident(face.Shape.GetGeometry<Plane>(), plProSidePegGlamourFaceSurface).Equals(true))
                    {
                        
                        longestFacePeg = face;
                        
                    }

                }
            }
            // trouver la normal de la face

            if (longestFacePeg == null)
                return;
            // A plane's normal is the same at every parameter, so evaluating at UV (0,0) is enough
            // to get the face direction used in the parallel test.
            SurfaceEvaluation	 faceSurfaceeEvalPegSideFalm = ((ISurfaceShape)((IHasTrimmedSurface)longestFacePeg).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
            Direction directionPegSideDesiredNormal = faceSurfaceeEvalPegSideFalm.Normal.UnitVector.Direction;


            // Calculate the minimum plane required to offset the desired faces for each selected body


            double offsetPlaneToMax = 0;

            // Collects the gaps between the reference face and every other planar face of the
            // first body whose normal is parallel to it.
            foreach (IDesignFace face in proSidePegFaces)
            {
                // Non-planar faces are skipped by their geometry type name; GetGeometry<Plane>
                // below relies on this filter.
                if ((face.Shape.Geometry as Surface).GetType().Name != "Plane")
                {
                    continue;
                }

                // Faces coincident with the reference face would only add a zero gap, so they are
                // skipped.
                if (AddInHelper.isCooincident(face.Shape.GetGeometry<Plane>(), longestFacePeg.Shape.GetGeometry<Plane>()).Equals(true))
                {
                    continue;
                }

                SurfaceEvaluation faceSurfaceeEvalbGSide = ((ISurfaceShape)((IHasTrimmedSurface)face).Shape).Geometry.Evaluate(PointUV.Create(0, 0));

                if (faceSurfaceeEvalbGSide.Normal.UnitVector.Direction.IsParallel(directionPegSideDesiredNormal))
                {
                    // Projects the reference plane's origin onto the candidate plane and measures
                    // the move; for parallel planes 8 mm and 30 mm away this gives 8 and 30.
                    double distance1 = (face.Shape.GetGeometry<Plane>().ProjectPoint(longestFacePeg.Shape.GetGeometry<Plane>().Frame.Origin).Point.Vector - longestFacePeg.Shape.GetGeometry<Plane>().Frame.Origin.Vector).Magnitude;

                    if (distance1 > 0)
                    {
                        edgeLengths.Add(distance1);
                    }
                }

            }

            // Sorting ascending then reversing leaves the largest gap first: [8, 30] becomes [30,
            // 8]. If no parallel face qualified, the list is empty and reading index 0 throws
            // ArgumentOutOfRangeException.
            edgeLengths.Sort();
            edgeLengths.Reverse();

            offsetPlaneToMax = edgeLengths[0];

            List<Face> selPegSideDesignFaces = new List<Face>();
            List<Face> selbGSideDesignFaces = new List<Face>();

            // Apply the changes to the bodies
            selPegSideDesignFaces.Add(deFace0.Master.Shape);
            selbGSideDesignFaces.Add(deFace1.Master.Shape);

            // Taper the faces of deFace0 to the plane of its own profile
            deBody0.Original.Master.Shape.TaperFaces(selPegSideDesignFaces, plProSidePegGlamourFaceSurface, 0);

            // Taper the faces of deFace1 to the plane of its own profile
            deBody1.Original.Master.Shape.TaperFaces(selbGSideDesignFaces, plProSidebGGlamourFaceSurface, 0);



            // Pulls the second body's selected face back by the largest gap measured on the first
            // body, for example -30 with the gaps above.
            deBody1.Master.Shape.OffsetFaces(selbGSideDesignFaces, -offsetPlaneToMax);

            // Set the cut type attribute of the faces

            ((DocObject)deFace0.Master).SetTextAttribute("coupe", "DroiteLong");
            ((DocObject)deFace1.Master).SetTextAttribute("coupe", "DroiteCourt"); 

            // Clearing the selection makes the two-object check in OnUpdate fail, so the command
            // is disabled until two objects are selected again.
            Window.ActiveWindow.ActiveContext.Selection = null;
        }
    }


    /// <summary>
    /// Command that takes each body's reference plane from the smallest planar face touching its
    /// longest edge, then tapers and offsets as the U command does.
    /// </summary>
    class JunctionBiseauToDroitTaperFacesTCapsule : SpaceClaim.Api.V22.Extensibility.CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.JunctionBiseauToDroitTaperFacesT";
        /// <summary>
        /// Registers its own identifier, held in CommandName, and shares the icon and hint
        /// resources with the U command.
        /// </summary>
        public JunctionBiseauToDroitTaperFacesTCapsule() : base("Weldments_v25r1.JunctionBiseauToDroitTaperFacesT", "JunctionBiseauToDroitTaperFacesH", Properties.Resources.ProfilConnectBiseau, Properties.Resources.ProfilConnectBiseauHint)
        {

        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false; 
        }

        /// <summary>
        /// Same gating as the U command: disabled by default, enabled only for a valid licence or
        /// trial and exactly two selected objects.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            // Do your command update logic

            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                int isGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                if (isGenuine == 0 || isTrialGenuine == 0)
                {
                    string message = "License is activated: " + isGenuine;

                 
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2; 
                }
                else
                {
                    string message = "License is not activated: " + isGenuine;

                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException e)
            {
                string message = "Error code: " + e.Code + " Error message: " + e.Message;
                MessageBox.Show(message);
            }
        }
        static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                var window = Window.ActiveWindow;
                return window == null ? new IDesignFace[0] : window.ActiveContext.GetSelection<IDesignFace>();
            }
        }

        /// <summary>
        /// Reads the same two-face selection as the U command; the difference is how each body's
        /// reference plane is chosen.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            var window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            Debug.Assert(part != null, "part != null");
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            List<IDocObject> ids = new List<IDocObject>();
            List<IDocObject> selsRealIDS = new List<IDocObject>();
            foreach (IDocObject obj in selection)
            {
                ids.Add(obj);
            }    // Get the design elements from the IDocObjects
            IDesignFace deFace0 = ids[0] as IDesignFace;
            IDesignFace deFace1 = ids[1] as IDesignFace;
            // A selection that is not two design faces ends the command without changes.
            if (deFace0 == null || deFace1 == null)
                return;

            // Get the design bodies containing the other profile elements
            IDesignBody deBody0 = deFace0.Parent as IDesignBody;
            IDesignBody deBody1 = deFace1.Parent as IDesignBody;

            // Get the components containing profile elements. In this case it is the same 
            // component but they both need to be transformed into the same space 
            IComponent component0 = ids[0].GetAncestor<IComponent>();
            IComponent component1 = ids[1].GetAncestor<IComponent>();

            // Get the components' placements in master coordinates
            Matrix componentPlacement0 = component0 != null ? component0.Master.Placement : Matrix.Identity;
            Matrix componentPlacement1 = component1 != null ? component1.Master.Placement : Matrix.Identity;

            ICollection<IDesignEdge> proSidePeg = deBody0.Edges;

            // First we need to find the lonngest edge on the ProSide peg
            double LongestEdgeLength = 0;
            IDesignEdge LongestEdge = null;

            // The strict comparison keeps the first edge found among equally long ones; a body
            // without edges leaves LongestEdge null.
            foreach (IDesignEdge edg in proSidePeg)
            {
                if (edg.Shape.Length > LongestEdgeLength)
                {
                    LongestEdgeLength = edg.Shape.Length;
                    LongestEdge = edg;
                }
            }

            ICollection<IDesignEdge> proSidebGedge = deBody1.Edges;

            // First we need to find the lonngest edge on the ProSide fnm
            LongestEdgeLength = 0;
            IDesignEdge LongestEdge2 = null;

            foreach (IDesignEdge edg in proSidebGedge)
            {
                if (edg.Shape.Length > LongestEdgeLength)
                {
                    LongestEdgeLength = edg.Shape.Length;
                    LongestEdge2 = edg;
                }
            }


          
            // Only the faces adjacent to each longest edge are candidates for the reference face.
            ICollection<IDesignFace> proSidePegFaces = LongestEdge.Faces;
            ICollection<IDesignFace> proSidebGFaces = LongestEdge2.Faces;



            double smallestFaceAreaPeg = double.PositiveInfinity;
            double smallestFaceAreabG = double.PositiveInfinity;

            IDesignFace smallestFacePeg = (IDesignFace)null;
            IDesignFace smallestFacebG = (IDesignFace)null;

            foreach (IDesignFace face in proSidePegFaces)
            {
                // Non-planar faces are skipped by comparing the geometry's full type name.
                if (face.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                    continue;

                double faceArea = face.Shape.Area;

                
                // Keeps the planar neighbour with the least area; for a 10 x 200 face next to a 50
                // x 200 face, the 2000 mm² face is chosen.
                if (faceArea < smallestFaceAreaPeg)
                {

                    smallestFaceAreaPeg = faceArea;
                    smallestFacePeg = face;
                  
                }
            }




            // trouver la normal de la face

            if (smallestFacePeg == null)
                return;
            // Any parameter gives the plane's single normal, which becomes the direction the first
            // body's faces are compared against.
            SurfaceEvaluation faceSurfaceeEvalPegSide = ((ISurfaceShape)((IHasTrimmedSurface)smallestFacePeg).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
            Direction directionPegSideDesiredNormal = faceSurfaceeEvalPegSide.Normal.UnitVector.Direction;


            // Find the smallestFace in the proSidebG faces 
            foreach (IDesignFace face in proSidebGFaces)
            {
                if (face.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                    continue;

                double faceArea = face.Shape.Area;

                if (faceArea < smallestFaceAreabG)
                {
                    smallestFaceAreabG = faceArea;
                    smallestFacebG = face;

                }
            }
            if (smallestFacebG == null)
                return;



            // Calculate the minimum plane required to offset the desired faces for each selected body


            double offsetPlaneTo = 0;
            double offsetPlaneTo1 = 0;

            ICollection<IDesignFace> proSidebGBodyBFaces = deBody0.Faces;



            List<double> edgeLengths = new List<double>();

            // Scans every planar face of the first body for faces parallel to its reference face,
            // to find how far the offset must go.
            foreach (IDesignFace face in proSidebGBodyBFaces)
            {
                if (face.Shape.Geometry.GetType().Name != "Plane")
                {
                    continue;
                }

                SurfaceEvaluation faceSurfaceeEvalbGSide = ((ISurfaceShape)((IHasTrimmedSurface)face).Shape).Geometry.Evaluate(PointUV.Create(0, 0));



                if (faceSurfaceeEvalbGSide.Normal.UnitVector.Direction.IsParallel(directionPegSideDesiredNormal))
                {
                    // Measures the closest separation between the trimmed faces, not between
                    // infinite planes. The reference face itself gives 0 and is dropped by the
                    // positive check.
                    double distance1 = ((ITrimmedGeometry)face.Shape).GetClosestSeparation((ITrimmedGeometry)smallestFacePeg.Shape).Distance;



                    if (distance1 > 0)
                    {
                        edgeLengths.Add(distance1);
                    }
                }

            }
           

            // Get the distance offset

            edgeLengths.Sort();
            edgeLengths.Reverse();

            offsetPlaneTo = edgeLengths[0];

            List<Face> selPegSideDesignFaces = new List<Face>();
            List<Face> selbGSideDesignFaces = new List<Face>();

            // Apply the changes to the bodies
            selPegSideDesignFaces.Add(deFace0.Master.Shape);
            selbGSideDesignFaces.Add(deFace1.Master.Shape);

            // Taper the faces of deFace0 to the plane of the smallest face of its own profile
            deBody0.Original.Master.Shape.TaperFaces(selPegSideDesignFaces, smallestFacePeg.Master.Shape.GetGeometry<Plane>(), 0);

            // Taper the faces of deFace1 to the plane of the smallest face of its own profile
            deBody1.Original.Master.Shape.TaperFaces(selbGSideDesignFaces, smallestFacebG.Master.Shape.GetGeometry<Plane>(), 0);



            // Offsets by the same largest gap stored in offsetPlaneTo, negated, so the second
            // body's face is pulled back by that distance after its taper.
            deBody1.Master.Shape.OffsetFaces(selbGSideDesignFaces, -edgeLengths[0]);

            // Set the cut type attribute of the faces

            ((DocObject)deFace0.Master).SetTextAttribute("coupe", "DroiteLong");
            ((DocObject)deFace1.Master).SetTextAttribute("coupe", "DroiteCourt"); 

            // Clearing the selection disables the command through OnUpdate until two objects are
            // selected again.
            Window.ActiveWindow.ActiveContext.Selection = null;
        }
    }
}
