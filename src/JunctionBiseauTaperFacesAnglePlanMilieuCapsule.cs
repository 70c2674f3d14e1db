using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;



namespace SpaceClaim.Api.V22.Examples
{
    internal class JunctionBiseauTaperFacesAnglePlanMilieuCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.JunctionBiseauTaperFacesAnglePlanMilieu";

        public JunctionBiseauTaperFacesAnglePlanMilieuCapsule()
            : base(CommandName, "JunctionBiseauTaperFacesAngle",
                Properties.Resources.ProfilConnectBiseau,
                Properties.Resources.ProfilConnectBiseauHint)
        {
        }

        // Occurs the first time the command is added to the user interface, before OnUpdate.
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        // Occurs each time the Environment tab is activated.
        protected override void OnUpdate(Command command)
        {
           
            command.IsEnabled = false;

            //Verification de la licence
            try
            {
                // Feed the machine-readable Product Version Object
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                // Feed the product id
                Cryptlex.LexActivator.SetProductId(
                    "YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int isGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int isTrialGenuine = Cryptlex.LexActivator.IsTrialGenuine();

                if (isGenuine == 0 || isTrialGenuine == 0)
                {
                    String licenseGenuineMessage = "License is activated: " + isGenuine;
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;
                }
                else
                {
                    String licenseGenuineMessage = "License is not activated: " + isGenuine;
                    command.IsEnabled = false;
                }
            }
            catch (Cryptlex.LexActivatorException exception)
            {
                String message =
                    "Error code: " + exception.Code + " Error message: " + exception.Message;
                MessageBox.Show(message);
            }


        }

        // Occurs when the command is clicked.
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            var wpf = Window.ActiveWindow;

            //Element racine
            var part = wpf.Document.MainPart;
            Debug.Assert(part != null, "part != null");

            //Acces à la sélection du document
            var nodeselection = wpf.ActiveContext.Selection;

            //Création des tableaux d'éléments pour pouvoir récupérer le master des faces
            List<IDocObject> collectiondesfaces = new List<IDocObject>();
            List<IDocObject> collecdesmasters = new List<IDocObject>();

            foreach (IDocObject s in nodeselection)
            {
                collectiondesfaces.Add(s);
            }
            
            
           

            //récupération du master:

            var facepourgauche1 = collectiondesfaces[0] as IDesignFace;
            var facepourdroite1 = collectiondesfaces[1] as IDesignFace;
            if (facepourgauche1 == null || facepourdroite1 == null)
                return;

       // récupération du parent des faces
            var bodycompgauche = facepourgauche1.Parent;
            var bodycompdroite = facepourdroite1.Parent;


       //Récupération du composant

            var compgauche = collectiondesfaces[0].GetAncestor<IComponent>();
            var compdroite = collectiondesfaces[1].GetAncestor<IComponent>();


            //Evaluation des faces:
            
            // partie gauche
            var reversedgauche = (facepourgauche1.Shape).IsReversed;
            var evaluationFaceGauche = (facepourgauche1.Shape.Geometry).Evaluate(PointUV.Create(0, 0));
            var directionNormaleFaceGauche = evaluationFaceGauche.Normal.UnitVector.Direction;
            
            //partie droite
            var inversedaroite = (facepourdroite1.Shape).IsReversed;
            var evaluationFaceDroite = (facepourdroite1.Shape.Geometry).Evaluate(PointUV.Create(0, 0));
            var directionNormalFaceDroite = evaluationFaceDroite.Normal.UnitVector.Direction;
            
            


            //Calcul de l'angle: il faut recupérer l'angle entre les 2 faces et le diviser en 2
            // L'angle tap faces est par rapport à l'axe du plan donc il faut l'étalonner en fonction de l'angle entre les 2 faces

            var angledegauche = AddInHelper.AngleBetween(directionNormaleFaceGauche, directionNormalFaceDroite);
            // on récupère l'angle en degres:
            var angleendegres = angledegauche * 180 / Math.PI;

            if (angledegauche > Math.PI / 2)
            {
                angledegauche = Math.PI - angledegauche;
            }

            var intersectionplanedroitegauche = AddInHelper.IntersectPlanes(facepourgauche1.Shape.GetGeometry<Plane>(),
                                                                            facepourdroite1.Shape.GetGeometry<Plane>() );
            // On crée un axe de création de plan:
            DatumLine.Create(part, "monaxe", intersectionplanedroitegauche);

            //Creation des listes de faces
            List<Face> collecfaceleft = new List<Face>();
            List<Face> collecfaceright = new List<Face>();

//Creue un déport de face 
            collecfaceleft.Add(facepourgauche1.Master.Shape);
            collecfaceright.Add(facepourdroite1.Master.Shape);

// decale legerement les cotes en vue de la creation du plan
            bodycompgauche.Master.Shape.OffsetFaces(collecfaceleft, -0.01);
            bodycompdroite.Master.Shape.OffsetFaces(collecfaceright, -0.01);
            
            
            //création du plan median:
            var framespoint = Frame.Create(intersectionplanedroitegauche.Origin, intersectionplanedroitegauche.Direction,
                Geometry.Direction.Create(directionNormaleFaceGauche.X + directionNormalFaceDroite.X,
                                          directionNormaleFaceGauche.Y + directionNormalFaceDroite.Y,
                                          directionNormaleFaceGauche.Z + directionNormalFaceDroite.Z));
            var planepourmedian = Plane.Create(framespoint);

            // Verification du bon calcul du cross !
            var definitionDirection =Geometry.Direction.Cross(directionNormaleFaceGauche, directionNormalFaceDroite);
            
            //on calcule le cross composante par composante dans le create 
            var cross2 = Vector.Create(
                        directionNormaleFaceGauche.Y * directionNormalFaceDroite.Z - directionNormaleFaceGauche.Z * directionNormalFaceDroite.Y,
                        directionNormaleFaceGauche.Z * directionNormalFaceDroite.X - directionNormaleFaceGauche.X * directionNormalFaceDroite.Z,
                        directionNormaleFaceGauche.X * directionNormalFaceDroite.Y - directionNormaleFaceGauche.Y * directionNormalFaceDroite.X);
        
            //on le transforme en direction avec un unit vector dans creation de la ligne:
            var direction2 = Geometry.Direction.Create(cross2.X, cross2.Y, cross2.Z);
            
            //Second produit normal:
            var vecteur2= Vector.Create(
                (directionNormaleFaceGauche.X+directionNormalFaceDroite.X)/2,
                (directionNormaleFaceGauche.Y+directionNormalFaceDroite.Y)/2,
                (directionNormaleFaceGauche.Z+directionNormalFaceDroite.Z)/2);
            
            var direction = Geometry.Direction.Create(vecteur2.X, vecteur2.Y, vecteur2.Z);
            
            
            DatumLine.Create(part, "cross", Line.Create(intersectionplanedroitegauche.Origin, definitionDirection));
            DatumLine.Create(part, "vector", Line.Create(intersectionplanedroitegauche.Origin, direction2));
            DatumLine.Create(part, "vector1", Line.Create(intersectionplanedroitegauche.Origin, direction));
            
            // Creation de la ligne de séparation
            
            var intersection1 = facepourgauche1.Shape.Geometry.IntersectSurface(facepourdroite1.Shape.Geometry);
            ICollection<ITrimmedCurve> collectionintersections = intersection1.Curves;
            DesignCurve designcurve1 = null;
            
            foreach (ITrimmedCurve iTrimmedCurve in collectionintersections)
            {
                designcurve1 = DesignCurve.Create(part, iTrimmedCurve);
            }
            
           // Creation du plan median: 

           DatumPlane.Create(part, "plan median", planepourmedian);
           //ressert à mettre les faces dans leurs positions d'origine
            bodycompgauche.Master.Shape.OffsetFaces(collecfaceleft, 0.01);
            bodycompdroite.Master.Shape.OffsetFaces(collecfaceright, 0.01);


            //On recrée un grand plan pour obtenir la bonne distance entre les faces
            var intersection = facepourgauche1.Shape.Geometry.IntersectSurface(facepourdroite1.Shape.Geometry);
            ICollection<ITrimmedCurve> collectionintersections1 = intersection.Curves;
            DesignCurve designcurve2 = null;
            foreach (ITrimmedCurve inteseccion in collectionintersections1)
            {
                designcurve2 = DesignCurve.Create(part, inteseccion);
            }
            
            List<Geometry.Point> pointsPourlePlan = new List<Geometry.Point>();
            pointsPourlePlan.Add(designcurve1.Shape.StartPoint);
            pointsPourlePlan.Add(designcurve2.Shape.StartPoint);
            pointsPourlePlan.Add(designcurve2.Shape.EndPoint);

            Plane planepourleok = null;

            bool reussite = AddInHelper.TryCreatePlaneFromPoints(pointsPourlePlan, out planepourleok);
            DatumPlane.Create(part, "plan median", planepourleok);

            // Appliquer le biseau sur les 2 faces selectionnées:
            
            bodycompgauche.Original.Master.Shape.TaperFaces(collecfaceleft, planepourleok, -angledegauche / 2);
            bodycompdroite.Original.Master.Shape.TaperFaces(collecfaceright, planepourleok, -angledegauche / 2);

        

            // Ajout d'un texte attribut sur les faces sélectionnées pour SpaceClaim
            facepourgauche1.Master.SetTextAttribute("coupe", "Biseau");
            facepourdroite1.Master.SetTextAttribute("coupe", "Biseau");



            // Mise a jour SpaceClaim pour eviter de sélectionner lesg faces  uns aux autres
           wpf.ActiveContext.Selection = null;


        }

        // Returns the selected component of each body in the main part
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                return window != null ? window.ActiveContext.GetSelection<IDesignFace>() : new IDesignFace[0];
            }
        }
    }
}
