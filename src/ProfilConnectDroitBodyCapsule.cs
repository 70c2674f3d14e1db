/*
 * Adds a command that offsets the matched end faces of two selected profile bodies in opposite
 * senses by the same distance. OnUpdate enables it only when the Cryptlex license or trial check
 * returns zero and exactly two objects are selected. OnExecute requires both selections to be
 * bodies and, for each, looks for an adjacent planar face of its largest face whose extents equal
 * the body's cross-section, keeping the one nearest the point picked on the first body. The
 * largest nonzero distance from the first end face to the parallel planar faces around the second
 * end face gives la. The first end face is then offset by la and the second by minus la.
 */
using System;
using System.Collections.Generic;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System.Diagnostics;
using SpaceClaim.Api.V22;
using System.Windows.Forms;
using System.Drawing;
using Point = SpaceClaim.Api.V22.Geometry.Point;



namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// SpaceClaim calls OnInitialize once, OnUpdate to refresh the enabled state, and OnExecute to
    /// run the command.
    /// </summary>
    class ProfilConnectDroitBodyCapsule : CommandCapsule
    {
        /// <summary>
        /// Selected faces of the active window, or an empty array when no window exists.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                {
                    return window.ActiveContext.GetSelection<IDesignFace>();
                }
                return new IDesignFace[] { };
            }
        }

        /// <summary>
        /// Identifier handed to the base constructor with the text, image and hint resources.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilConnectDroitBody";
        public ProfilConnectDroitBodyCapsule() :
         base(CommandName, Properties.Resources.ProfilConnectDroitBodyText, Properties.Resources.ProfilConnectDroitBody, Properties.Resources.ProfilConnectDroitBodyHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Disabled until OnUpdate has checked the license and the selection.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Set off before the license calls so that an exception leaves it disabled.
            command.IsEnabled = false;
            try
            {
                // Product data and id are set before the genuineness queries.
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int license_genuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int trial_genuine = Cryptlex.LexActivator.IsTrialGenuine();

                // A zero return from either the license or the trial query counts as genuine.
                if (license_genuine == 0 || trial_genuine == 0)
                {
                    String licenseMessage = "License is activated: " + license_genuine;
                    // Exactly two selected objects are required, matching the two index reads in
                    // OnExecute.
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;
                }
                else
                {
                    String licenseMessage = "License is not activated: " + license_genuine;
                    command.IsEnabled = false;
                }
            }
            catch (Cryptlex.LexActivatorException exception)
            {
                string errorMessage = "Error code: " + exception.Code + " Error message: " + exception.Message;
                // Licensing errors are only reported; the command stays disabled.
                MessageBox.Show(errorMessage);
            }
        }


        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
   
           
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;

            Debug.Assert(part != null, "part != null");
            // Get the current selection
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            List<IDocObject> deletedObjects = new List<IDocObject>();
            List<IDocObject> listObjData = new List<IDocObject>();

            // Copies the selection so that its entries can be read by index.
            foreach (IDocObject o in selection)
            {
                deletedObjects.Add(o);
            }
            var a = deletedObjects[0].GetAncestor<IComponent>();
            var b = deletedObjects[1].GetAncestor<IComponent>();
            var aa = deletedObjects[0] as IDesignBody;
            var bb = deletedObjects[1] as IDesignBody;
            // Stops unless both of the first two selected objects are bodies.
            if (aa == null || bb == null)
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }


            // The pick point on the first body steers the end-face choice for both bodies.
            var aptSel = Window.ActiveWindow.ActiveContext.GetSelectionPoint(aa);
            // Unlike the other checks, a missing pick point returns without a message.
            if (!aptSel.HasValue) return;
            var apt = aptSel.Value;
            var am = aa.Master.Shape;

            IDesignFace face = null;
            List<IDesignFace> SelectedFacesBody = new List<IDesignFace>();
          


            ICollection<IDesignFace> SelectedFaces1 = new List<IDesignFace>();
            // One pass per selected object, each adding one end face, so SelectedFacesBody ends
            // with the first body's face at index 0 and the second body's at index 1.
            foreach (IDocObject obj in selection)
            {
                var faceentree = obj as IDesignFace;
                var aaaa = obj as IDesignBody;
                var faces = aaaa.Faces;
                double maxArea = 0;
                IDesignFace largestArea = null;
                // Keeps the face with the greatest area, taken as a long side of the profile.
                foreach (IDesignFace f in faces)
                {
                    double a6 = ((IHasArea)f.Shape).Area;

                    if (a6 > maxArea)
                    {
                        maxArea = a6;
                        largestArea = f;
                    }
                }

                ICollection<IDesignFace> adjfaces = largestArea.AdjacentFaces;


      
                // Fallback axes used when the largest face is not planar.
                Direction upVec = Direction.DirX;
                Direction partVec = Direction.DirY;
                ICollection<IDesignEdge> edges = largestArea.Edges;
                List<IDocObject> allEdges = new List<IDocObject>();

                // The current longest edge
                double maxLength = 0;
                IDesignEdge maxEdge = null;
                // Finds the longest edge of that face; a straight one gives the frame's second
                // axis.
                foreach (IDesignEdge edge in edges)
                {
                    double length = edge.Shape.Length;
                    if (length > maxLength)
                    {
                        maxLength = length;
                        maxEdge = edge;
                    }
                }
                // Detects a plane by comparing the geometry's string form with the Plane type
                // name.
                if (((IHasTrimmedSurface)largestArea).Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    var eva = ((IHasTrimmedSurface)largestArea).Shape.Geometry.Evaluate(SpaceClaim.Api.V22.Geometry.PointUV.Create(0, 0));
                    Point facepoint = eva.Point;
                    // The normal at parameter (0,0) becomes the X axis; the longest edge gives the
                    // Y axis when it is a line, otherwise an arbitrary perpendicular is used.
                    upVec = eva.Normal.UnitVector.Direction;
                    if (((ICurveShape)maxEdge.Shape).Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        Line line = ((IShape)maxEdge.Shape).GetGeometry<Line>();
                        partVec = line.Direction;
                    }
                    if (((ICurveShape)maxEdge.Shape).Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        partVec = upVec.ArbitraryPerpendicular;
                    }

                }
                // Non-perpendicular axes cannot form the frame, so the command stops.
                if (partVec.IsPerpendicular(upVec) != true)
                {
                    MessageBox.Show("Vérifier la séléction");
                        return;
                }

                Frame frame = new Frame();
                frame = Frame.Create(Point.Origin, upVec, partVec);
                Matrix group = Matrix.CreateMapping(frame);
                // Measures the body in the frame's coordinates; each size is scaled by 1000, from
                // metres to millimetres, rounded to two decimals and sorted so that the smallest
                // two describe the cross-section.
                Box box = ((IHasTrimmedSpace)aaaa).Shape.GetBoundingBox(group.Inverse, true);

                List<double> listBint = new List<double>();
                listBint.Add(Math.Round(box.Size.X * 1000, 2));
                listBint.Add(Math.Round(box.Size.Y * 1000, 2));
                listBint.Add(Math.Round(box.Size.Z * 1000, 2));
                listBint.Sort();
              
                IDesignFace ooo = null;
                int numconds = 0;

                ICollection<IDocObject> geo = new List<IDocObject>();
                foreach (IDesignFace i in adjfaces)
                {
                    if (((ISurfaceShape)((IHasTrimmedSurface)i).Shape).Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane") continue;
                    Box box1 = ((IHasTrimmedSurface)i).Shape.GetBoundingBox(group.Inverse, true);
                    List<double> listBext = new List<double>();
                    listBext.Add(Math.Round(box1.Size.X * 1000, 2));
                    listBext.Add(Math.Round(box1.Size.Y * 1000, 2));
                    listBext.Add(Math.Round(box1.Size.Z * 1000, 2));
                    listBext.Sort();
                    // An adjacent planar face whose two largest extents equal the body's two
                    // smallest is an end cap. Example: for a 50 x 30 x 800 body, listBint is [30,
                    // 50, 800]; the end face gives [0, 30, 50] and is kept, while a side gives [0,
                    // 50, 800] and is rejected.
                    if (listBint[0] == listBext[1] & listBint[1] == listBext[2])
                    {
                        geo.Add(i);
                    }
                }

                double distancepetite = (double)float.PositiveInfinity;
                ICollection < IDesignEdge > edges1 = largestArea.Edges;
                //il vaut mieux sélectionner la + grand face et en partant d'un point situé dessus
                double distancepetite2 = (double)float.PositiveInfinity;
                SurfaceEvaluation eva2;
                double distance;
                double maxLss = 0;
                face = null;
                foreach (IDesignFace i in geo)
                {
                    // Keeps the end face whose projection of apt is closest to apt.
                    eva2 = ((IHasTrimmedSurface)i).Shape.ProjectPoint(apt);
                    distance = (eva2.Point.Vector - apt.Vector).Magnitude;
                    if (distance < distancepetite2)
                    {
                        distancepetite2 = distance;
                        face = i;

                    }
                   
                }

                // Stops when no adjacent planar face has the body's cross-section sizes.
                if (face == null)
                {
                    MessageBox.Show("Vérifier la séléction");
                    return;
                }
                listObjData.Add(face);
                SelectedFaces1.Add(face);
                SelectedFacesBody.Add(face);


            }
            // The first end face's normal at (0,0) is the direction the second body's faces must
            // be parallel to.
            var evaCoin = SelectedFacesBody[0].Shape.Geometry.Evaluate(PointUV.Create(0,0));
            Direction facenor = evaCoin.Normal.UnitVector.Direction;
            var facesadj = SelectedFacesBody[1].AdjacentFaces;
            List<double> dist = new List<double>();
            // Collects the nonzero closest separations between the first end face and the planar
            // faces around the second end face that are parallel to it.
            foreach (var i in facesadj) {
                if (((IHasTrimmedSurface)i).Shape.Geometry.GetType().Name != "Plane") continue;
                var evaCoin2 = i.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                Direction facenor2 = evaCoin2.Normal.UnitVector.Direction;
                if (facenor2.IsParallel(facenor))
                {
                    double mins = ((i.Shape).GetClosestSeparation(SelectedFacesBody[0].Shape).Distance);
                    if (mins > 0)
                    {
                        dist.Add(mins);
                    }
                }
            }
            // Descending order makes dist[0] the largest separation.
            dist.Sort();
            dist.Reverse();
            // No parallel face at a nonzero separation leaves nothing to offset by.
            if (dist.Count == 0)
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }
            double la = dist[0];

            // The first end face's master face is offset by la.
            var ap = SelectedFacesBody[0].Master.Shape;
            var bobst = new List<Face>();
            bobst.Add(ap);
            var adobase = ap.Body;
            adobase.OffsetFaces(bobst,la);

            // The second end face's master face is offset by minus la, the opposite sign to the
            // first.
            var bp = SelectedFacesBody[1].Master.Shape;
            var bobst2 = new List<Face>();
            bobst2.Add(bp);
            var adobase2 = bp.Body;
            adobase2.OffsetFaces(bobst2, -la);
            // The selection is cleared once both offsets are done.
            window.ActiveContext.Selection = null;
            return;

        }   

  

    }
}
