/*
 * Registers a command that joins two profile bodies: from two selected faces it pulls each face
 * back into its body, builds a datum plane from the two faces and extrudes the first face up to
 * that plane. OnUpdate enables the command only while LexActivator reports a genuine license or
 * trial. OnExecute works out a frame for each body from its face normal and longest edge, and
 * measures the body's bounding box in that frame. It then offsets the face inward by the middle
 * box dimension. The plane-building and extrusion steps run as script commands that read
 * ActiveContext.Selection by index, so the selection is rewritten before each call. Datum planes
 * that existed beforehand are recorded so that the new plane can be found by difference.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SpaceClaim.Api.V22; 
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Color = System.Drawing.Color;
using SpaceClaim.Api.V22.Extensibility.Filing;
using System.Threading;
using SpaceClaim.Api.V22.Selection;
using SpaceClaim.Api.V22.Proximity;
using SpaceClaim.Api.V22.Collaboration;
using Cryptlex;
using SpaceClaim.Api.V22.Unsupported;

namespace SpaceClaim.Api.V22.Examples
{
    class ProfilConnectUpToCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier passed to the base constructor; the command is registered under this name.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilConnectUpTo";
        public ProfilConnectUpToCapsule() :
            base(CommandName,
                 "upto",
                 Resources.ProfilConnectImage,
                 Resources.ProfilConnectHint)
        { }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled; OnUpdate decides enablement from the license state.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Disabled first so that a LexActivator exception, which skips both branches below,
            // leaves the command unusable.
            command.IsEnabled = false;

            try {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int license_activated = LexActivator.IsLicenseGenuine();
                int license_trial = LexActivator.IsTrialGenuine();
                // Either a genuine activated license or a genuine trial is enough to enable the
                // command.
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
                // On a licensing error the command stays disabled because of the reset at the top.
                MessageBox.Show(msg);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context,
            System.Drawing.Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;

            Part part = window.Document.MainPart;
            System.Diagnostics.Debug.Assert(part != null, "part != null");

            var selObj = window.ActiveContext.Selection;

            // Copies the selection into a list so that items can be read by position; entry 0 is
            // the face that gets extruded.
            var selObj1 = new List<IDocObject>();
            foreach(var so in selObj)
            {
                selObj1.Add(so);
            }

            // The first two selected items must both be design faces; items past the second are
            // ignored by the checks but stay in the selection.
            if (selObj1.Count < 2 || !(selObj1[0] is IDesignFace) || !(selObj1[1] is IDesignFace))
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }
            IDesignFace face0 = selObj1[0] as IDesignFace;
            IDesignFace face1 = selObj1[1] as IDesignFace;
            // Writes the list back so Selection[0] and Selection[1] in the script at the
            // datum-plane step are face0 and face1.
            Window.ActiveWindow.ActiveContext.Selection = selObj1;

            // Snapshot of the existing datum planes, compared after the script runs to find the
            // plane it created.
            List<DatumPlane> pl0 = new List<DatumPlane>(part.DatumPlanes);
            List<DatumPlane> pln = new List<DatumPlane>();

            ScriptEnvironment env = ScriptEnvironment.GetOrCreate();
            var com0 = selObj1[0].GetAncestor<IComponent>();
            var com1 = selObj1[1].GetAncestor<IComponent>();
            // Bodies that own the selected faces; their shapes are measured and offset below.
            var solid0 = selObj1[0].GetAncestor<IDesignBody>(); 
            var solid1 = selObj1[1].GetAncestor<IDesignBody>();

            
            // Get the length and orient matrix of solid0
            Direction xDir0 = Direction.DirX;
            Direction yDir0 = Direction.DirY;
            ICollection<IDesignEdge> edges = face0.Edges;
            ICollection<IDocObject> edgeA = new List<IDocObject>();
            ICollection<IDocObject> edgeB = new List<IDocObject>();
            ICollection<IDocObject> edgeC = new List<IDocObject>();
            // Picks face0's longest edge; because the comparison is strict, the first edge wins a
            // tie.
            double max = 0;
            IDesignEdge edgeSel = null;
            foreach (IDesignEdge edge in edges)
            {
                double length = edge.Shape.Length;
                if (length > max)
                { max = length; edgeSel = edge; }
            }
            string surfaceName = face0.Shape.Geometry.ToString();
            // The geometry type is matched by its full type name; only a planar face replaces the
            // default DirX/DirY frame.
            if (surfaceName == "SpaceClaim.Api.V22.Geometry.Plane")
            {
                SurfaceEvaluation eval = face0.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                Point point1 = eval.Point;
                // The frame's x axis is the face normal, which is the same at every point of a
                // plane, so evaluating at (0,0) is enough.
                xDir0 = eval.Normal.UnitVector.Direction;
                // A straight edge lying in the plane is perpendicular to the normal and gives the
                // frame's y axis; otherwise any perpendicular is taken.
                if (edgeSel.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                    yDir0 = edgeSel.Shape.GetGeometry<Line>().Direction;
                else
                    yDir0 = xDir0.ArbitraryPerpendicular;
            }
            // Frame.Create needs perpendicular axes; this rejects a frame that cannot be built.
            if (!yDir0.IsPerpendicular(xDir0))
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }
            Frame frame0 = Frame.Create(Point.Origin, xDir0, yDir0);
            Matrix planToWorld0 = Matrix.CreateMapping(frame0);
            // The inverse mapping expresses the body in the face-aligned frame, so the box sizes
            // follow the profile's own axes.
            Box box0 = solid0.Shape.GetBoundingBox(planToWorld0.Inverse, true);
            var tsize0 = new List<double>();
			// Sizes go from metres to millimetres, rounded to 2 decimals, then sorted ascending;
			// for a box of 0.05 x 2.0 x 0.1 m the list is [50, 100, 2000].
			tsize0.Add(Math.Round(box0.Size.X*1000, 2));
			tsize0.Add(Math.Round(box0.Size.Y*1000, 2));
			tsize0.Add(Math.Round(box0.Size.Z*1000, 2));
			tsize0.Sort();

            // Get the length and orient matrix of solid1
            Direction xDir1 = Direction.DirX;
            // Same frame and size computation for the second face and its body.
            Direction yDir1 = Direction.DirY;
            ICollection<IDesignEdge> edges1 = face1.Edges;
            double max1= 0;
            IDesignEdge edgeSel1 = null;
            foreach (IDesignEdge edge1 in edges1)
            {
                double length1 = edge1.Shape.Length;
                if (length1 > max1)
                { max1 = length1; edgeSel1 = edge1; }
            }
            string surfaceName1 = face1.Shape.Geometry.ToString();
            if (surfaceName1 == "SpaceClaim.Api.V22.Geometry.Plane")
            {
                SurfaceEvaluation eval1 = face1.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                xDir1 = eval1.Normal.UnitVector.Direction;
                yDir1 = edgeSel1.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line"
                    ? edgeSel1.Shape.GetGeometry<Line>().Direction
                    : xDir1.ArbitraryPerpendicular;
            }
            if (!yDir1.IsPerpendicular(xDir1))
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }
            Frame frame1 = Frame.Create(Point.Origin, xDir1, yDir1);
            Matrix planToWorld1 = Matrix.CreateMapping(frame1);
            Box box1 = solid1.Shape.GetBoundingBox(planToWorld1.Inverse, true);
            var tsize1 = new List<double>();
            tsize1.Add(Math.Round(box1.Size.X * 1000, 2));
            tsize1.Add(Math.Round(box1.Size.Y * 1000, 2));
            tsize1.Add(Math.Round(box1.Size.Z * 1000, 2));
            tsize1.Sort();
            
            List<Face> FacesAdj0 = new List<Face>();
            List<Face> FacesAdj1 = new List<Face>();
            // The offset acts on the master face and body geometry rather than on the occurrences.
            FacesAdj0.Add(face0.Master.Shape);
            FacesAdj1.Add(face1.Master.Shape);
            // The middle sorted size is converted back to metres and negated; with [50, 100, 2000]
            // the face moves 0.1 m into the body.
            solid0.Master.Shape.OffsetFaces(FacesAdj0, -tsize0[1]*0.001);
            solid1.Master.Shape.OffsetFaces(FacesAdj1, -tsize1[1]*0.001);
            
            // The script builds a datum plane from the two faces; its result is not read, because
            // the plane is found by comparing lists below.
            var icp0 = env.RunCommand("result = DatumPlaneCreator.Create(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]) + Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1]), True, None)");
            
            
            ICollection<DatumPlane> pl = part.DatumPlanes;
            foreach (DatumPlane pln1 in pl)
            {
                // Any plane absent from the earlier snapshot counts as new; only the first one
                // found is used.
                if (!pl0.Contains(pln1))
                    pln.Add(pln1);
            }
            // With no new plane there is nothing to extrude up to, so the command stops after the
            // message.
            if (pln.Count == 0)
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }

            // The selection is rebuilt as face0 then the new plane, so that the script's index 0
            // and index 1 refer to them.
            var selupto = new List<IDocObject>();
            selupto.Add(face0);
            selupto.Add(pln[0]);
            Window.ActiveWindow.ActiveContext.Selection = selupto;

            // Extrudes face0 along the Z direction of its plane frame up to the selected plane;
            // the point argument is a fixed position given in millimetres.
            var scupto0 = env.RunCommand("result = ExtrudeFaces.UpTo(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]), Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]).ConvertToFaces().Faces[0].Shape.GetGeometry[Plane]().Frame.DirZ,Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1]), Point.Create(MM(70.0461654991819), MM(18.9581668370457), MM(16.8697766173989)), ExtrudeFaceOptions())");
            return;
        }

        static IEnumerable<IDesignFace> SelectedFace
        {
            // Yields the selected design faces, or an empty array when no window is active.
            get
            {
                Window window = Window.ActiveWindow;
                return window != null
                    ? window.ActiveContext.GetSelection<IDesignFace>()
                    : new IDesignFace[0];
            }
        }
    }
}
