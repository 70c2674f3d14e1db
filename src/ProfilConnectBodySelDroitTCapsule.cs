/*
 * Takes two selected faces on profile bodies and offsets an end face of the first body by a
 * distance measured against the second. For each selected face it builds a frame from the face
 * normal and its longest edge, and measures the owning body in that frame. Among the adjacent
 * planar faces, it keeps those whose size matches the body's cross-section and picks the one
 * nearest the click point. The chosen end faces replace the selection. The largest gap between the
 * first end face and the parallel neighbors of the second end face then becomes the offset. Every
 * failed check shows the same message box and stops.
 */
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System;
using System.Collections.Generic;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Diagnostics;
using System.Threading;
using System.Linq;
using Cryptlex;
using System.Windows.Forms;

namespace SpaceClaim.Api.V22.Examples
{
    class ProfilConnectBodySelDroitTCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.ProfilConnectBodySelDroitT";
        public ProfilConnectBodySelDroitTCapsule()
            : base(CommandName, Properties.Resources.ProfilConnectBodySelDroitTText, Properties.Resources.ProfilConnectBodySelDroitT,
                Properties.Resources.ProfilConnectBodySelDroitTHint)
        {
        } //fin de constructeur

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
           // Off by default, so a failed check or an exception keeps the command disabled.
           command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData(@"PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId(@"00000000-0000-0000-0000-000000000000", LexActivator.PermissionFlags.LA_USER);
                Int32 isLicenseGenuine = LexActivator.IsLicenseGenuine();//identité de la licence
                Int32 isTrialGenuine = LexActivator.IsTrialGenuine();//identité de la licence d'essaie
                // Enabled when either check returns 0. No window test is made, so OnExecute
                // assumes an active window and selection exist.
                if (isLicenseGenuine == 0 || isTrialGenuine == 0)
                {
                    String msg = @"License is activated: " + isLicenseGenuine;
                    command.IsEnabled = true; //bouton activé à l'entrée dans SpaceClaim
                }
                else
                {
                    String msg = @"License is not activated: " + isLicenseGenuine;
                    command.IsEnabled = false; //commande désactivée jusqu'à activation du plugins
                }
            }
            catch (LexActivatorException ex)
            {
                String msg = @"Error code: " + ex.Code + " Error message: " + ex.Message;
                // Shows the exception's code and message in a message box each time an update hits
                // it.
                System.Windows.Forms.MessageBox.Show(msg);
            }
        }//fin de OnUpdate

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            Window wnd = Window.ActiveWindow;
            Part part = wnd.Document.MainPart;
            Debug.Assert(part != null, "part != null");
            ICollection<IDocObject> selection = wnd.ActiveContext.Selection;

            List<IDocObject> sourceObjectList = new List<IDocObject>();
            List<IDocObject> targetObjectList = new List<IDocObject>();

            foreach (IDocObject ob in selection)
            {
                sourceObjectList.Add(ob);
            }

            // At least two objects are required, because foundFaces[0] and foundFaces[1] are
            // indexed after the loop. Extra selected objects are still processed, but only the
            // first two results are used.
            if (sourceObjectList.Count < 2)
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                return;
            }

            IDesignFace aFace = (sourceObjectList[0] as IDesignFace);
            IDesignFace bFace = (sourceObjectList[1] as IDesignFace);

            IComponent aInstance = sourceObjectList[0].GetAncestor<IComponent>();
            IComponent bInstance = sourceObjectList[1].GetAncestor<IComponent>();

            //Get Dims of current selection
            IDesignBody sourceBd = sourceObjectList[0].GetAncestor<IDesignBody>();
            SpaceClaim.Api.V22.Modeler.Body sourceBody = sourceBd.Master.Shape;
            IDesignBody targetBd = sourceObjectList[1].GetAncestor<IDesignBody>();
            IDesignFace searchFace = null;
            ICollection<IDesignFace> foundDesignFaces = new List<IDesignFace>();
            List<IDesignFace> foundFaces = new List<IDesignFace>();
            /////////////////////////////
            /// affine la recherche
            /////////////////////////////
           
            foreach (IDocObject obj in selection)
            {
                IDesignFace face = obj as IDesignFace;
                // Every selected object must be a design face. A single non-face stops the command
                // before anything changes.
                if (face == null)
                {
                    System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                    return;
                }
                ICollection<IDesignFace> faces = face.AdjacentFaces;
                SpaceClaim.Api.V22.Geometry.Direction bandDirection = SpaceClaim.Api.V22.Geometry.Direction.DirX;
                SpaceClaim.Api.V22.Geometry.Direction longDirection = SpaceClaim.Api.V22.Geometry.Direction.DirY;
                ICollection<IDesignEdge> edges = face.Edges;
                ICollection<IDocObject> planarFaces = new List<IDocObject>();

                //
                //Find longest edge
                //
                double maxLen = 0.0;
                IDesignEdge longEdge = null;
                // Keeps the first edge with the greatest length, so ties go to the earlier edge.
                foreach (IDesignEdge edge in edges)
                {
                    ITrimmedCurve line = edge.Shape;
                    double len = line.Length;
                    if (len > maxLen)
                    {
                        maxLen = len;
                        longEdge = edge;
                    }
                }

                //
                //Get face direction
                //
                if (face.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    SurfaceEvaluation planeEval = face.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Point pt = planeEval.Point;
                    bandDirection = planeEval.Normal.UnitVector.Direction;
                    if (longEdge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        longDirection = longEdge.Shape.GetGeometry<Line>().Direction;
                    }
                    if (longEdge.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        // A curved longest edge gives no profile direction, so any direction
                        // perpendicular to the normal is used.
                        longDirection = bandDirection.ArbitraryPerpendicular;
                    }
                }
                if (!longDirection.IsPerpendicular(bandDirection))
                {
                    System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                    return;
                }
                //
                //Compute transformation matrix
                //
                Frame frame = Frame.Create(Point.Origin, bandDirection, longDirection);
                Matrix mat = Matrix.CreateMapping(frame);

                //
                //Transform body to align to band & get size
                Box test = face.GetAncestor<IDesignBody>().Shape.GetBoundingBox(mat.Inverse, true);
                List<double> sortFace = new List<double>();
                // Scaling by 1000 turns the API's meters into millimeters. Rounding to 2 decimals
                // lets the later equality tests ignore tiny numeric noise. After sorting,
                // sortFace[0] and sortFace[1] are the body's two smallest sizes, which is its
                // cross-section.
                sortFace.Add(Math.Round(test.Size.X * 1000, 2));
                sortFace.Add(Math.Round(test.Size.Y * 1000, 2));
                sortFace.Add(Math.Round(test.Size.Z * 1000, 2));
                sortFace.Sort();


                IDesignFace nextface = null;
                int nb = 0;
                ICollection<IDocObject> nextfaces = new List<IDocObject>();

                foreach (IDesignFace objface in faces)
                {
                    if (objface.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                        continue;
                    Box boxFace = objface.Shape.GetBoundingBox(mat.Inverse, true);
                    List<double> sortFace2 = new List<double>();
                    sortFace2.Add(Math.Round(boxFace.Size.X * 1000, 2));
                    sortFace2.Add(Math.Round(boxFace.Size.Y * 1000, 2));
                    sortFace2.Add(Math.Round(boxFace.Size.Z * 1000, 2));
                    sortFace2.Sort();

                    // A candidate matches when its two largest sizes equal the body's two
                    // smallest. Example: the body measures 40×40×1000 mm, giving [40,40,1000]. An
                    // end face measures 0×40×40, giving [0,40,40]. Then 40 equals 40 and 40 equals
                    // 40, so it matches. A side face gives [0,40,1000], and 40 is not 1000, so it
                    // is rejected.
                    if (sortFace[0] == sortFace2[1] & sortFace[1] == sortFace2[2])
                    {
                        nextfaces.Add(objface);
                    }
                }
                //affid la face la plus proche du clic utilisateur

                if (!Window.ActiveWindow.ActiveContext.GetSelectionPoint(face).HasValue)
                {
                    System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                    return;
                }
                Point point = Window.ActiveWindow.ActiveContext.GetSelectionPoint(face).Value;
                double minDist = double.PositiveInfinity;
                ICollection<IDesignEdge> circle = aFace.Edges;
                double minEdgeEndDist = double.PositiveInfinity;
                double maxEdgeEndDist = 0.0;
                searchFace = null;
                // Each candidate's distance to the click is the distance from the click point to
                // its projection on that face. The smallest distance wins.
                foreach (IDesignFace objface in nextfaces)
                {
                    SurfaceEvaluation eval = objface.Shape.ProjectPoint(point);
                    double dist = (eval.Point.Vector - point.Vector).Magnitude;
                    if (dist < minDist)
                    {
                        minDist = dist;
                        searchFace = objface;
                    }
                }
                if (searchFace == null)
                {
                    System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                    return;
                }
                // The same face goes into all three lists. Only foundFaces is indexed below.
                targetObjectList.Add(searchFace);
                foundDesignFaces.Add(searchFace);
                foundFaces.Add(searchFace);
            }
            // The selection is replaced before the remaining checks, so a later stop leaves the
            // found end faces selected.
            wnd.ActiveContext.Selection = targetObjectList;

            // A plane's normal is the same everywhere, so evaluating at UV (0,0) gives the end
            // face's direction.
            SurfaceEvaluation eval1 = foundFaces[0].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
            Direction arrow1 = eval1.Normal.UnitVector.Direction;

            ICollection<IDesignFace> searchForNeighbors = foundFaces[1].AdjacentFaces;

            List<double> distlist = new List<double>();

            foreach (IDesignFace objface in searchForNeighbors)
            {
                if (objface.Shape.Geometry.GetType().Name != "Plane")
                    continue;
                SurfaceEvaluation evalFoo = objface.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                // Only planar neighbors parallel to the first end face are measured. The test
                // accepts both the same and the opposite normal orientation.
                if (evalFoo.Normal.UnitVector.Direction.IsParallel(arrow1))
                {
                    double d = objface.Shape.GetClosestSeparation(foundFaces[0].Shape).Distance;
                    // A zero distance means the neighbor touches the first end face, so it is left
                    // out.
                    if (d > 0)
                    {
                        distlist.Add(d);
                    }
                }
            }

            // Sorting then reversing puts the largest gap first, so decal is the farthest parallel
            // neighbor's distance.
            distlist.Sort();
            distlist.Reverse();
            // An empty list means no usable parallel neighbor was found. The command stops with
            // the end faces still selected.
            if (distlist.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                return;
            }
            double decal = distlist[0];

            //Decalage la face suivant arrow1   

            Face fc = foundFaces[0].Master.Shape;
            ICollection<Face> faces1 = new List<Face>();
            faces1.Add(fc);

            Body bd = fc.Body;
            // The first end face moves by the negated gap along its normal.
            bd.OffsetFaces(faces1, -decal);
            wnd.ActiveContext.Selection = null;
        }

        /// <summary>
        /// Returns the active window's selected design faces, or an empty array when no window is
        /// open.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window wnd = Window.ActiveWindow;
                if (wnd != null)
                    return wnd.ActiveContext.GetSelection<IDesignFace>();
                else
                    return new IDesignFace[0];
            }
        }
    }
}
