/*
 * Adds a SpaceClaim command that trims two selected design bodies against a common datum plane.
 * OnUpdate enables the command only when the license checks pass and exactly two objects are
 * selected. OnExecute takes each body's largest face and looks among its planar neighbours for the
 * end face whose extents match the body's cross-section, keeping the one nearest the user's pick.
 * It offsets both end faces outward by half of each body's smallest dimension, creates a datum
 * plane from them through a script command, and splits copies of the bodies by that plane. For
 * each body the largest-volume piece replaces the original, and the new datum plane is deleted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Linq;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Unsupported;
using SpaceClaim.Api.V22;
using Cryptlex;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule registered under CommandName; the base constructor receives the text, image
    /// and hint resources, and the overrides below set the initial state, decide when the command
    /// is enabled and perform the trim.
    /// </summary>
    class ProfilConnectBiseauBodyCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.ProfilConnectBiseauBody";

        public ProfilConnectBiseauBodyCapsule()
            : base(CommandName, Resources.ProfilConnectBiseauText, Resources.ProfilConnectBiseauAngle, Resources.ProfilConnectBiseauHint)
        { }
        /// <summary>
        /// Starts disabled so the command cannot run before OnUpdate has evaluated the license and
        /// the selection.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }
        //------------------------------------------------------------------------
        // Lexactivator
        //------------------------------------------------------------------------
        protected override void OnUpdate(Command command)
        {
            // default is disabled
            command.IsEnabled = false;

            // Any LexActivatorException is reported in a message box with its code and message,
            // and the command stays disabled through the assignment above.
            try
            {

                // Product data and id are set before the two checks below, which read the license
                // configured by these calls.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int isTrialGenuine = Cryptlex.LexActivator.IsTrialGenuine();

                // A zero result from either the license or the trial check enables the command,
                // and then only when a window is open and exactly two objects are selected,
                // matching the two items OnExecute reads by index; any other result keeps it
                // disabled.
                if (isLicenseGenuine == 0 || isTrialGenuine == 0)
                {
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;
                }
                else
                {
                    command.IsEnabled = false;
                }
            }

            catch (LexActivatorException exc)
            {
                string errorMessage = "Error code: " + exc.Code + " Error message: " + exc.Message;
                System.Windows.Forms.MessageBox.Show(errorMessage);
            }
        }
        //------------------------------------------------------------------------   
        // Code here will run when a custom command with this capsule is executed.   
        //------------------------------------------------------------------------  
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Relies on OnUpdate's conditions: an active window and two selected objects, which
            // are read by index 0 and 1 below.
            var window = Window.ActiveWindow;
            var part = window.Document.MainPart;

            Debug.Assert(part != null, "part != null");
            var selection = window.ActiveContext.Selection;
            var ListeSelection = new List<IDocObject>();
            var ListeFace = new List<IDocObject>();

            // The selection is copied into a list so the two items can be accessed by index; the
            // first item becomes body A and the second body B.
            foreach (var element in selection)
            {
                ListeSelection.Add(element);
            }
            // creation d'un bodyA et bodyB selectionné par l'utilisateur via selecteur de command
            IComponent componentA = ListeSelection[0].GetAncestor<IComponent>();
            // Each component is null when its body lies directly in the main part; the
            // DesignBody.Create calls at the end then fall back to part.
            IComponent componentB = ListeSelection[1].GetAncestor<IComponent>();
            // The as casts yield null for anything that is not a design body, such as a selected
            // face or edge, and the command then stops with a message before changing anything.
            IDesignBody bodyA = ListeSelection[0] as IDesignBody;
            IDesignBody bodyB = ListeSelection[1] as IDesignBody;
            if (bodyA == null || bodyB == null)
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }

            // GetSelectionPoint gives the point where each body was picked, or null when none is
            // known; this point later decides which matching end face the user meant.
            var PointASelection = Window.ActiveWindow.ActiveContext.GetSelectionPoint(bodyA);
            var PointBSelection = Window.ActiveWindow.ActiveContext.GetSelectionPoint(bodyB);
            if (PointASelection == null || PointBSelection == null)
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }
            var PointAResfait = PointASelection.Value;



            // on récupère la plus grande face parmi leurs faces
            var FacesDeBodyA = bodyA.Faces;
            // Largest-area search: Aire starts at zero so the first face with positive area wins,
            // and ties keep the earlier face. The face found drives the reference frame, and its
            // adjacent faces are the only end-face candidates.
            double Aire = 0;
            IDesignFace FaceEnContact = null;
            foreach (var element in FacesDeBodyA)
            {
                var AireCourante = element.Shape.Area;
                if (AireCourante > Aire)
                {
                    Aire = AireCourante;
                    FaceEnContact = element;
                }
            }

            // Same largest-area search on body B; Aire is reset so body A's maximum does not carry
            // over.
            var FacesDeBodyB = bodyB.Faces;
            Aire = 0;
            IDesignFace FaceEnContactB = null;
            foreach (var element in FacesDeBodyB)
            {
                var AireCourante = element.Shape.Area;
                if (AireCourante > Aire)
                {
                    Aire = AireCourante;
                    FaceEnContactB = element;
                }
            }

            IDesignFace FaceA = FaceEnContact;
            IDesignFace FaceB = FaceEnContactB;

            var FacesActuelle = FaceA.AdjacentFaces;

            // Création de la normale et de la tangente à la face dont le BoundingBox  est le plus gt
            var DirA = Direction.DirX;
            // These defaults survive only if FaceA is not planar; they are already perpendicular,
            // so the check below then passes with the global X and Y axes.
            var DirB = Direction.DirY;
            var ArreteDeLaFaceActuelle = FaceA.Edges;
            var FaceintermA = new List<IDocObject>();
            var FaceintermB = new List<IDocObject>();

            // selection de l'edge le plus long
            double LongueurArreteLaPlusGrande = 0;
            // Longest edge of the largest face; the strict comparison keeps the first among equal
            // lengths.
            IDesignEdge ArreteLaPlusGrande = null;
            foreach (var element in ArreteDeLaFaceActuelle)
            {
                var LongueurArreteActuelle = element.Shape.Length;
                if (LongueurArreteActuelle > LongueurArreteLaPlusGrande)
                {
                    LongueurArreteLaPlusGrande = LongueurArreteActuelle;
                    ArreteLaPlusGrande = element;
                }
            }

            // calcul de la normale et la tangente (BoundingBox)
            if (FaceA.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
            {
                // A plane has one normal everywhere, so evaluating at parameter (0,0) gives the
                // normal of the whole face. The geometry type is identified by comparing ToString
                // with the full type name.
                var Evaluate = FaceA.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                DirA = Evaluate.Normal.UnitVector.Direction;
                if (ArreteLaPlusGrande.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                {
                    DirB = ArreteLaPlusGrande.Shape.GetGeometry<Line>().Direction;
                }
                // When the longest edge is curved, for example an arc, any direction perpendicular
                // to the normal is used instead, so the frame's second axis is no longer tied to
                // an edge.
                if (ArreteLaPlusGrande.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                {
                    DirB = DirA.ArbitraryPerpendicular;
                }
            }
            // test si dirA et dirB sont ok
            if (DirB.IsPerpendicular(DirA) == false)
            {
                // Frame.Create needs two perpendicular directions, so a non-perpendicular pair
                // aborts here; nothing in the model has been modified yet.
                MessageBox.Show("Vérifier la séléction");
                return;
            }

            // récupération du BoundingBox de la piece bodyA
            var FrameA = Frame.Create(Point.Origin, DirA, DirB);
            // Body A's box is measured in a frame whose X axis is the face normal and whose Y axis
            // is the longest edge, so the sizes follow the body's own orientation rather than the
            // world axes; the inverse mapping expresses the geometry in that frame.
            var BoxA = Matrix.CreateMapping(FrameA);
            var BoxAreterestransformé = bodyA.Shape.GetBoundingBox(BoxA.Inverse, true);
            List<double> ListeDoubleBodyA = new List<double>();
            // Sizes are converted from the API's metres to millimetres and rounded to 0.01 so they
            // can be compared with ==; after Sort, index 0 is the smallest dimension and index 2
            // the largest.
            ListeDoubleBodyA.Add(System.Math.Round(BoxAreterestransformé.Size.X * 1000, 2));
            ListeDoubleBodyA.Add(System.Math.Round(BoxAreterestransformé.Size.Y * 1000, 2));
            ListeDoubleBodyA.Add(System.Math.Round(BoxAreterestransformé.Size.Z * 1000, 2));
            ListeDoubleBodyA.Sort();

            // boucle recuperation de la Face la "plus grande" du bodyA
            foreach (var element in FacesActuelle)
            {
                // Only planar neighbours are tested; curved faces around the largest face are
                // never end-face candidates.
                if (element.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane") continue;
                var DirA2 = Direction.DirX;
                var DirB2 = Direction.DirY;
                // selection de l'edge le plus long
                var EdgeDeLaFace = element.Edges;
                double LongueurDeEdge = 0;
                IDesignEdge EdgeLaPlusGrande = null;
                foreach (var a in EdgeDeLaFace)
                {
                    var LongueurEdge = a.Shape.Length;
                    if (LongueurEdge > LongueurDeEdge)
                    {
                        LongueurDeEdge = LongueurEdge;
                        EdgeLaPlusGrande = a;
                    }
                }

                // calcul de la normale et la tangente (BoundingBox)
                if (element.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    // Each candidate face gets the same normal-and-longest-edge frame as the body,
                    // so its box is measured in the face's own orientation and its size along the
                    // normal is close to zero.
                    var Evaluate = element.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    DirA2 = Evaluate.Normal.UnitVector.Direction;
                    if (EdgeLaPlusGrande.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        DirB2 = EdgeLaPlusGrande.Shape.GetGeometry<Line>().Direction;
                    }
                    if (EdgeLaPlusGrande.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        DirB2 = DirA2.ArbitraryPerpendicular;
                    }
                }
                // test si dirA et dirB sont ok
                if (DirB2.IsPerpendicular(DirA2) == false)
                {
                    MessageBox.Show("Vérifier la séléction");
                    return;
                }


                // récupération du BoundingBox de la face
                var Frame2 = Frame.Create(Point.Origin, DirA2, DirB2);
                var Box2 = Matrix.CreateMapping(Frame2);
                var BoxAreterestransformé2 = element.Shape.GetBoundingBox(Box2.Inverse, true);
                List<double> ListeDoubleFace2 = new List<double>();
                ListeDoubleFace2.Add(System.Math.Round(BoxAreterestransformé2.Size.X * 1000, 2));
                ListeDoubleFace2.Add(System.Math.Round(BoxAreterestransformé2.Size.Y * 1000, 2));
                ListeDoubleFace2.Add(System.Math.Round(BoxAreterestransformé2.Size.Z * 1000, 2));
                ListeDoubleFace2.Sort();

                // A candidate is an end face when its two in-plane extents equal the body's two
                // smallest extents. Example: a 40 x 60 x 1000 mm bar gives the body list [40, 60,
                // 1000]; its 40 x 60 end face sorts to [0, 40, 60] and is accepted, while a 60 x
                // 1000 side face sorts to [0, 60, 1000] and is rejected.
                if (ListeDoubleBodyA[0] == ListeDoubleFace2[1] & ListeDoubleBodyA[1] == ListeDoubleFace2[2])
                {
                    // ajoute la face à intégré dans la liste de face
                    FaceintermA.Add(element);
                }
            }

            // finalement on identifie la face la plus proche dans la liste obtenue
            IDesignFace FaceProcheA = null;
            // Among the accepted faces, the one nearest the picked point wins: the point is
            // projected onto each face and the distance to its projection is compared. Starting at
            // positive infinity makes the first candidate always taken.
            double DistanceProcheA = double.PositiveInfinity;
            foreach (IDesignFace element in FaceintermA)
            {
                var X = element.Shape.ProjectPoint(PointAResfait);
                var X2 = X.Point.Vector - PointAResfait.Vector;
                var distance = X2.Magnitude;
                if (distance < DistanceProcheA)
                {
                    DistanceProcheA = distance;
                    FaceProcheA = element;
                }
            }
            // No candidate means no neighbouring face matched the body's cross-section, so the
            // command stops without changing the model.
            if (FaceProcheA == null)
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }
            // FaceProcheA is added first so it becomes Selection[0] for the script below, with
            // body B's face as Selection[1].
            ListeFace.Add(FaceProcheA);


            //-----------------------------------------------------------------------
            // RECUPERATION DE LA FACE DE BODYB
            //-----------------------------------------------------------------------

            var FaceB2 = FaceB;

            // Body B repeats body A's steps: largest face, frame from its normal and longest edge,
            // body box, matching planar neighbours, then the face nearest to the picked point.
            var FacesActuelle2 = FaceB2.AdjacentFaces;

            // Création de la normale et de la tangente à la face dont le BoundingBox  est le plus gt
            var DirA3 = Direction.DirX;
            var DirB3 = Direction.DirY;
            var ArreteDeLaFaceActuelle2 = FaceB2.Edges;
            // selection de l'edge le plus long
            double LongueurArreteLaPlusGrande2 = 0;
            IDesignEdge ArreteLaPlusGrande2 = null;
            foreach (var element in ArreteDeLaFaceActuelle2)
            {
                var LongueurArreteActuelle = element.Shape.Length;
                if (LongueurArreteActuelle > LongueurArreteLaPlusGrande2)
                {
                    LongueurArreteLaPlusGrande2 = LongueurArreteActuelle;
                    ArreteLaPlusGrande2 = element;
                }
            }

            // calcul de la normale et la tangente (BoundingBox)
            if (FaceB2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
            {
                var Evaluate = FaceB2.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                DirA3 = Evaluate.Normal.UnitVector.Direction;
                if (ArreteLaPlusGrande2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                {
                    DirB3 = ArreteLaPlusGrande2.Shape.GetGeometry<Line>().Direction;
                }
                if (ArreteLaPlusGrande2.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                {
                    DirB3 = DirA3.ArbitraryPerpendicular;
                }
            }
            // test si dirA et dirB sont ok
            if (DirB3.IsPerpendicular(DirA3) == false)
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }

            // récupération du BoundingBox de la piece bodyB
            var FrameB = Frame.Create(Point.Origin, DirA3, DirB3);
            var BoxB = Matrix.CreateMapping(FrameB);
            var BoxAreterestransformé3 = bodyB.Shape.GetBoundingBox(BoxB.Inverse, true);
            List<double> ListeDoubleBodyB = new List<double>();
            ListeDoubleBodyB.Add(System.Math.Round(BoxAreterestransformé3.Size.X * 1000, 2));
            ListeDoubleBodyB.Add(System.Math.Round(BoxAreterestransformé3.Size.Y * 1000, 2));
            ListeDoubleBodyB.Add(System.Math.Round(BoxAreterestransformé3.Size.Z * 1000, 2));
            ListeDoubleBodyB.Sort();

            // boucle recuperation de la Face la "plus grande" du bodyB
            foreach (var element in FacesActuelle2)
            {
                if (element.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane") continue;
                var DirA4 = Direction.DirX;
                var DirB4 = Direction.DirY;
                // selection de l'edge le plus long
                var EdgeDeLaFace = element.Edges;
                double LongueurDeEdge = 0;
                IDesignEdge EdgeLaPlusGrande = null;
                foreach (var a in EdgeDeLaFace)
                {
                    var LongueurEdge = a.Shape.Length;
                    if (LongueurEdge > LongueurDeEdge)
                    {
                        LongueurDeEdge = LongueurEdge;
                        EdgeLaPlusGrande = a;
                    }
                }
                // calcul de la normale et la tangente (BoundingBox)
                if (element.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    var Evaluate = element.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    DirA4 = Evaluate.Normal.UnitVector.Direction;
                    if (EdgeLaPlusGrande.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        DirB4 = EdgeLaPlusGrande.Shape.GetGeometry<Line>().Direction;
                    }
                    if (EdgeLaPlusGrande.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        DirB4 = DirA4.ArbitraryPerpendicular;
                    }
                }
                // test si dirA et dirB sont ok
                if (DirB4.IsPerpendicular(DirA4) == false)
                {
                    MessageBox.Show("Vérifier la séléction");
                    return;
                }

                // récupération du BoundingBox de la face
                var Frame3 = Frame.Create(Point.Origin, DirA4, DirB4);
                var Box3 = Matrix.CreateMapping(Frame3);
                var BoxAreterestransformé4 = element.Shape.GetBoundingBox(Box3.Inverse, true);
                List<double> ListeDoubleFace2 = new List<double>();
                ListeDoubleFace2.Add(System.Math.Round(BoxAreterestransformé4.Size.X * 1000, 2));
                ListeDoubleFace2.Add(System.Math.Round(BoxAreterestransformé4.Size.Y * 1000, 2));
                ListeDoubleFace2.Add(System.Math.Round(BoxAreterestransformé4.Size.Z * 1000, 2));
                ListeDoubleFace2.Sort();

                // Matching uses body B's own sorted sizes, so the two bodies may have different
                // cross-sections.
                if (ListeDoubleBodyB[0] == ListeDoubleFace2[1] & ListeDoubleBodyB[1] == ListeDoubleFace2[2])
                {
                    // ajoute la face à intégré dans la liste de face
                    FaceintermB.Add(element);
                }
            }
            // finalement on identifie la face la plus proche dans la liste obtenue
            var PointBResfait = PointBSelection.Value;
            IDesignFace FaceProcheB = null;
            double DistanceProcheB = double.PositiveInfinity;
            foreach (IDesignFace element in FaceintermB)
            {
                var X = element.Shape.ProjectPoint(PointBResfait);
                var X2 = X.Point.Vector - PointBResfait.Vector;
                var distance = X2.Magnitude;
                if (distance < DistanceProcheB)
                {
                    DistanceProcheB = distance;
                    FaceProcheB = element;
                }
            }
            if (FaceProcheB == null)
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }
            ListeFace.Add(FaceProcheB);
            //-----------------------------------------------------------------------
            //-----------------------------------------------------------------------
            window.ActiveContext.Selection = ListeFace;

            //-----------------------------------------------------------------------
            // Création des split
            //-----------------------------------------------------------------------

            var OldDatum = part.DatumPlanes;
            var ListeDistumsDelete = new List<DatumPlane>();
            var ListeAnciensDatums = new List<DatumPlane>();


            // Snapshot of the existing datum planes; after the script runs, any plane missing from
            // this list is treated as the one it created.
            foreach (var element in OldDatum)
                ListeAnciensDatums.Add(element);

            var engine = ScriptEnvironment.GetOrCreate(false);
            var ListeFacesPourA = new List<SpaceClaim.Api.V22.Modeler.Face>();
            var ListeFacesPourB = new List<SpaceClaim.Api.V22.Modeler.Face>();
            ListeFacesPourA.Add(FaceProcheA.Master.Shape);
            ListeFacesPourB.Add(FaceProcheB.Master.Shape);
            // Each end face is pushed by half of its body's smallest dimension, converted back
            // from millimetres to metres. Example: a smallest size of 6.00 mm gives 6.00 * 0.001 /
            // 2 = 0.003 m.
            bodyA.Master.Shape.OffsetFaces(ListeFacesPourA, ListeDoubleBodyA[0] * 0.001 / 2);
            bodyB.Master.Shape.OffsetFaces(ListeFacesPourB, ListeDoubleBodyB[0] * 0.001 / 2);

            // Creates a datum plane from the two selected, now offset, end faces; success is
            // checked below through the datum list rather than through verif.
            var verif = engine.RunCommand("result = DatumPlaneCreator.Create(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]) + Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1]), True, None)");

            //----------------------------------------------------------------------

            var copy1 = bodyA.Master.Shape.Copy();
            var copy2 = bodyB.Master.Shape.Copy();

            var A = bodyA.TransformToMaster;

            var B = bodyB.TransformToMaster;

            // The inverse of TransformToMaster maps each master-space copy into the space of its
            // selected occurrence, where the datum plane was built from the selected faces.
            var A2 = bodyA.TransformToMaster.Inverse;

            var B2 = bodyB.TransformToMaster.Inverse;

            copy1.Transform(A2);

            copy2.Transform(B2);

            //-----------------------------------------------------------------------
            // Récupération du plan de coupe créé précédemment
            //-----------------------------------------------------------------------

            var NewDatum = part.DatumPlanes;
            // Any datum plane missing from the snapshot is new; the first such plane is used for
            // the split and deleted at the end.
            foreach (var element in NewDatum)
                if (!ListeAnciensDatums.Contains(element))
                    ListeDistumsDelete.Add(element);
            // With no new plane, the offsets are reversed by the same amounts negated, so both
            // bodies return to their earlier size before the command stops.
            if (ListeDistumsDelete.Count == 0)
            {
                bodyA.Master.Shape.OffsetFaces(ListeFacesPourA, -ListeDoubleBodyA[0] * 0.001 / 2);
                bodyB.Master.Shape.OffsetFaces(ListeFacesPourB, -ListeDoubleBodyB[0] * 0.001 / 2);
                MessageBox.Show("Vérifier la séléction");
                return;
            }

            //-----------------------------------------------------------------------
            // Split
            //-----------------------------------------------------------------------

            copy1.Split(ListeDistumsDelete[0].Shape.Geometry, null);
            // Both copies are split by the geometry of the same plane, so their cut faces lie on
            // one common plane.
            copy2.Split(ListeDistumsDelete[0].Shape.Geometry, null);


            // SeparatePieces returns one body for each disconnected piece left by the split.
            var PieceDeCopy1 = copy1.SeparatePieces();
            var PieceDeCopy2 = copy2.SeparatePieces();

            //-----------------------------------------------------------------------
            // Copie du split le plus grand
            //-----------------------------------------------------------------------


            // ordre decroissant

            Dictionary<Body, double> dictionaryBodyA = new Dictionary<Body, double>();
            // Pieces are ranked by volume, largest first; only the largest is kept, and every
            // smaller piece on the other side of the plane is dropped.
            foreach (var element in PieceDeCopy1)
            {
                dictionaryBodyA.Add(element, (element.Volume));
            }
            var PieceDeBodyAOrdered = dictionaryBodyA.OrderByDescending(entry => entry.Value);
            var ListePieceDeBodyA = new List<Body>();
            foreach (var element in PieceDeBodyAOrdered)
                ListePieceDeBodyA.Add(element.Key);

            // TransformToMaster brings the kept piece back into master space before it is placed
            // in the master part.
            ListePieceDeBodyA[0].Transform(A);

            // The replacement goes into the master of the component that owned the original, or
            // into the main part when there was none, and takes the original's name and layer; the
            // original is deleted only afterward.
            var FinalBody = DesignBody.Create(componentA != null ? componentA.Content.Master : part, bodyA.Name, ListePieceDeBodyA[0]); //partcollection.master (1 part seulement)

            FinalBody.Layer = bodyA.Master.Layer;

            ((IDeletable)bodyA).Delete();


            // même chose pour le bodyB en ordre décroissant


            Dictionary<Body, double> dictionaryBodyB = new Dictionary<Body, double>();
            // Body B follows the same ranking, transform back with B, creation in its owning part
            // and deletion of the original, after which the datum plane created by the script is
            // deleted.
            foreach (var element in PieceDeCopy2)
            {
                dictionaryBodyB.Add(element, (element.Volume));
            }
            var PieceDeBodyBOrdered = dictionaryBodyB.OrderByDescending(entry => entry.Value);
            var ListePieceDeBodyB = new List<Body>();
            foreach (var element in PieceDeBodyBOrdered)
                ListePieceDeBodyB.Add(element.Key);

            ListePieceDeBodyB[0].Transform(B);

            var FinalBody2 = DesignBody.Create(componentB != null ? componentB.Content.Master : part, bodyB.Name, ListePieceDeBodyB[0]);
            FinalBody2.Layer = bodyB.Master.Layer;

            ((IDeletable)bodyB).Delete();


            ((DocObject)ListeDistumsDelete[0]).Delete();
        }
        /// <summary>
        /// Returns the design faces selected in the active window, or an empty array when no window
        /// is open, so a caller gets an empty collection instead of null.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                var window = Window.ActiveWindow;
                return window != null ? window.ActiveContext.GetSelection<IDesignFace>() : new IDesignFace[0];
            }
        }
    }
}
