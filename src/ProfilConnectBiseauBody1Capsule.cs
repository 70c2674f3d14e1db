/*
 * Connects two selected profile bodies at a bevel joint, and first checks a license or trial
 * before the command can be enabled. For each body it takes the largest face and builds a local
 * frame from that face's normal and longest edge. It then measures the body's sorted bounding-box
 * extents in that frame. Planar faces next to that largest face whose two larger extents equal the
 * body's two smaller ones are end-face candidates, and the candidate nearest the user's pick point
 * on each body is kept. The two end faces become the new selection and are tagged with the "coupe"
 * attribute set to "Biseau", after an offset of half the gap between them when they are not
 * parallel. The "Weldments_v25r1.ProfilConnectC" command is then run in most branches.
 */
using SpaceClaim.Api.V22.Extensibility;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Extensibility.Eye;
using SClaim = SpaceClaim.Api.V22;
using System;
using System.Drawing;
using System.Diagnostics;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Windows.Forms;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule for the bevel connection: OnUpdate decides when it can run and OnExecute
    /// does the geometric work on the current two-item selection.
    /// </summary>
    class ProfilConnectBiseauBody1Capsule : CommandCapsule
    {
        /// <summary>
        /// Command identifier; it shares the "Weldments_v25r1." prefix with the ProfilConnectC
        /// command that OnExecute runs at the end.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilConnectBiseauBody1";
        /// <summary>
        /// Registers the command under CommandName, with the display text, image and hint taken
        /// from the resource file.
        /// </summary>
        public ProfilConnectBiseauBody1Capsule() : base(CommandName, Resources.ProfilConnectBiseauText, Resources.ProfilConnectBiseau, Resources.ProfilConnectBiseauHint) { }

        /// <summary>
        /// Starts disabled; OnUpdate is what turns it on.
        /// </summary>
        protected override void OnInitialize(Command command) { command.IsEnabled = false; }

        /// <summary>
        /// Recomputes the enabled state. The command is enabled only when the license or the trial
        /// is genuine, a window is active and exactly two objects are selected.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            // Resetting to disabled first means every early exit below, including the exception
            // path, leaves the command off.
            command.IsEnabled = false;

            try
            {
                // Product data and product id are set before the genuineness checks, because those
                // checks read them.
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int licenseStatus = LexActivator.IsLicenseGenuine();
                int trialStatus = LexActivator.IsTrialGenuine();
                // Either a valid license or a valid trial is enough; the two status codes are
                // checked independently.
                if (licenseStatus == LexStatusCodes.LA_OK || trialStatus == LexStatusCodes.LA_OK)
                {
                    Window activeWindow = Window.ActiveWindow;
                    // The count of exactly two is what lets OnExecute index elements[0] and
                    // elements[1] without a bounds check.
                    command.IsEnabled = activeWindow != null && activeWindow.ActiveContext.Selection.Count == 2;
                }
                else
                {
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                // A licensing error is only reported to the user; the command stays disabled
                // because of the reset at the top.
                string msg = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(msg);
            }
        }

        /// <summary>
        /// Runs the full bevel connection. Every validation failure shows the same message box and
        /// returns before any geometry is changed.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            // Only checked in debug builds; release builds go on without it.
            Debug.Assert(part != null, "part != null");

            // On récupérer la selection
            ICollection<IDocObject> selection = window.ActiveContext.Selection;

            // On récupérer les element selectionner dans la vue
            List<IDocObject> elements = new List<IDocObject>();
            // Collects the two end faces, one per body, that later replace the user's selection.
            List<IDocObject> elementFinal = new List<IDocObject>();
            // Copies the selection into a list so the two picked objects can be reached by index.
            foreach (IDocObject docObject in selection)
                elements.Add(docObject);

            // Instance des deux corps
            IComponent component1 = elements[0].GetAncestor<IComponent>();
            // Gets the owning components of both picks; only the first one is used, to choose
            // between its master placement and the identity matrix.
            IComponent component2 = elements[1].GetAncestor<IComponent>();

            Matrix placement = component1 != null ? component1.Master.Placement : Matrix.Identity;

            // The 'as' casts give null when a pick is not a whole design body, for example a face
            // or an edge, and that is rejected just below.
            IDesignBody designBody1 = elements[0] as IDesignBody;
            IDesignBody designBody2 = elements[1] as IDesignBody;
            if (designBody1 == null || designBody2 == null)
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la sélection");
                return;
            }

            // Information Comme surface principal
            SpaceClaim.Api.V22.Geometry.Point? pointSelectOpt = Window.ActiveWindow.ActiveContext.GetSelectionPoint(designBody1);
            if (!pointSelectOpt.HasValue)
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la sélection");
                return;
            }
            SpaceClaim.Api.V22.Geometry.Point pointSelect = pointSelectOpt.Value;

            // The largest face of each body is taken as the reference surface that defines the
            // profile's orientation.
            ICollection<IDesignFace> listFace1 = designBody1.Faces;

            // On cherche la plus grande face du premier corps
            double longestArea = 0;
            IDesignFace Surface1 = null;
            // Keeps the first face with a strictly larger area, so on ties the earlier face in the
            // collection wins.
            foreach (IDesignFace face in listFace1)
            {
                double area = face.Shape.Area;
                if (area > longestArea)
                {
                    longestArea = area;
                    Surface1 = face;
                }
            }

            // Same largest-area search as for the first body, with the running maximum reset to
            // zero first.
            ICollection<IDesignFace> listFace2 = designBody2.Faces;

            // On cherche la plus grande face du deuxième corps
            longestArea = 0;
            IDesignFace Surface2 = null;
            foreach (IDesignFace face in listFace2)
            {
                double area = face.Shape.Area;
                if (area > longestArea)
                {
                    longestArea = area;
                    Surface2 = face;
                }
            }

            #region Methode SurfaceLong 
            // On appelle l'instance de la première face (la plus grande sélection)
            IDesignFace FacePlancher = Surface1;
            // The largest faces become the reference faces whose neighbours are searched for end
            // faces.
            IDesignFace FacePlancher2 = Surface2;

            // On boucle dans les element adjacent de la première face dans le but de vérifier si l'une d'elle est elle est perpendiculaire a la première face
            ICollection<IDesignFace> AdjacentFaces = FacePlancher.AdjacentFaces;

            // Création des directions servant a determiner si les éléments sont perpendiculaire
            Direction Normal1 = Direction.DirX;
            // Default axes. If the reference face is not a plane these stay as world X and Y,
            // which are perpendicular, so the check further down still passes.
            Direction OtherSelectedLine1 = Direction.DirY;

            // Edges (lignes droites) du premier Body
            ICollection<IDesignEdge> Edges = FacePlancher.Edges;

            //Get les lists d'entité
            ICollection<IDocObject> UltimateSelection = new List<IDocObject>();
            // Candidate end faces found for each body.
            ICollection<IDocObject> DesignBody1Selection = new List<IDocObject>();
            ICollection<IDocObject> DesignBody2Selection = new List<IDocObject>();

            // Création d'une variable qui permettra de trouver la plus grande ligne dans les edges
            // De cette facon on pourrait faire en sorte de controler la direction de placement d'origine car la surface Long
            // sera toujours perpendiculaire a la plus grande ligne des edge
            double longestEdgeDistanceFace1 = 0;
            // The longest edge of the reference face gives the second axis of the local frame, so
            // the frame follows the profile's length.
            IDesignEdge longestEdge = null;
            // Keeps the first strictly longest edge; edges of zero length are never chosen.
            foreach (IDesignEdge edge in Edges)
            {
                double edgeDistance = edge.Shape.Length;
                if (edgeDistance > longestEdgeDistanceFace1)
                {
                    longestEdgeDistanceFace1 = edgeDistance;
                    longestEdge = edge;
                }
            }

            // Detects a plane by the geometry's type-name string; only planar reference faces get
            // a normal and edge direction from the model.
            if (((FacePlancher.Shape.Geometry)).ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
            {
                // A plane has the same normal everywhere, so evaluating at UV (0,0) is enough to
                // read it.
                SurfaceEvaluation sr = ((ISurfaceShape)(FacePlancher.Shape)).Geometry.Evaluate(SpaceClaim.Api.V22.Geometry.PointUV.Create(0, 0));
                SpaceClaim.Api.V22.Geometry.Point point = sr.Point;
                Normal1 = sr.Normal.UnitVector.Direction;

                // A straight longest edge gives its own direction. Any other edge shape falls to
                // the next test, which uses some perpendicular of the normal; the two tests are
                // complementary, so exactly one of them runs.
                if (((longestEdge.Shape.Geometry)).ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                {
                    OtherSelectedLine1 = longestEdge.Shape.GetGeometry<Line>().Direction;
                }
                if (((longestEdge.Shape.Geometry)).ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                {
                    OtherSelectedLine1 = Normal1.ArbitraryPerpendicular;
                }
            }


            // On verifie si les direction sont bien perpendiculaire
            if (!OtherSelectedLine1.IsPerpendicular(Normal1))
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                return;
            }

            // La frame de la venant de SurfaceLong
            Frame framelocalConnectPlez1 = SpaceClaim.Api.V22.Geometry.Frame.Create(SpaceClaim.Api.V22.Geometry.Point.Origin, Normal1, OtherSelectedLine1);

            // La matrice
            Matrix mapMatrix1 = SpaceClaim.Api.V22.Geometry.Matrix.CreateMapping(framelocalConnectPlez1);

            // Measures the whole first body in the local frame by passing the inverse of the
            // mapping, so the box sizes are aligned with the profile rather than the world axes.
            Box MaBoiteEnglobanteBody1 = designBody1.Shape.GetBoundingBox(mapMatrix1.Inverse, true);

            List<double> taillesBody1 = new List<double>();
            // Each extent is multiplied by 1000 and rounded to two decimals, so tiny floating
            // differences vanish before the exact equality test later. Example: 0.04 becomes
            // 40.00.
            taillesBody1.Add(Math.Round(MaBoiteEnglobanteBody1.Size.X * 1000, 2));
            taillesBody1.Add(Math.Round(MaBoiteEnglobanteBody1.Size.Y * 1000, 2));
            taillesBody1.Add(Math.Round(MaBoiteEnglobanteBody1.Size.Z * 1000, 2));
            // Sorted ascending, a 40 by 60 by 2000 profile gives [40, 60, 2000]: the two
            // cross-section sizes come first and the length comes last.
            taillesBody1.Sort();
            #endregion
            #region Methode SurfaceLongue
            Direction NormalAdjacent = Direction.DirX;
            Direction OtherSelectedLineAdjacent = Direction.DirY;
            // Holds the frame of the chosen end face of body 1; its DirX is that face's normal and
            // is compared with body 2's later.
            Frame framelocalConnectPlezAdjacent = SpaceClaim.Api.V22.Geometry.Frame.World;
            // Remembers the frame of each candidate so the frame of the face finally picked can be
            // recovered, instead of the frame of whatever face was processed last.
            Dictionary<IDesignFace, Frame> framesBody1 = new Dictionary<IDesignFace, Frame>();

            // On boucle dans chaque face adjacente
            foreach (IDesignFace faceEntry in AdjacentFaces)
            {
                // Le IF s'éxecute afin de voir si les surface sont bien des plans dans le but d'eviter les Toros
                if (((faceEntry.Shape.Geometry)).ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                    continue;

                // Création d'une surface
                IDesignFace Surface = faceEntry;

                // Création d'une deuxieme variable pour la longueur la plus grande entre et la surface
                ICollection<IDesignEdge> Edges3 = Surface.Edges;

                // Creation d'une variable pour trouver la longueur la plus grande entre les surfaces
                double longestEdgeDistance2 = 0;
                IDesignEdge longestEdge3 = null;

                // Longest edge of this neighbour, found the same way as for the reference face.
                foreach (IDesignEdge edge in Edges3)
                {
                    double edgeDistance = edge.Shape.Length;
                    // On boucle ici pour trouver la longueur la plus grande
                    if (edgeDistance > longestEdgeDistance2)
                    {
                        longestEdgeDistance2 = edgeDistance;
                        longestEdge3 = edge;
                    }
                }


                // Example of getting information from the surface
                if (((Surface.Shape.Geometry)).ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {

                    SurfaceEvaluation sr = ((ISurfaceShape)(Surface.Shape)).Geometry.Evaluate(SpaceClaim.Api.V22.Geometry.PointUV.Create(0, 0));
                    NormalAdjacent = sr.Normal.UnitVector.Direction;

                    if (((longestEdge3.Shape.Geometry)).ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        OtherSelectedLineAdjacent = longestEdge3.Shape.GetGeometry<Line>().Direction;
                    }
                    if (((longestEdge3.Shape.Geometry)).ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        OtherSelectedLineAdjacent = NormalAdjacent.ArbitraryPerpendicular;
                    }
                }

                // On verifie si les direction sont bien perpendiculaire
                if (!OtherSelectedLineAdjacent.IsPerpendicular(NormalAdjacent))
                {
                    System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                    return;
                }

                // La frame de la venant de SurfaceLong
                framelocalConnectPlezAdjacent = SpaceClaim.Api.V22.Geometry.Frame.Create(SpaceClaim.Api.V22.Geometry.Point.Origin, NormalAdjacent, OtherSelectedLineAdjacent);

                // La matrice
                Matrix mapMatrix3 = SpaceClaim.Api.V22.Geometry.Matrix.CreateMapping(framelocalConnectPlezAdjacent);

                // Measures only this face in its own frame. Its normal is the frame's X axis, so
                // the X extent of a flat face is about zero and sorts first.
                Box MaBoiteEnglobante3 = Surface.Shape.GetBoundingBox(mapMatrix3.Inverse, true);

                List<double> tailles3 = new List<double>();
                tailles3.Add(Math.Round(MaBoiteEnglobante3.Size.X * 1000, 2));
                tailles3.Add(Math.Round(MaBoiteEnglobante3.Size.Y * 1000, 2));
                tailles3.Add(Math.Round(MaBoiteEnglobante3.Size.Z * 1000, 2));
                tailles3.Sort();

                // Matches a face whose two non-zero extents equal the body's cross-section.
                // Example: body [40, 60, 2000] and face [0, 40, 60] match, while a long side face
                // [0, 60, 2000] does not.
                if (taillesBody1[0] == tailles3[1] & taillesBody1[1] == tailles3[2])
                {
                    DesignBody1Selection.Add(faceEntry);
                    // The indexer assignment overwrites an entry, so a face seen twice does not
                    // throw.
                    framesBody1[faceEntry] = framelocalConnectPlezAdjacent;
                }
            }

            // On garde la face la plus proche du point de sélection
            IDesignFace longSurface = null;
            double minDistance = double.PositiveInfinity;
            foreach (IDesignFace face in DesignBody1Selection)
            {
                // Projects the click point onto each candidate face and measures the straight-line
                // distance to that projection; the smallest distance wins.
                SurfaceEvaluation result = face.Shape.ProjectPoint(pointSelect);
                double distance = (result.Point.Vector - (pointSelect.Vector)).Magnitude;
                if (distance < minDistance)
                {
                    minDistance = distance;
                    longSurface = face;
                }
            }
            // No candidate means no end face had the cross-section size, so the command stops
            // here.
            if (longSurface == null)
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la sélection");
                return;
            }
            // Restores the frame that belongs to the chosen face, so its DirX is that face's
            // normal.
            framelocalConnectPlezAdjacent = framesBody1[longSurface];
            elementFinal.Add(longSurface);
            #endregion
            #region Methode SufaceLong2

            // On boucle dans les element adjacent de la première face dans le but de vérifier si l'une d'elle est elle est perpendiculaire a la première face
            ICollection<IDesignFace> AdjacentFaces2 = FacePlancher2.AdjacentFaces;

            // Création des directions servant a determiner si les éléments sont perpendiculaire
            Direction Normal2 = Direction.DirX;
            // Same world-axis defaults as for body 1; they survive when the reference face is not
            // a plane.
            Direction OtherSelectedLine2 = Direction.DirY;

            // Edges (lignes droites) du deuxième Body
            ICollection<IDesignEdge> Edges2 = FacePlancher2.Edges;

            // Création d'une variable qui permettra de trouver la plus grande ligne dans les edges
            // De cette facon on pourrait faire en sorte de controler la direction de placement d'origine car la surface Long
            // sera toujours perpendiculare a la plus grande ligne des edge

            double longestEdgeDistanceFace2 = 0;
            // Longest edge of body 2's reference face sets the frame's second axis.
            IDesignEdge longestEdge2 = null;
            foreach (IDesignEdge edge in Edges2)
            {
                double edgeDistance = edge.Shape.Length;
                if (edgeDistance > longestEdgeDistanceFace2)
                {
                    longestEdgeDistanceFace2 = edgeDistance;
                    longestEdge2 = edge;
                }
            }

            // Plane detection by type-name string, as for body 1.
            if (((FacePlancher2.Shape.Geometry)).ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
            {
                SurfaceEvaluation sr = ((ISurfaceShape)(FacePlancher2.Shape)).Geometry.Evaluate(SpaceClaim.Api.V22.Geometry.PointUV.Create(0, 0));
                Normal2 = sr.Normal.UnitVector.Direction;


                // The straight-edge test and the perpendicular fallback are complementary, so
                // exactly one of them assigns the direction.
                if (((longestEdge2.Shape.Geometry)).ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                {
                    OtherSelectedLine2 = longestEdge2.Shape.GetGeometry<Line>().Direction;
                }
                if (((longestEdge2.Shape.Geometry)).ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                {
                    OtherSelectedLine2 = Normal2.ArbitraryPerpendicular;
                }
            }

            // On verifie si les direction sont bien perpendiculaire
            if (!OtherSelectedLine2.IsPerpendicular(Normal2))
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la sélection");
                return;
            }

            // La frame de la venant de SurfaceLong2
            Frame framelocalConnectPlez2 = SpaceClaim.Api.V22.Geometry.Frame.Create(SpaceClaim.Api.V22.Geometry.Point.Origin, Normal2, OtherSelectedLine2);

            // La matrice
            Matrix mapMatrix2 = SpaceClaim.Api.V22.Geometry.Matrix.CreateMapping(framelocalConnectPlez2);

            // Body 2's extents in its own profile-aligned frame, scaled and rounded the same way
            // as body 1's so the values can be compared.
            Box MaBoiteEnglobanteBody2 = designBody2.Shape.GetBoundingBox(mapMatrix2.Inverse, true);

            List<double> taillesBody2 = new List<double>();
            taillesBody2.Add(Math.Round(MaBoiteEnglobanteBody2.Size.X * 1000, 2));
            taillesBody2.Add(Math.Round(MaBoiteEnglobanteBody2.Size.Y * 1000, 2));
            taillesBody2.Add(Math.Round(MaBoiteEnglobanteBody2.Size.Z * 1000, 2));
            // After sorting, the first two entries are body 2's cross-section sizes.
            taillesBody2.Sort();
            #endregion

            #region Methode SurfaceLongue2
            Direction Normal3 = Direction.DirX;
            Direction OtherSelectedLine3 = Direction.DirY;
            // Ends up holding the frame of body 2's chosen end face; its DirX is compared with
            // body 1's below.
            Frame framelocalConnectPlez3 = SpaceClaim.Api.V22.Geometry.Frame.World;
            // Frame of each candidate face of body 2, looked up again after the nearest face is
            // chosen.
            Dictionary<IDesignFace, Frame> framesBody2 = new Dictionary<IDesignFace, Frame>();

            // On boucle dans chaque face adjacente
            foreach (IDesignFace faceEntry in AdjacentFaces2)
            {
                // Le IF s'éxecute afin de voir si les surface sont bien des plans dans le but d'eviter les Toros
                if (((faceEntry.Shape.Geometry)).ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                    continue;

                // Création d'une surface
                IDesignFace Surface = faceEntry;

                // Création d'une deuxieme variable pour la longueur la plus grande entre et la surface
                ICollection<IDesignEdge> Edges3 = Surface.Edges;

                // Creation d'une variable pour trouver la longueur la plus grande entre les surfaces
                double longestEdgeDistance2 = 0;
                // Longest edge of this neighbour face of body 2.
                IDesignEdge longestEdge3 = null;

                foreach (IDesignEdge edge in Edges3)
                {
                    double edgeDistance = edge.Shape.Length;
                    // On boucle ici pour trouver la longueur la plus grande
                    if (edgeDistance > longestEdgeDistance2)
                    {
                        longestEdgeDistance2 = edgeDistance;
                        longestEdge3 = edge;
                    }
                }


                // Example of getting information from the surface
                if (((Surface.Shape.Geometry)).ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {

                    SurfaceEvaluation sr = ((ISurfaceShape)(Surface.Shape)).Geometry.Evaluate(SpaceClaim.Api.V22.Geometry.PointUV.Create(0, 0));
                    SpaceClaim.Api.V22.Geometry.Point point = sr.Point;
                    Normal3 = sr.Normal.UnitVector.Direction;

                    if (((longestEdge3.Shape.Geometry)).ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        OtherSelectedLine3 = longestEdge3.Shape.GetGeometry<Line>().Direction;
                    }
                    if (((longestEdge3.Shape.Geometry)).ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        OtherSelectedLine3 = Normal3.ArbitraryPerpendicular;
                    }
                }

                // On verifie si les direction sont bien perpendiculaire
                if (!OtherSelectedLine3.IsPerpendicular(Normal3))
                {
                    System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                    return;
                }

                // La frame de la venant de SurfaceLong
                framelocalConnectPlez3 = SpaceClaim.Api.V22.Geometry.Frame.Create(SpaceClaim.Api.V22.Geometry.Point.Origin, Normal3, OtherSelectedLine3);

                // La matrice
                Matrix mapMatrix3 = SpaceClaim.Api.V22.Geometry.Matrix.CreateMapping(framelocalConnectPlez3);

                // The face's own extents in its normal-aligned frame; the near-zero thickness
                // sorts first.
                Box MaBoiteEnglobante3 = Surface.Shape.GetBoundingBox(mapMatrix3.Inverse, true);

                List<double> tailles3 = new List<double>();
                tailles3.Add(Math.Round(MaBoiteEnglobante3.Size.X * 1000, 2));
                tailles3.Add(Math.Round(MaBoiteEnglobante3.Size.Y * 1000, 2));
                tailles3.Add(Math.Round(MaBoiteEnglobante3.Size.Z * 1000, 2));
                tailles3.Sort();

                // Keeps neighbours whose two larger extents equal body 2's cross-section.
                if (taillesBody2[0] == tailles3[1] & taillesBody2[1] == tailles3[2])
                {
                    DesignBody2Selection.Add(faceEntry);
                    framesBody2[faceEntry] = framelocalConnectPlez3;
                }
            }

            // On garde la face la plus proche du point de sélection
            pointSelectOpt = Window.ActiveWindow.ActiveContext.GetSelectionPoint(designBody2);
            if (!pointSelectOpt.HasValue)
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la sélection");
                return;
            }
            pointSelect = pointSelectOpt.Value;
            IDesignFace longSurface2 = null;
            minDistance = double.PositiveInfinity;
            // Nearest-to-click selection among body 2's candidates, as for body 1.
            foreach (IDesignFace face in DesignBody2Selection)
            {
                SurfaceEvaluation result = face.Shape.ProjectPoint(pointSelect);
                double distance = (result.Point.Vector - (pointSelect.Vector)).Magnitude;
                if (distance < minDistance)
                {
                    minDistance = distance;
                    longSurface2 = face;
                }
            }

            // Stops when body 2 has no face with its cross-section size.
            if (longSurface2 == null)
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la sélection");
                return;
            }
            // Recovers the frame of the chosen face of body 2.
            framelocalConnectPlez3 = framesBody2[longSurface2];
            elementFinal.Add(longSurface2);
            #endregion

            // Replaces the user's two-body selection with the two chosen end faces before any
            // command below is executed.
            window.ActiveContext.Selection = elementFinal;
            #region Decalage des surfaces

            // Single-face lists for OffsetFaces; the offsets act on the master geometry of each
            // body.
            List<Face> faces1 = new List<Face>();
            List<Face> faces2 = new List<Face>();
            faces1.Add(longSurface.Master.Shape);
            faces2.Add(longSurface2.Master.Shape);
            Frame FrameFaceUn = Frame.Create(SpaceClaim.Api.V22.Geometry.Point.Origin, Normal1, OtherSelectedLine1);
            Frame FrameFaceDeux = Frame.Create(SpaceClaim.Api.V22.Geometry.Point.Origin, Normal2, OtherSelectedLine2);
            // Origins of the two end planes as stored on the master faces; equal origins are
            // handled differently from distinct ones.
            SpaceClaim.Api.V22.Geometry.Point point1 = longSurface.Master.Shape.GetGeometry<Plane>().Frame.Origin;
            SpaceClaim.Api.V22.Geometry.Point point2 = longSurface2.Master.Shape.GetGeometry<Plane>().Frame.Origin;


            // With equal origins nothing is offset: ProfilConnectC runs only when the plane
            // normals are not parallel, and nothing happens when they are.
            if (point1.Equals(point2))
            {
                Direction D1 = longSurface.Master.Shape.GetGeometry<Plane>().Frame.DirZ;

                if (!D1.IsParallel(longSurface2.Master.Shape.GetGeometry<Plane>().Frame.DirZ))
                {
                    SClaim.Command.Execute("Weldments_v25r1.ProfilConnectC");
                }
            }
            else if (!point1.Equals(point2))
            {
                // Each frame's DirX is its end face's normal, so this branch handles end faces
                // that are not parallel, as in an angled joint.
                if (!framelocalConnectPlezAdjacent.DirX.IsParallel(framelocalConnectPlez3.DirX))
                {
                    SurfaceEvaluation sr = ((ISurfaceShape)(longSurface.Shape)).Geometry.Evaluate(SpaceClaim.Api.V22.Geometry.PointUV.Create(0, 0));
                    // Normal1 is reused here for the normal of body 1's end face.
                    Normal1 = sr.Normal.UnitVector.Direction;
                    // Gap search: faces next to body 2's end face that are parallel to body 1's
                    // end face are measured against it.
                    ICollection<IDesignFace> AdjacentFacesFinal1 = longSurface2.AdjacentFaces;
                    List<double> listof = new List<double>();
                    double Lecart;
                    foreach (IDesignFace faceEntry in AdjacentFacesFinal1)
                    {
                        // Example of getting information from the surface
                        if (faceEntry.Shape.Geometry.GetType().Name == "Plane")
                        {

                            SurfaceEvaluation sr1 = ((ISurfaceShape)(faceEntry.Shape)).Geometry.Evaluate(SpaceClaim.Api.V22.Geometry.PointUV.Create(0, 0));
                            Normal2 = sr1.Normal.UnitVector.Direction;
                            if (Normal2.UnitVector.Direction.IsParallel(Normal1))
                            {
                                // Closest distance from that parallel neighbour to body 1's end
                                // face; zero distances, such as touching faces, are left out.
                                double distanceyy = faceEntry.Shape.GetClosestSeparation(longSurface.Shape).Distance;
                                if (distanceyy > 0)
                                {
                                    listof.Add(distanceyy);
                                }
                            }
                        }
                    }
                    // Sorting and then reversing gives descending order, so the first entry is the
                    // largest gap.
                    listof.Sort();
                    listof.Reverse();
                    // Without a parallel neighbour at a positive distance, no offset can be
                    // derived and the command stops.
                    if (listof.Count == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Vérifier la sélection");
                        return;
                    }
                    // Half of this gap is applied to each face in opposite directions. Example: a
                    // gap of 12 moves one face by 6 and the other by -6.
                    Lecart = listof[0];
                    string final;
                    // The "coupe" attribute from an earlier cut decides which face moves in which
                    // direction.
                    if (longSurface.Master.TryGetTextAttribute("coupe", out final))
                    {

                        if (final == "DroiteLong")
                        {
                            // "DroiteLong" moves body 1's end face by minus half the gap and body
                            // 2's by plus half.
                            designBody1.Master.Shape.OffsetFaces(faces1, ((-Lecart) / 2));
                            designBody2.Master.Shape.OffsetFaces(faces2, Lecart / 2);
                            // On rajoute les petits attribu dans les paufs
                            longSurface.Master.SetTextAttribute("coupe", "Biseau");
                            longSurface2.Master.SetTextAttribute("coupe", "Biseau");
                            SClaim.Command.Execute("Weldments_v25r1.ProfilConnectC");
                        }
                        // "DroiteCourt" uses the opposite signs from "DroiteLong".
                        if (final == "DroiteCourt")
                        {
                            designBody1.Master.Shape.OffsetFaces(faces1, (Lecart / 2));
                            designBody2.Master.Shape.OffsetFaces(faces2, (-Lecart) / 2);
                            // On rajoute les petits attribu dans les paufs
                            longSurface.Master.SetTextAttribute("coupe", "Biseau");
                            longSurface2.Master.SetTextAttribute("coupe", "Biseau");
                            SClaim.Command.Execute("Weldments_v25r1.ProfilConnectC");
                        }
                    }

                    // With no attribute the signs are the same as for "DroiteCourt". An attribute
                    // with any other value, such as "Biseau", leaves this branch with no offset
                    // and no command run.
                    if (!longSurface.Master.TryGetTextAttribute("coupe", out final))
                    {
                        // On rajoute les petits attribu dans les paufs
                        longSurface.Master.SetTextAttribute("coupe", "Biseau");
                        longSurface2.Master.SetTextAttribute("coupe", "Biseau");
                        designBody1.Master.Shape.OffsetFaces(faces1, (Lecart / 2));
                        designBody2.Master.Shape.OffsetFaces(faces2, (-Lecart) / 2);
                        SClaim.Command.Execute("Weldments_v25r1.ProfilConnectC");
                    }


                }
                // Parallel end faces get no offset: both are only tagged "Biseau" and
                // ProfilConnectC runs.
                if (framelocalConnectPlezAdjacent.DirX.IsParallel(framelocalConnectPlez3.DirX))
                {
                    longSurface.Master.SetTextAttribute("coupe", "Biseau");
                    longSurface2.Master.SetTextAttribute("coupe", "Biseau");
                    SClaim.Command.Execute("Weldments_v25r1.ProfilConnectC");

                }
            }
            #endregion


        }

        /// <summary>
        /// Design faces selected in the active window, or an empty array when there is no active
        /// window, so callers never receive null.
        /// </summary>
        static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }
        }




    }
}
