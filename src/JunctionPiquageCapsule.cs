/*
 * Defines a SpaceClaim command that cuts matching tenons and mortises where two cylindrical faces
 * meet. OnUpdate enables the button when a LexActivator license query reports success. OnExecute
 * reads the two selected faces and the point picked on the first one. It finds the nearest edge of
 * that face and the smaller face next to it, then builds two closed arc-and-segment profiles on
 * that face. It extrudes them and, in a loop, places rotated copies around the edge axis, adding
 * tenon bodies to the first face's part and subtracting mortise bodies from the second body,
 * before deleting the temporary datums and coordinate systems it created.
 */
using System;
using System.Collections.Generic;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Modeler;
using System.Windows.Forms;
using System.Drawing;
using SpaceClaim.Api.V22.Geometry;
using Cryptlex;
using System.Linq;
using System.Security.Policy;
using System.Security.Cryptography;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule whose base constructor supplies the command name, label, icon and hint from
    /// resources; the host calls OnInitialize, OnUpdate and OnExecute.
    /// </summary>
    class JunctionPiquageCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.JunctionPiquage";

        public JunctionPiquageCapsule() : base(CommandName, "Piquage", Resources.JunctionPiquage, Resources.ProfilConnectHint) { }

        /// <summary>
        /// Starts disabled so the button cannot run before OnUpdate has performed the license
        /// check.
        /// </summary>
        protected override void OnInitialize(Command command) => command.IsEnabled = false;

        protected override void OnUpdate(Command command)
        {
            // Disabled first so that the failing branch and the catch below both leave the command
            // unavailable.
            command.IsEnabled = false;
            try
            {
                // Product data and id are set before the two queries so they report on this
                // product; the id is registered with user-level permission.
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int isGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();
                // LexActivator returns 0 for a successful check, so the command is enabled when
                // either the full license check or the trial check passes.
                if (isGenuine == 0 || isTrialGenuine == 0)
                {
                   string output1 = "License is activated: "+ isGenuine;
                   
                    command.IsEnabled = true;

                }
                else
                {
                    string output2 = "License is not activated: " + isGenuine;

                    command.IsEnabled = false;

                }
            }
            catch (LexActivatorException ex)
            {
                // The library error code and message are shown to the user, and the command stays
                // disabled from the earlier assignment.
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(message);
            }
        }


        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part mainPart = window.Document.MainPart;

// Paramètres
double diameter = 0.015; // Diamètre du tenon principal (exemple en mètres)
// Tenons are spaced evenly around the axis; with 2, rotationAngle is about 3.1416 rad, so the
// second tenon sits half a turn from the first.
int nombreTenons = 2; // Nombre total de tenons
// Added only to the tenon extrusion length, so tenon and mortise depths differ by this amount.
double jeu = 0.001; // Jeu entre les tenons (exemple en mètres)
// Widens the mortise profile: half of it is added to the diameter before that width is converted
// to an angle.
double jeu2 = 0.001;

// Vérification des sélections
var selection = window.ActiveContext.Selection;
// Copies the selection into a list so its first two entries can be indexed; selection order
// decides which face gets tenons and which gets mortises.
List<IDocObject> selectionList = new List<IDocObject>();
foreach (IDocObject objet in selection)
{
selectionList.Add(objet); // Ajoute chaque objet à la liste 
}
// Needs at least two entries, and the first two must be faces; anything selected after them is
// ignored.
if (selectionList.Count < 2 || !(selectionList[0] is IDesignFace) || !(selectionList[1] is IDesignFace))
{
    MessageBox.Show("Sélectionner deux faces cylindriques");
    return;
}
    IDesignFace pFace = selectionList[0] as IDesignFace;
    IDesignFace cFace = selectionList[1] as IDesignFace;

    // Parent is the design body holding each face; its Master gives the body in master-part space
    // and the part that owns it, and the new tenon and mortise bodies are added to those parts.
    IDesignBody ipFace = pFace.Parent;
    IDesignBody icFace = cFace.Parent;

    Body PBodygeo = ipFace.Master.Shape;
    Body CBodygeo = icFace.Master.Shape;

    Part newPartTenon = ipFace.Master.Parent;
    Part newPartMortaise = icFace.Master.Parent;


// The geometry type is compared by class name, so only faces whose surface is a Cylinder pass.
if (pFace.Shape.Geometry.GetType().Name != "Cylinder")
{
    MessageBox.Show("La sélection 1 doit être une face cylindrique");
    return;
}
else if (cFace.Shape.Geometry.GetType().Name != "Cylinder")
{
    MessageBox.Show("La sélection 2 doit être une face cylindrique");
    return;
}

            // Selection du point sélectionné
            if (!Window.ActiveWindow.ActiveContext.GetSelectionPoint(pFace).HasValue)
            {
                MessageBox.Show("Sélectionner deux faces cylindriques");
                return;
            }
            // The pick location on the first face decides which of its edges, and so which end of
            // the cylinder, receives the joint.
            SpaceClaim.Api.V22.Geometry.Point point = Window.ActiveWindow.ActiveContext.GetSelectionPoint(pFace).Value;

            // Chercher l'arête la plus proche du point
            IDesignEdge nearestEdge = null;
double minDistance = double.PositiveInfinity;

// Projects the picked point onto each bounding edge and keeps the closest; on equal distances the
// first edge found wins because the comparison is strict.
foreach (IDesignEdge edge in pFace.Edges)
{
    CurveEvaluation projection = edge.Shape.ProjectPoint(point);
    double distance = (projection.Point.Vector - point.Vector).Magnitude;

    if (distance < minDistance)
    {
        minDistance = distance;
        nearestEdge = edge;
    }
}

        IDesignEdge edgeNodal = nearestEdge;
            // Récupérer les deux faces adjacentes à l'arête
            ICollection<IDesignFace> faces = edgeNodal.Faces;
List<double> faceAreas = new List<double>();
IDesignFace faceOut = null;
double minimalArea = double.PositiveInfinity;
// The edge borders the picked cylinder face and the face next to it; the smaller of these by area
// is taken as the face the profiles are drawn on.
foreach (IDesignFace face in faces)
{
    double area = face.Shape.Area;
    if (area < minimalArea)
    {
        minimalArea = area;
        faceOut = face;
    }
}
            // Recuperation arête externe face minimale  
            IDesignEdge[] edgesOut = faceOut.Edges.ToArray();

            
            ITrimmedCurve curve1 = null;
            ITrimmedCurve curve2 = null;
            ITrimmedCurve curveA = null;
            ITrimmedCurve curveB = null;
            ITrimmedCurve curve3 = null;
            ITrimmedCurve curve4 = null;
            ITrimmedCurve curve3Bis = null;
            ITrimmedCurve curve4Bis = null;

            
            // Circle curve on external face
            double studArcLegth = edgesOut[0].Shape.Length;
            // The tenon width is turned into an angle, diameter / radius, in radians. With radius
            // 0.03, angle = 0.015 / 0.03 = 0.5, so the outer arcs span −0.25 to 0.25.
            double radius = pFace.Shape.GetGeometry<Cylinder>().Radius;
            double angle = (diameter/radius);
            // Mortise arcs use the width diameter + jeu2/2. With radius 0.03 that gives 0.0155 /
            // 0.03 ≈ 0.5167, spanning about ±0.258, slightly wider than the tenon arcs.
            double studAngle2 = (diameter +jeu2/2)/ radius;
            double studAngleInMin = -0.5 * studAngle2; // -50%
            double studAngleInMax = 0.5 * studAngle2; // +50%
            double studAngleOutMin = -0.5*angle;
            double studAngleOutMax =0.5*angle;
            // Both edges of the end face must be circles; the same parameter interval on each
            // gives two arcs at the same angular position.
            if (edgesOut[0].Shape.Geometry.GetType().Name == "Circle")
            {
                Curve curveOut = edgesOut[0].Master.Shape.Geometry as Curve;
                curve1 = CurveSegment.Create(curveOut, Interval.Create(studAngleOutMin, studAngleOutMax));
            }
            if (edgesOut[1].Shape.Geometry.GetType().Name == "Circle")
            {
                Curve curveOut = edgesOut[1].Master.Shape.Geometry as Curve;
                curve2 = CurveSegment.Create(curveOut, Interval.Create(studAngleOutMin, studAngleOutMax));
            }
            if (curve1 == null || curve2 == null)
            {
                MessageBox.Show("Les arêtes extérieures doivent être des cercles");
                return;
            }
            //Assignation distance extremité curve01  et curve1
            if ((curve1.StartPoint - curve2.StartPoint).Magnitude > (curve1.StartPoint - curve2.EndPoint).Magnitude)
            {
                CurveSegment reverseCurve1 = curve1.CreateReversedCopy() as CurveSegment;
                curveA = CurveSegment.Create(reverseCurve1.StartPoint, curve2.StartPoint);
                curveB = CurveSegment.Create(reverseCurve1.EndPoint, curve2.EndPoint);

            }
            if ((curve1.StartPoint - curve2.StartPoint).Magnitude < (curve1.StartPoint - curve2.EndPoint).Magnitude)
            {
                curveA = CurveSegment.Create(curve1.StartPoint, curve2.StartPoint);
                curveB = CurveSegment.Create(curve1.EndPoint, curve2.EndPoint);

            }

            // Circle curves with clearance on external face
            if (edgesOut[0].Shape.Geometry.GetType().Name == "Circle")
            {
                Curve curveOut = edgesOut[0].Master.Shape.Geometry as Curve;
                curve3 = CurveSegment.Create(curveOut, Interval.Create(studAngleInMin, studAngleInMax), true);
            }
            if (edgesOut[1].Shape.Geometry.GetType().Name == "Circle")
            {
                Curve curveOut = edgesOut[1].Master.Shape.Geometry as Curve;
                curve4 = CurveSegment.Create(curveOut, Interval.Create(studAngleInMin, studAngleInMax), true);
            }


            //Assignation distance extremité curve3  et curve4

            if ((curve3.StartPoint - curve4.StartPoint).Magnitude > (curve3.StartPoint - curve4.EndPoint).Magnitude)
            {
                CurveSegment reverseCurve2 = curve3.CreateReversedCopy() as CurveSegment;
                curve3Bis = CurveSegment.Create(reverseCurve2.StartPoint, curve4.StartPoint);
                curve4Bis = CurveSegment.Create(reverseCurve2.EndPoint, curve4.EndPoint);

            }


            if ((curve3.StartPoint - curve4.StartPoint).Magnitude < (curve3.StartPoint - curve4.EndPoint).Magnitude)
            {
                curve3Bis = CurveSegment.Create(curve3.StartPoint, curve4.StartPoint);
                curve4Bis = CurveSegment.Create(curve3.EndPoint, curve4.EndPoint);

            }



            // Recuperer la face ou le tenon serra soustrait
            ICollection<IDesignFace> cFaces = cFace.Parent.Faces;

   double distanceCFace = Double.PositiveInfinity;
            List<double> eFaceA  = new List<double>();
            double epsilon = 0.01;
            ITrimmedSurface pFaceST = faceOut.Shape;
            ITrimmedSurface cFaceST = cFace.Shape;

            // The orientation of the end-face surface picks the extrusion direction for both
            // profiles. Traced with jeu: when it is not reversed, the tenon is −0.009 and the
            // mortise −0.01; when it is reversed, they are 0.011 and 0.01.
            bool pFaceSTnormalOut = pFaceST.IsReversed;
            bool cFaceSTnormalOut = cFaceST.IsReversed;
            double decalageP = 0;
            double decalageC = 0;
            
            // INcrément


            if (pFaceSTnormalOut == false)
            {
                decalageP = -epsilon;
                decalageC = - epsilon;
            }
            if (pFaceSTnormalOut == true)
            {
                decalageP = epsilon;
                decalageC = epsilon;
            }

            // Liste curves
            List<ITrimmedCurve> profilP = new  List<ITrimmedCurve>() ;
            List<ITrimmedCurve> profilC = new List<ITrimmedCurve>();
            // profilP holds the tenon loop (outer arcs plus joining segments), and profilC holds
            // the wider mortise loop.
            profilP.Add(curve1);
            profilP.Add(curve2);
            profilP.Add(curveA);
            profilP.Add(curveB);
            profilC.Add(curve3);
            profilC.Add(curve4);
            profilC.Add(curve3Bis);
            profilC.Add(curve4Bis);

            // Trouver les matrices de transfo
            IComponent cmpP = selectionList[0].GetAncestor<Component>();
            IComponent cmpC = selectionList[1].GetAncestor<Component>();
            if (cmpP == null || cmpC == null)
            {
                MessageBox.Show("Les faces doivent appartenir à des composants");
                return;
            }

            ICollection<ICoordinateSystem> cmpPCS = cmpP.Content.CoordinateSystems;
            ICollection<ICoordinateSystem> cmpCCS = cmpC.Content.CoordinateSystems;
            if (cmpPCS.Count == 0 || cmpCCS.Count == 0)
            {
                MessageBox.Show("Chaque composant doit contenir un système de coordonnées");
                return;
            }
            // csFrame holds every frame of the first component followed by those of the second, so
            // nbFrameP is the index of the second component's first frame.
            List<Frame> csFrame = new List<Frame>();
            List<CoordinateSystem> csTemp = new List<CoordinateSystem>();

            foreach (ICoordinateSystem cs in cmpPCS)
            {
                csFrame.Add(cs.Frame);
                // Temporary coordinate systems are created in each component's master and gathered
                // in csTemp so they can all be deleted at the end.
                csTemp.Add(CoordinateSystem.Create(cmpP.Content.Master, "coord1",cs.Frame));
            }
            int nbFrameP = csFrame.Count;

            CoordinateSystem cSCint = null;
            foreach (ICoordinateSystem cs in cmpCCS) 
            {
                csFrame.Add(cs.Frame);
              cSCint =   CoordinateSystem.Create(cmpC.Content.Master, "coord2",cs.Frame);
              csTemp.Add(cSCint);
               
            }

            // Calcul des matrices à appliquer pour le passage d'un R.P à l'autre
            Matrix tMatrixP = Matrix.CreateMapping(csFrame[0]); // Transformation csP master => csP global
            Matrix tMatrixC = Matrix.CreateMapping(csFrame[nbFrameP]); // Transformation csC master => csC global
            Matrix TMatrixPsafe = cmpP.TransformToMaster; // Save the original placement
            // Master placements of both components; the tenon-side plane and the mortise-side
            // geometry are mapped through their inverses.
            Matrix tMatrix2 = cmpP.Master.Placement;
            Matrix tMatrix3 = cmpC.Master.Placement;

            // Extruder profiles
            Plane plan1 = faceOut.Shape.GetGeometry<Plane>();

            // The end face must be planar; a datum plane in the tenon part carries its geometry,
            // moved by the inverse of the first component's placement so that the profiles are
            // built in that part's space.
            DatumPlane planDatum = DatumPlane.Create(newPartTenon, "monplan",  plan1);
            planDatum.Transform(tMatrix2.Inverse);
           
            // Both profiles share the same plane, so both extrusions start from the same end face.
            Profile P1 = new Profile(planDatum.Shape.Geometry, profilP);
            Profile P2 = new Profile(planDatum.Shape.Geometry, profilC);



            SpaceClaim.Api.V22.Modeler.Body body1 = SpaceClaim.Api.V22.Modeler.Body.ExtrudeProfile(P1, decalageP + jeu);
          SpaceClaim.Api.V22.Modeler.Body body2 = SpaceClaim.Api.V22.Modeler.Body.ExtrudeProfile(P2,  decalageC  );
           // The mortise body is mapped by the first coordinate-system transform and then by the
           // inverse of the second component's placement, which places it in the mortise part at
           // the joint position.
           body2.Transform(tMatrixP);
            body2.Transform(tMatrix3.Inverse); 
            

            // Creation des axes dde rotation tenon et trou
            Line dirTenon = nearestEdge.Shape.GetGeometry<Circle>().Axis;
            DatumLine dLineT = DatumLine.Create(mainPart, "AxeTenon", dirTenon);
            dLineT.Transform(tMatrixP.Inverse);

            DatumLine dLineM = DatumLine.Create(newPartMortaise, "AxeMortaise", dirTenon);
            dLineM.Transform(tMatrix3.Inverse); // Sinon le tenon ne sera pas créer au même endroit que la mortaise

            // Angle de rotation entre deux tenons
            double rotationAngle = (6.28319/nombreTenons);

            SpaceClaim.Api.V22.Modeler.Body newBody2 = null;
            SpaceClaim.Api.V22.Modeler.Body newBodyM1 = null;
            // A surface body from the second face's cylinder, bounded by its UV box, is added to
            // the tenon part, and a copy is subtracted from the first body's master shape.
            SpaceClaim.Api.V22.Modeler.Body newBodyMBis = SpaceClaim.Api.V22.Modeler.Body.CreateSurfaceBody(cFace.Master.Shape.Geometry,cFace.Master.Shape.BoxUV);
            DesignBody designBodyS = DesignBody.Create(ipFace.Master.Parent, "CylinderSurface", newBodyMBis);
            ipFace.Master.Shape.Subtract(new[] { newBodyMBis.Copy() });


            // Multiplier les tenons et les fusionner avec l'objet de Base, soustraire aux cylindres extérieures.
            List<SpaceClaim.Api.V22.Modeler.Body> numTenon = new List<SpaceClaim.Api.V22.Modeler.Body>();
            // Each pass adds the current body1 and body2 as new bodies, then rotates the originals
            // by rotationAngle. The first copies therefore sit at the start position and each
            // later one a step further round. Each mortise copy is also subtracted from the second
            // body.
            foreach (int i in Enumerable.Range(1, nombreTenons))
{

    Matrix curberRotation = Matrix.CreateRotation(dLineT.Shape.GetGeometry<Line>(), rotationAngle);
                Matrix curberRotation1 = Matrix.CreateRotation(dLineM.Shape.GetGeometry<Line>(), rotationAngle);

                newBody2 = body1.Copy();
        DesignBody newBodyT1= DesignBody.Create(newPartTenon, "tenon", newBody2);
             body1.Transform(curberRotation);

        newBodyM1 = body2.Copy();
        DesignBody newBodyM = DesignBody.Create(newPartMortaise, "mortaise", newBodyM1);
         body2.Transform(curberRotation1);
                CBodygeo.Subtract(new[] { newBodyM1.Copy() });
        
        // Tenon copies are collected here and united with the first body in one call after the
        // loop.
        numTenon.Add(newBody2.Copy());

    }

           ipFace.Master.Shape.Unite(numTenon);
          // Clean objects
             dLineT.Delete();
             dLineM.Delete();
            planDatum.Delete();
            foreach (CoordinateSystem tempCs in csTemp)
                tempCs.Delete();

        }


/// <summary>
/// Returns the face selection of the active window, or an empty array when no window is open, so
/// callers never receive null.
/// </summary>
private static ICollection<IDesignFace> SelectedFace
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
