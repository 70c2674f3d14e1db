using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Display;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using TrimmedCurve = SpaceClaim.Api.V22.Geometry.ITrimmedCurve;
using PointUV = SpaceClaim.Api.V22.Geometry.PointUV;
using Color = System.Drawing.Color;
using System.Windows.Forms;
using Cryptlex;


namespace SpaceClaim.Api.V22.Examples
{
    class ProfilPlacementTubeBasCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.ProfilPlacementTubeBAs";

        public ProfilPlacementTubeBasCapsule() : base(CommandName, Examples.Properties.Resources.ProfilPlacementGaucheCentreText, Properties.Resources.PlacementProfilTubeBas, Examples.Properties.Resources.ProfilPlacementGaucheCentreHint) { }
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false; //dans false
        }

        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                var isGenuinResult = LexActivator.IsLicenseGenuine();
                var isGenuinTrialResult = LexActivator.IsTrialGenuine();

                if (isGenuinResult == 0 || isGenuinTrialResult == 0)
                {
                    string message = "License is activated: " + isGenuinResult;
                    command.IsEnabled = SelectedComponent.Count == 1;
                }
                else
                {
                    string message1 = "License is not activated: " + isGenuinResult;
                    command.IsEnabled = false;
                }

            }
            catch (LexActivatorException ex)
            {
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(message);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {

            ProfilMove();

        }

        private static void ProfilMove()
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;

            Document doc = Window.ActiveWindow.Document;

            Part mainPart = doc.MainPart; //Récupère le part Principale



            foreach (IComponent iComponent in SelectedComponent) //Boucle sur les composants sélectionnés
            {
                if (iComponent == null)
                {
                    continue;
                }

                Matrix saveContextMatrix = iComponent.Master.Placement;

                //Récupère la position du tube

                ICollection<IDesignBody> bodies = iComponent.Content.Bodies; //Récupère les body du composant choisi
                double longCurve = 0; //Initialise la longueur des curves à 0
                IDesignEdge longEdge = null;

                Point origin = Point.Origin;
                List<double> listLength = new List<double> { };


                Frame frame = Frame.World;
                Direction direction = Direction.DirX;
                Direction sndDirection = Direction.DirY;

                foreach (IDesignBody body in bodies) //Boucle sur les body (généralement il n'y en a qu'un)
                {
                    if (body == null)
                    {
                        continue;
                    }
                    ICollection<IDesignEdge> edges = body.Edges; //Récupère les lignes

                    //Test les lignes / edges, repère la plus longue et la stock en tant que référence
                    foreach (IDesignEdge line in edges)
                    {
                        double curveLength = line.Shape.Length;
                        if (curveLength > longCurve)
                        {
                            longCurve = curveLength;
                            longEdge = line;
                        }
                    }

                    ICollection<IDesignFace> faces = body.Faces; //Récupère la surface des tubes, utilisé uniquement pour vérifier que c'est un tube

                    //Test les surfaces / faces, repère la plus large et la stock en tant que référence
                    double surfaceLength = 0;
                    IDesignFace longFace = null;      
                    foreach (IDesignFace face in faces)
                    {
                        double areaSurface = face.Shape.Area;
                        if (areaSurface > surfaceLength)
                        {
                            surfaceLength = areaSurface;
                            longFace = face;
                        }
                    }

                    if (longFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                    {
                        MessageBox.Show("Cet outil ne fonctionne que sur les tubes rond");
                        return;
                    }
                    if (longFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
                    {
                        Line axisLine = longFace.Shape.GetGeometry<Cylinder>().Axis;
                        direction = axisLine.Direction;
                        sndDirection = direction.ArbitraryPerpendicular;
                    } 

                    frame = Frame.Create(origin, direction, sndDirection); //Crée un Frame à partir de ces lignes

                    Matrix rotation = Matrix.CreateMapping(frame);

                    Box boundingBox = body.Shape.GetBoundingBox(rotation.Inverse, true); //Calcul la Bounding box du body dont la rotation à été retiré afin d'avoir les longueurs X,Y et Z

                    //Caclul la largeur du tube, trie par ordres les longueurs quelque soit l'ordre de création afin de multiplier par le premier chiffre les longueurs en Y et Z du tube
                    listLength.Add(boundingBox.Size.X);
                    listLength.Add(boundingBox.Size.Y);
                    listLength.Add(boundingBox.Size.Z);
                    listLength.Sort();
                    
                }


                
                Direction frameDirZ = frame.DirZ;
                Vector vectorZ = frameDirZ.UnitVector;

                if (listLength.Count == 0)
                {
                    continue;
                }

                double longueurScaleX = listLength[0];
                double longueurScaleY = listLength[1];



                double hauteurProfil = longueurScaleX / 2;



                //Supprime la position actuelle
                iComponent.Transform(saveContextMatrix.Inverse);

                //Assigne la position au tube
                iComponent.Transform(Matrix.CreateTranslation(Vector.Create(vectorZ.X * hauteurProfil, vectorZ.Y * hauteurProfil, vectorZ.Z * hauteurProfil)));


            }
        }
        private static ICollection<IDesignFace> SelectedFace //Fonction qui récupère la sélection
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null) return window.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }
        }
        private static ICollection<IComponent> SelectedComponent //Fonction qui récupère la sélection
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null) return window.ActiveContext.GetSelection<IComponent>();
                return new IComponent[0];
            }
        }
    }
}
