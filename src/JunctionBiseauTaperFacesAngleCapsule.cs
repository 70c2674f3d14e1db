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
    internal class JunctionBiseauTaperFacesAngleCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.JunctionBiseauTaperFacesAngle";

        public JunctionBiseauTaperFacesAngleCapsule()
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

            if (angleendegres > 90)
            {
                angleendegres = 180 - angleendegres;
                angledegauche = angleendegres / 180 * Math.PI;
            }


            // Choisir l'ensemble des faces du composants et faire une boucle On cherche une face qui n'a pas de texte attribue
            // si qui a la bonne distance, on l'a prend

            IDesignFace cote1 = null;
            IDesignFace cote2 = null;

            double distanceMaxiGauche = 0;
            List<double> distFromLeftArray = new List<double>();
            
            foreach (IDesignFace f in bodycompgauche.Faces)
            {
                if ((f.Shape.Geometry).GetType().Name != "Plane")
                {
                    continue; 
                }
                if (f.Master.TryGetTextAttribute("coupe", out var gaucherefuse))
                {
                    continue;
                }

                
                var gauchedistance = f.Shape.GetClosestSeparation(facepourdroite1.Shape).Distance;

                if (gauchedistance > distanceMaxiGauche)
                {
                    distanceMaxiGauche = gauchedistance;
                    cote1 = f;
                }

                distFromLeftArray.Add(gauchedistance);
            }
            
            distFromLeftArray.Sort();
            distFromLeftArray.Reverse();

            double distanceMaxiDroite = 0;
            foreach (IDesignFace f in bodycompdroite.Faces)
            {
                if ((f.Shape.Geometry).GetType().Name != "Plane")
                {
                    continue; 
                }
                if (f.Master.TryGetTextAttribute("coupe", out var gaucherefuse))
                {
                    continue;
                }
                
                var droitedistance = f.Shape.GetClosestSeparation(facepourgauche1.Shape).Distance;

                if (droitedistance > distanceMaxiDroite)
                {
                    distanceMaxiDroite = droitedistance;
                    cote2 = f;
                }
            }
            
            if (cote1 == null || cote2 == null)
                return;

            cote1.Master.SetColor(null, Color.Black);
            cote2.Master.SetColor(null, Color.Black);

// Creation de la liste de la face dans la liste
            List<Face> collecfaceleft = new List<Face>();
            List<Face> collecfaceright = new List<Face>();

            // selection des composants dont on veut connecter les faces (attention on prend les composants de base et pas un master)
            collecfaceleft.Add(facepourgauche1.Master.Shape);
            collecfaceright.Add(facepourdroite1.Master.Shape);
            

            bodycompgauche.Original.Master.Shape.TaperFaces(collecfaceleft, cote1.Master.Shape.GetGeometry<Plane>(), -angledegauche / 2);
            bodycompdroite.Original.Master.Shape.TaperFaces(collecfaceright, cote2.Master.Shape.GetGeometry<Plane>(), -angledegauche / 2);

            // vu qu'on n'a plus de decoul on n'a plus besoin d'effectuer un translate sur les faces (on effectue un rapprochement des faces
            // uniquement sur l'écart entre les faces modifiées avec les Biseaux

            var distancerecup =  facepourgauche1.Shape.GetClosestSeparation(facepourdroite1.Shape).Distance;
            
            bodycompgauche.Master.Shape.OffsetFaces(collecfaceleft, distancerecup/2);
            bodycompdroite.Master.Shape.OffsetFaces(collecfaceright, distancerecup/2);

            // Ajout d'un texte attribut sur les faces sélectionnées
            facepourgauche1.Master.SetTextAttribute("coupe", "Biseau");
            facepourdroite1.Master.SetTextAttribute("coupe", "Biseau");

// Mise a jour SpaceClaim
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
