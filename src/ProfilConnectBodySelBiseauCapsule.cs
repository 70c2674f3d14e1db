/*
 * The mitre (biseau) button of the square-profile tool guide, beside ProfilConnectBodySelDroit.
 * The user selects one face on each of the two profiles, as for the straight connection. For each
 * profile the command finds the end face to cut: a planar face of the body whose normal lies along
 * the profile (the direction of the longest edge of the selected face), the one nearest to the
 * pick point (or, when the selection carries no pick point, to the other selected face). As in
 * ProfilConnectBiseauBody, both ends are then lengthened so that they overlap, the copies of the
 * bodies are split by the mitre plane and the bigger piece of each replaces its body. The mitre
 * plane is the plane of the points at the same distance past both end faces, computed here
 * instead of by a script datum plane.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cryptlex;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// CommandCapsule for a Command that joins two selected profiles with a mitre.
    /// </summary>
    class ProfilConnectBodySelBiseauCapsule : CommandCapsule
    {

        /// <summary>
        /// Command name.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilConnectBodySelBiseau";

        /// <summary>
        /// Creates a new instance of the command.
        /// </summary>
        public ProfilConnectBodySelBiseauCapsule()
            : base(CommandName,
                Resources.ProfilConnectBodySelBiseauText,
                Resources.ProfilConnectBiseau,
                Resources.ProfilConnectBodySelBiseauHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
           // license
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                if (isLicenseGenuine == LexStatusCodes.LA_OK || isTrialGenuine == LexStatusCodes.LA_OK)
                {
                    string displayText = "License is activated: " + isLicenseGenuine;

                    command.IsEnabled = true;
                }
                else
                {
                    string displayText = "License is not activated: " + isLicenseGenuine;

                    command.IsEnabled = false;
                }

            }
            catch (LexActivatorException ex)
            {
                string displayText = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(displayText);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            Window win = Window.ActiveWindow;
            if (win == null)
                return;

            // les deux faces sélectionnées, une sur chaque profil
            List<IDesignFace> facesSel = new List<IDesignFace>();
            foreach (IDocObject selecObj in win.ActiveContext.Selection)
            {
                IDesignFace faceSel = selecObj as IDesignFace;
                if (faceSel != null)
                    facesSel.Add(faceSel);
            }
            if (facesSel.Count != 2)
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }

            IDesignBody[] bodies = new IDesignBody[2];
            Direction[] axes = new Direction[2];
            for (int i = 0; i < 2; i++)
            {
                bodies[i] = facesSel[i].GetAncestor<IDesignBody>();
                Direction? axe = GetProfilDirection(facesSel[i]);
                if (bodies[i] == null || !axe.HasValue)
                {
                    MessageBox.Show("Vérifier la séléction");
                    return;
                }
                axes[i] = axe.Value;
            }
            if (bodies[0] == bodies[1])
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }

            // face d'extrémité de chaque profil, sa normale extérieure et un point
            IDesignFace[] facesExt = new IDesignFace[2];
            Direction[] normals = new Direction[2];
            Point[] points = new Point[2];
            double largeur = 0;
            for (int i = 0; i < 2; i++)
            {
                Point? pickPoint = win.ActiveContext.GetSelectionPoint(facesSel[i]);
                Point reference = pickPoint.HasValue ? pickPoint.Value : facesSel[1 - i].Shape.GetBoundingBox(Matrix.Identity, true).Center;

                facesExt[i] = GetEndFace(bodies[i], axes[i], reference);
                if (facesExt[i] == null)
                {
                    MessageBox.Show("Vérifier la séléction");
                    return;
                }

                SurfaceEvaluation eval = facesExt[i].Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                points[i] = eval.Point;
                normals[i] = eval.Normal.UnitVector.Direction;
                Point centre = bodies[i].Shape.GetBoundingBox(Matrix.Identity, true).Center;
                Vector versFace = points[i].Vector - centre.Vector;
                if (versFace.X * normals[i].X + versFace.Y * normals[i].Y + versFace.Z * normals[i].Z < 0)
                {
                    normals[i] = -normals[i];
                }

                // largeur de la section du profil
                Frame frameProfil = Frame.Create(Point.Origin, axes[i], axes[i].ArbitraryPerpendicular);
                Box boxProfil = bodies[i].Shape.GetBoundingBox(Matrix.CreateMapping(frameProfil).Inverse, true);
                List<double> dimensionProfil = new List<double>() { boxProfil.Size.X, boxProfil.Size.Y, boxProfil.Size.Z };
                dimensionProfil.Sort();
                largeur = Math.Max(largeur, dimensionProfil[1]);
            }

            // angle entre les deux profils
            double angle = AddInHelper.AngleBetween(normals[0], normals[1]);
            if (angle < Math.PI / 180)
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }

            // plan de coupe : points à même distance au-delà des deux faces d'extrémité
            double mx = normals[0].X - normals[1].X;
            double my = normals[0].Y - normals[1].Y;
            double mz = normals[0].Z - normals[1].Z;
            double c = points[0].X * normals[0].X + points[0].Y * normals[0].Y + points[0].Z * normals[0].Z
                     - points[1].X * normals[1].X - points[1].Y * normals[1].Y - points[1].Z * normals[1].Z;
            double t = c / (mx * mx + my * my + mz * mz);
            Direction normalCoupe = Direction.Create(mx, my, mz);
            Direction dirX = normalCoupe.ArbitraryPerpendicular;
            Plane planCoupe = Plane.Create(Frame.Create(Point.Create(t * mx, t * my, t * mz), dirX, Direction.Cross(normalCoupe, dirX)));

            // allongement des extrémités pour que les profils se recouvrent
            double allongement = largeur / (2 * Math.Tan(angle / 2)) + largeur / 2;
            for (int i = 0; i < 2; i++)
            {
                Face faceCouper = facesExt[i].Master.Shape;
                List<Face> listeFaceCouper = new List<Face>();
                listeFaceCouper.Add(faceCouper);
                faceCouper.Body.OffsetFaces(listeFaceCouper, allongement);
            }

            // coupe et remplacement de chaque corps par son plus grand morceau
            for (int i = 0; i < 2; i++)
            {
                IDesignBody body = bodies[i];
                Matrix versMaster = body.TransformToMaster;
                Body copie = body.Master.Shape.Copy();
                copie.Transform(versMaster.Inverse);
                copie.Split(planCoupe, null);

                Body plusGrand = copie.SeparatePieces().OrderByDescending(piece => piece.Volume).First();
                plusGrand.Transform(versMaster);

                DesignBody corps = DesignBody.Create(body.Master.GetAncestor<Part>(), body.Master.Name, plusGrand);
                corps.Layer = body.Master.Layer;
                body.Master.Delete();
            }

            // vidage de la liste
            win.ActiveContext.Selection = null;
        }

        /// <summary>
        /// The direction of the profile: the direction of the longest edge of a planar selected
        /// face, as in ProfilConnectBodySelDroit; null when the face does not give one.
        /// </summary>
        private static Direction? GetProfilDirection(IDesignFace faceSel)
        {
            if (!(faceSel.Shape.Geometry is Plane))
                return null;

            double buffLongArrete = 0;
            IDesignEdge edgeLong = null;
            foreach (IDesignEdge edge in faceSel.Edges)
            {
                double longuEdge = edge.Shape.Length;
                if (longuEdge > buffLongArrete)
                {
                    buffLongArrete = longuEdge;
                    edgeLong = edge;
                }
            }
            if (edgeLong == null || !(edgeLong.Shape.Geometry is Line))
                return null;

            return edgeLong.Shape.GetGeometry<Line>().Direction;
        }

        /// <summary>
        /// The planar face of the body whose normal lies along the profile and which is the
        /// nearest to the reference point, or null.
        /// </summary>
        private static IDesignFace GetEndFace(IDesignBody body, Direction direction, Point reference)
        {
            IDesignFace faceExt = null;
            double distancePoint = Double.PositiveInfinity;
            foreach (IDesignFace face in body.Faces)
            {
                if (!(face.Shape.Geometry is Plane))
                    continue;

                // normale parallèle (dans un sens ou l'autre) à la direction du profil
                Direction normal = face.Shape.Geometry.Evaluate(PointUV.Create(0, 0)).Normal.UnitVector.Direction;
                double cosinus = normal.X * direction.X + normal.Y * direction.Y + normal.Z * direction.Z;
                if (Math.Abs(cosinus) < 1 - 1e-6)
                    continue;

                SurfaceEvaluation projection = face.Shape.ProjectPoint(reference);
                double distBuffer = (projection.Point.Vector - reference.Vector).Magnitude;
                if (distBuffer < distancePoint)
                {
                    distancePoint = distBuffer;
                    faceExt = face;
                }
            }
            return faceExt;
        }
    }
}
