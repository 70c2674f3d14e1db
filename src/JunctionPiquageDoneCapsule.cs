/*
 * Adds a "Done" command that builds the tenon and mortise bodies for a junction between two pipes.
 * OnInitialize starts it disabled, and OnUpdate turns it on only while the licensing library
 * reports a genuine license or trial. OnExecute needs two cylindrical faces picked in order: first
 * the piercing pipe, then the pierced pipe. It finds the edge of the first face nearest the pick
 * point and builds datum planes along the first pipe's axis. It then measures the wall thickness,
 * draws two annular-sector outlines and extrudes them into a "tenon" body in the first part and a
 * "mortaise" body in the second.
 */
using Cryptlex;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Vector = SpaceClaim.Api.V22.Geometry.Vector;

namespace SpaceClaim.Api.V22.Examples
{
    class JunctionPiquageDoneCapsule : CommandCapsule
    {
        /// <summary>
        /// Registers under the same command name as CommandName, so the two strings must stay
        /// identical for lookups by the constant to find this command.
        /// </summary>
        public JunctionPiquageDoneCapsule()
            : base(
            "Weldments_v25r1.JunctionPiquageDone",
            "Done",
            Resources.JunctionPiquage,
            Resources.ProfilConnectHint)
        { }

        public const string CommandName = "Weldments_v25r1.JunctionPiquageDone";

        protected override void OnInitialize(Command command)
        {
            // Starts disabled so the button cannot run before OnUpdate has checked the license.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            Debug.WriteLine("DEBUT DU UPDATE -------------------------------------");

            // Disabling first means a LexActivatorException leaves the command disabled, because
            // the catch block never re-enables it.
            command.IsEnabled = false;
            try
            {
                //injection of the product data into the Activator object
                LexActivator.SetProductData("<PRODUCT_DATA>");

                //setting the product id into the Activator object
                LexActivator.SetProductId("<PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                // Check if the license or the trial is genuine
                int error = LexActivator.IsLicenseGenuine();
                int trialerror2 = LexActivator.IsTrialGenuine();
                // Either check passing is enough: a genuine trial enables the command even when
                // the license check fails. The logged text carries only the license code.
                if (error == LexActivator.LA_OK || trialerror2 == LexActivator.LA_OK)
                {
                    // Display human readable message
                    string msg = "License is activated: " + error;
                    Debug.WriteLine(msg);

                    command.IsEnabled = true;
                }
                else
                {
                    string msg = "License is not activated: " + error;
                    Debug.WriteLine(msg);

                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                string msg = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(msg);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part mainPart = window.Document.MainPart;
            double tailleGap = 0.015;
            int nbTenon = 2;
            double hauteurTenon = 0;
            double taillePas = 0.001;
            // Copies the selection into a list so the first two picks can be read by index; pick
            // order decides which pipe pierces and which is pierced.
            ICollection<IDocObject> refe = window.ActiveContext.Selection;
            List<IDocObject> boucle = new List<IDocObject>();
            foreach (IDocObject sel in refe)
            {
                boucle.Add(sel);
            }
            // Fewer than two picks, or a first or second pick that is not a face, ends the command
            // silently before anything is created.
            if (boucle.Count < 2 || !(boucle[0] is IDesignFace) || !(boucle[1] is IDesignFace))
                return;
            IDesignFace faceTuyauPercant = boucle[0] as IDesignFace;
            IDesignFace faceTuyauPercé = boucle[1] as IDesignFace;
            IDesignBody corpsFaceTuyauPercant = faceTuyauPercant.Parent;
            IDesignBody corpsFaceTuyauPercé = faceTuyauPercé.Parent;
            // Geometry is read from the masters and created in the master parts, so results land
            // in the part definitions rather than in one occurrence's space.
            Body MasterTuyauPercant = corpsFaceTuyauPercant.Master.Shape;
            Body MasterTuyauPercé = corpsFaceTuyauPercé.Master.Shape;
            Part partiePercant = corpsFaceTuyauPercant.Master.Parent;
            Part partiePercé = corpsFaceTuyauPercé.Master.Parent;

            double epaisseurFace = 0;


            // The pick point on the first face is needed to choose the edge nearest to where the
            // user clicked; without it nothing is built.
            if (!Window.ActiveWindow.ActiveContext.GetSelectionPoint(faceTuyauPercant).HasValue)
                return;
            SpaceClaim.Api.V22.Geometry.Point selectionPoint1 = Window.ActiveWindow.ActiveContext.GetSelectionPoint(faceTuyauPercant).Value;
            IDesignEdge arretBon = null;
            double DistanceMinArret = double.PositiveInfinity;

            //algorithme de bouclage sur les edges pour trouver l'edge la plus proche du point selectionné sur le premier cylindre

            ICollection<IDesignEdge> edges1 = faceTuyauPercant.Edges;
            double distanceMinCentre = double.PositiveInfinity;
            double localOffset = 0;

            // Tests the runtime type name of the surface. A non-cylinder shows the message, and
            // the method then ends because all building happens in the final else.
            if (faceTuyauPercant.Shape.Geometry.GetType().Name != "Cylinder")
            {
                MessageBox.Show(@"La sélection 1 doit être une face cylindrique");
            }

            else if (faceTuyauPercé.Shape.Geometry.GetType().Name != "Cylinder")
            {
                MessageBox.Show(@"La sélection 2 doit être une face cylindrique");
            }

            else

            {

                // Projects the pick point onto every edge of the first face and keeps the one with
                // the smallest distance. On a tie, the earlier edge wins because the comparison is
                // strict.
                foreach (IDesignEdge edge1 in edges1)
                {
                    CurveEvaluation chh = edge1.Shape.ProjectPoint(selectionPoint1);
                    double projectionDistance = (chh.Point.Vector - selectionPoint1.Vector).Magnitude;
                    if (projectionDistance < DistanceMinArret)
                    {
                        DistanceMinArret = projectionDistance;
                        arretBon = edge1;
                    }
                }


                IDesignEdge edgeSelect = arretBon;
                // The start vertex of the chosen edge fixes where along the first pipe's axis the
                // profile plane sits.
                Point pointOrigineArret = edgeSelect.Master.Shape.StartVertex.Position;

                // plan1 passes through that vertex perpendicular to the axis. Intersecting it with
                // the axis gives a point on the axis, so plan2 is the same plane with its origin
                // on the axis. Circles drawn at PointUV.Origin on plan2 are therefore centred on
                // the first pipe.
                Plane plan1 = CreatePlane(pointOrigineArret, faceTuyauPercant.Master.Shape.GetGeometry<Cylinder>().Axis.Direction);
                Line lineInter = faceTuyauPercant.Master.Shape.GetGeometry<Cylinder>().Axis;
                Point pointInter = Point.Origin;
                plan1.TryIntersectLine(lineInter, out pointInter);
                Plane plan2 = CreatePlane(pointInter, faceTuyauPercant.Master.Shape.GetGeometry<Cylinder>().Axis.Direction);

                // plan3 passes through the origin of the second cylinder's frame, still
                // perpendicular to the first pipe's axis. It hosts the mortise outline.
                Plane plan3 = Plane.Create(Frame.Create(
                    faceTuyauPercé.Master.Shape.GetGeometry<Cylinder>().Frame.Origin,
                    faceTuyauPercant.Shape.GetGeometry<Cylinder>().Axis.Direction));

                Line lineInter2 = faceTuyauPercant.Master.Shape.GetGeometry<Cylinder>().Axis;

                // Reuses pointInter to find where the first pipe's axis meets plan3; plan4 is
                // built there with the same normal.
                plan3.TryIntersectLine(lineInter2, out pointInter);
                Plane plan4 = CreatePlane(pointInter, faceTuyauPercant.Shape.GetGeometry<Cylinder>().Axis.Direction);



                DatumPlane.Create(partiePercant, "plan", plan2);
                DatumPlane.Create(partiePercé, "plan2", plan3);
                DatumPlane.Create(partiePercé, "plan3", plan4);


                //-----




                //algorithme de boucle pour trouver des notions d'epaisseur par rapport à la face du premier cylindre
                ICollection<SpaceClaim.Api.V22.Modeler.Face> facesPercant = MasterTuyauPercant.Faces;
                foreach (SpaceClaim.Api.V22.Modeler.Face faceMasterPercant in facesPercant)
                {
                    // The selected face itself falls into this empty branch, so it is never
                    // measured against itself.
                    if (faceMasterPercant == faceTuyauPercant.Master.Shape)
                    { }

                    else if (faceMasterPercant.Geometry.GetType().Name != "Cylinder")
                    {
                        continue;

                    }
                    else if (faceMasterPercant.GetGeometry<Cylinder>().Axis.Direction.Equals(faceTuyauPercant.TransformToMaster * faceTuyauPercant.Shape.GetGeometry<Cylinder>().Axis.Direction))
                    {
                        epaisseurFace = faceMasterPercant.GetClosestSeparation(faceTuyauPercant.Master.Shape).Distance;
                    }
                }

                ICollection<IDesignFace> facesEdge = edgeSelect.Faces;
                List<double> distanceFaceEdge = new List<double>();
                IDesignFace faceSelectPlusPetite = null;
                double selectPlusPetite = double.PositiveInfinity;

            //algorithme de boucle pour trouver la face de plus petite aire parmi les faces de l'edge selectionnée

            foreach (IDesignFace faceEdge in facesEdge)
                {
                    double areaFace = faceEdge.Shape.Area;
                    if (areaFace < selectPlusPetite)
                    {
                        selectPlusPetite = areaFace;
                        faceSelectPlusPetite = faceEdge;
                    }
                }

                ICollection<IDesignEdge> edgesFaceSelect = faceSelectPlusPetite.Edges;
                IDesignEdge[] edgesList = edgesFaceSelect.ToArray();

                //algorithme de definition des surfaces profillé et toute la componentisation

                CurveSegment edgeSelectMaster = null;
                CurveSegment edgeSelectMaster2 = null;
                CurveSegment edgeSelectMasterDesign = null;

                CurveSegment edgeSelectMasterDesign2 = null;

                CurveSegment edgeSelectMaster3 = null;
                CurveSegment edgeSelectMaster4 = null;
                CurveSegment edgeSelectMasterDesign3 = null;

                CurveSegment edgeSelectMasterDesign4 = null;

                double radiusPercant = faceTuyauPercant.Shape.GetGeometry<Cylinder>().Radius;
                // Turns the gap length into an angle on the piercing pipe. For example, with
                // radius 0.05: 0.015/0.05 = 0.3 rad, so offsetAngle3 and offsetAngle4 are ±0.15
                // rad and the arc spans 0.3 × 0.05 = 0.015, the gap length.
                double angleTrapezeCorrectionMaxPercant = (tailleGap) / (radiusPercant);
                double angleTrapezeCorrectionMaxReelPercant = (tailleGap + taillePas / 2) / (radiusPercant);
                double offsetAngle1 = -0.5 * angleTrapezeCorrectionMaxReelPercant;
                double offsetAngle2 = 0.5 * angleTrapezeCorrectionMaxReelPercant;
                double offsetAngle3 = -0.5 * angleTrapezeCorrectionMaxPercant;
                double offsetAngle4 = 0.5 * angleTrapezeCorrectionMaxPercant;

                CircleProfile CercleCollecteur = new CircleProfile(plan2, radiusPercant, PointUV.Origin, 0);
                // The inner circle is smaller by the wall thickness. For example, 0.05 − 0.003 =
                // 0.047; with thickness 0 both circles coincide.
                CircleProfile CercleTuyauPercé = new CircleProfile(plan2, radiusPercant - epaisseurFace, PointUV.Origin, 0);

                CircleProfile CercleCollecteur2 = new CircleProfile(plan3, radiusPercant, PointUV.Origin, 0);
                CircleProfile CercleTuyauPercé2 = new CircleProfile(plan3, radiusPercant - epaisseurFace, PointUV.Origin, 0);


                ITrimmedCurve curveCollecteur = CercleCollecteur.Boundary.ToArray()[0] as ITrimmedCurve; //prend seulement la premiere valeur du tableau boundary pour recup le cercle, na pas d'importance car il n'y en a qu'un seul par nature

                ITrimmedCurve curveTuyauPercé = CercleTuyauPercé.Boundary.ToArray()[0] as ITrimmedCurve;

                ITrimmedCurve curveCollecteur2 = CercleCollecteur2.Boundary.ToArray()[0] as ITrimmedCurve; //prend seulement la premiere valeur du tableau boundary pour recup le cercle, na pas d'importance car il n'y en a qu'un seul par nature

                ITrimmedCurve curveTuyauPercé2 = CercleTuyauPercé2.Boundary.ToArray()[0] as ITrimmedCurve;

                // Both arcs use the same angular interval on concentric circles, so they cover the
                // same sector of the outer and inner walls.
                edgeSelectMaster = CurveSegment.Create(curveCollecteur.Geometry as Circle, Interval.Create(offsetAngle3, offsetAngle4));
                edgeSelectMaster2 = CurveSegment.Create(curveTuyauPercé.Geometry as Circle, Interval.Create(offsetAngle3, offsetAngle4));

                // Pairs each end of the outer arc with the nearer end of the inner arc, so the two
                // straight segments close the sector without crossing. The reversed copy swaps the
                // outer arc's ends for that pairing.
                if ((edgeSelectMaster.StartPoint - edgeSelectMaster2.StartPoint).Magnitude > (edgeSelectMaster.StartPoint - edgeSelectMaster2.EndPoint).Magnitude)
                {
                    CurveSegment edgeSelectMaster5 = edgeSelectMaster.CreateReversedCopy();
                    edgeSelectMasterDesign = CurveSegment.Create(edgeSelectMaster5.StartPoint, edgeSelectMaster2.StartPoint);
                    edgeSelectMasterDesign2 = CurveSegment.Create(edgeSelectMaster5.EndPoint, edgeSelectMaster2.EndPoint);


                }
                if ((edgeSelectMaster.StartPoint - edgeSelectMaster2.StartPoint).Magnitude < (edgeSelectMaster.StartPoint - edgeSelectMaster2.EndPoint).Magnitude)
                {
                    edgeSelectMasterDesign = CurveSegment.Create(edgeSelectMaster.StartPoint, edgeSelectMaster2.StartPoint);
                    edgeSelectMasterDesign2 = CurveSegment.Create(edgeSelectMaster.EndPoint, edgeSelectMaster2.EndPoint);
                }

                DesignCurve.Create(partiePercant, edgeSelectMaster);
                DesignCurve.Create(partiePercant, edgeSelectMaster2);
                DesignCurve.Create(partiePercant, edgeSelectMasterDesign);
                DesignCurve.Create(partiePercant, edgeSelectMasterDesign2);


                // Repeats the same sector construction on plan3 for the mortise side.
                edgeSelectMaster3 = CurveSegment.Create(curveCollecteur2.Geometry as Circle, Interval.Create(offsetAngle3, offsetAngle4));
                edgeSelectMaster4 = CurveSegment.Create(curveTuyauPercé2.Geometry as Circle, Interval.Create(offsetAngle3, offsetAngle4));

                if ((edgeSelectMaster3.StartPoint - edgeSelectMaster4.StartPoint).Magnitude > (edgeSelectMaster3.StartPoint - edgeSelectMaster4.EndPoint).Magnitude)
                {
                    CurveSegment edgeSelectMaster6 = edgeSelectMaster3.CreateReversedCopy();
                    edgeSelectMasterDesign3 = CurveSegment.Create(edgeSelectMaster6.StartPoint, edgeSelectMaster4.StartPoint);
                    edgeSelectMasterDesign4 = CurveSegment.Create(edgeSelectMaster6.EndPoint, edgeSelectMaster4.EndPoint);
                }
                if ((edgeSelectMaster3.StartPoint - edgeSelectMaster4.StartPoint).Magnitude < (edgeSelectMaster3.StartPoint - edgeSelectMaster4.EndPoint).Magnitude)
                {
                    edgeSelectMasterDesign3 = CurveSegment.Create(edgeSelectMaster3.StartPoint, edgeSelectMaster4.StartPoint);
                    edgeSelectMasterDesign4 = CurveSegment.Create(edgeSelectMaster3.EndPoint, edgeSelectMaster4.EndPoint);
                }


                ICollection<IDesignFace> facesCercle = faceTuyauPercé
                    .Parent.Faces;

                double distancePerceepaisseur = double.PositiveInfinity;
                List<double> distanceFaceCercle = new List<double>();
                double rayonPerce = faceTuyauPercé.Shape.GetGeometry<Cylinder>().Radius;
                ITrimmedSurface surfaceTronconne = faceSelectPlusPetite.Shape;
                ITrimmedSurface surfaceEntree = faceTuyauPercé.Shape;
                bool reverseTronconnage = surfaceTronconne.IsReversed;
                bool reverseEntree = surfaceEntree.IsReversed;
                double distanceLimitTrav = 0;
                double distanceLimitTrav2 = 0;
                // The extrusion depth is the pierced pipe's radius, signed by the orientation of
                // the smallest adjacent face: −radius when it is not reversed, +radius when it is.
                if (reverseTronconnage == false)
                {
                    distanceLimitTrav = -rayonPerce;
                    distanceLimitTrav2 = -rayonPerce;
                }

                if (reverseTronconnage == true)
                {
                    distanceLimitTrav = rayonPerce;
                    distanceLimitTrav2 = rayonPerce;
                }

                //fin de l'algo de selection

                List<ITrimmedCurve> curvesNorm1 = new List<ITrimmedCurve>();
                List<ITrimmedCurve> curvesNorm2 = new List<ITrimmedCurve>();

                curvesNorm1.Add(edgeSelectMaster as ITrimmedCurve);
                curvesNorm1.Add(edgeSelectMaster2 as ITrimmedCurve);
                curvesNorm1.Add(edgeSelectMasterDesign as ITrimmedCurve);
                curvesNorm1.Add(edgeSelectMasterDesign2 as ITrimmedCurve);
                curvesNorm2.Add(edgeSelectMaster3 as ITrimmedCurve);
                curvesNorm2.Add(edgeSelectMaster4 as ITrimmedCurve);
                curvesNorm2.Add(edgeSelectMasterDesign3 as ITrimmedCurve);
                curvesNorm2.Add(edgeSelectMasterDesign4 as ITrimmedCurve);


                // Both picked faces must sit inside components. Returning here happens after the
                // datum planes and design curves above have already been added to the parts.
                Component nb = boucle[0].GetAncestor<Component>();
                Component nb2 = boucle[1].GetAncestor<Component>();
                if (nb == null || nb2 == null)
                    return;
                ICollection<ICoordinateSystem> listFrame1 = nb.Content.CoordinateSystems;
                ICollection<ICoordinateSystem> listFrame2 = nb2.Content.CoordinateSystems;
                List<Frame> listFrame = new List<Frame>();
                CoordinateSystem globalCoord = null;
                // Each component needs at least one coordinate system. listFrame holds the first
                // component's systems, then the second's, so index 1 is the second component's
                // first system only when the first component has exactly one.
                if (listFrame1.Count == 0 || listFrame2.Count == 0)
                    return;

                foreach (ICoordinateSystem item in listFrame1)
                {
                    listFrame.Add(item.Frame);
                }
                foreach (ICoordinateSystem item2 in listFrame2)
                {
                    listFrame.Add(item2.Frame);
                }
                //commentaire utile: permet de detecter les frames entre chaques components designs afin de déterminer les rotation et translations requises
                Matrix transf1_1 = Matrix.CreateMapping(listFrame[0]);
                Matrix transf2_1 = Matrix.CreateMapping(listFrame[1]);

                Matrix transf1_4 = nb.Master.Placement;
                Matrix transf2_4 = nb2.Master.Placement;

                // Each profile is the closed outline of the two arcs and two connecting segments,
                // in the plane where those curves were drawn.
                Profile difProfile = new Profile(plan2, curvesNorm1);
                Profile difProfile2 = new Profile(plan3, curvesNorm2);

                foreach (ITrimmedCurve itc in curvesNorm1)
                {
                    DesignCurve.Create(partiePercant, itc);
                }

                foreach (ITrimmedCurve itc in curvesNorm2)
                {
                    DesignCurve.Create(partiePercé, itc);
                }


                // hauteurTenon is 0 here, so both bodies are extruded by the signed pierced
                // radius, e.g. −0.04 for a pierced pipe of radius 0.04 with a non-reversed face.
                Body bodyNormalise1 = Body.ExtrudeProfile(difProfile, distanceLimitTrav + hauteurTenon);
                Body bodyNormalise2 = Body.ExtrudeProfile(difProfile2, distanceLimitTrav2);


                Line axePercerMaster = faceTuyauPercant.Master.Shape.GetGeometry<Cylinder>().Axis;
                // Temporary datum lines along the first pipe's axis, one in each part, serve as
                // rotation axes and are deleted at the end of the command.
                DatumLine axeTapere = DatumLine.Create(partiePercant, "AxeTenon", axePercerMaster);
                DatumLine axePercerTapere = DatumLine.Create(partiePercé, "AxeMortaise", axePercerMaster);
                // 6.28319 approximates a full turn in radians; with nbTenon = 2 the step is about
                // 3.14 rad, half a turn.
                double angleRotationTenon = 6.28319 / (nbTenon);
                Body bodyNorm1 = null;
                Body bodyNorm2 = null;
                // The design bodies receive copies, leaving bodyNormalise1 and bodyNormalise2 as
                // separate bodies.
                bodyNorm1 = bodyNormalise1.Copy();
                bodyNorm2 = bodyNormalise2.Copy();
                DesignBody designBodyTenon = DesignBody.Create(partiePercant, "tenon", bodyNorm1);
                DesignBody designBodyTenon2 = DesignBody.Create(partiePercé, "mortaise", bodyNorm2);

                List<Body> boolean1 = new List<Body>();

                foreach (int z in Enumerable.Range(1, nbTenon))
                {
                    Matrix circularArray = Matrix.CreateRotation(axeTapere.Shape.GetGeometry<Line>(), angleRotationTenon);

                    Matrix circularArray2 = Matrix.CreateRotation(axePercerTapere.Shape.GetGeometry<Line>(), angleRotationTenon);

                    boolean1.Add(bodyNorm1);

                }
                // The count shown equals nbTenon, because each loop pass adds one entry.
                MessageBox.Show($@"mestenons : {boolean1.Count}");

                axeTapere.Delete();
                axePercerTapere.Delete();
            }
        }
        /// <summary>
        /// Builds a plane whose frame origin is the given point and whose normal is the given
        /// direction.
        /// </summary>
        static Plane CreatePlane(Point origin, Direction normal)
        {
            return Plane.Create(Frame.Create(origin, normal));
        }

        /// <summary>
        /// Returns an empty array instead of null when no window is active, so callers can iterate
        /// the result without a null check.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                return window != null ?
                    window.ActiveContext.GetSelection<IDesignFace>() :
                    new IDesignFace[0];
            }
        }
    }
}
