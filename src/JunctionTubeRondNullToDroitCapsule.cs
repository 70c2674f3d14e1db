/*
 * Joins two bodies with straight cuts, based on two selected faces, and is enabled only while a
 * Cryptlex license or trial reports as genuine. For each face it builds a frame whose X axis is
 * the face normal and whose Y axis follows the face's longest straight edge. It then measures the
 * owning body's bounding box in that frame. The first face is offset outward by half of its body's
 * middle box dimension, and the second face inward by half of its own body's middle dimension.
 * Both faces are then tagged with "coupe" values DroiteLong and DroiteCourt.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using Point = SpaceClaim.Api.V22.Geometry.Point;


using Cryptlex;


namespace SpaceClaim.Api.V22.Examples
{
    class JunctionTubeRondNullToDroitCapsule : CommandCapsule
    {
        /// <summary>
        /// Command identifier under which SpaceClaim registers this capsule.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.JunctionTubeRondNullToDroit";
        public JunctionTubeRondNullToDroitCapsule()
            : base(CommandName, Properties.Resources.ProfilConnectDroitBodyText,
                Properties.Resources.ProfilConnectDroitBody, Properties.Resources.ProfilConnectDroitBodyHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled until OnUpdate has checked the license and the selection.
            command.IsEnabled = false;
        }

        /// <summary>
        /// The license is checked again on every UI refresh. Because IsEnabled is cleared first, a
        /// LexActivatorException leaves the command disabled after its message is shown.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            // Disable the command by default
            command.IsEnabled = false;

            try
            {
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int IsLicenseGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int IsTrialGenuine = Cryptlex.LexActivator.IsTrialGenuine();

                if (IsLicenseGenuine == LexStatusCodes.LA_OK || IsTrialGenuine == LexStatusCodes.LA_OK)
                {
                    string Dsf = "License is activated: " + IsLicenseGenuine;
                    // Only the count is checked here. OnExecute confirms that both items are
                    // faces.
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;
                }
                else
                {
                    string Dsf = "License is not activated: " + IsLicenseGenuine;
                    command.IsEnabled = false;
                }
            }
            catch (Cryptlex.LexActivatorException ex)
            {
                // handle the exception

                string eret = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(eret);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            Debug.Assert(part != null, "part != null");
            ICollection<IDocObject> docObjects = window.ActiveContext.Selection;
            List<IDocObject> SelectedObjects = new List<IDocObject>();
            foreach (IDocObject docObject in docObjects) SelectedObjects.Add(docObject);

            IComponent componentPremier = SelectedObjects[0].GetAncestor<IComponent>();
            IComponent componentSecond = SelectedObjects[1].GetAncestor<IComponent>();
            Matrix trInversePremier = componentPremier != null ? componentPremier.Master.Placement : Matrix.Identity;
            Matrix trInverseSecond = componentSecond != null ? componentSecond.Master.Placement : Matrix.Identity;

            IDesignFace premierFace = SelectedObjects[0] as IDesignFace;
            IDesignFace secondFace = SelectedObjects[1] as IDesignFace;
            // Either selected item not being a face stops the command with a message, before any
            // change.
            if (premierFace == null || secondFace == null)
            {
                MessageBox.Show("Vérifier la sélection");
                return;
            }
            IDesignBody premierBody = premierFace.Parent;
            IDesignBody secondBody = secondFace.Parent;

            Matrix translatePremier = premierBody.TransformToMaster;
            Matrix translateSecond = secondBody.TransformToMaster;


            Direction X, Y;
            X = Direction.DirX;
            Y = Direction.DirY;

            ICollection<IDesignEdge> premierFaceEdges = premierFace.Edges;
            ICollection<IDocObject> edgestodelete1 = new List<IDocObject>();
            ICollection<IDocObject> edgestodelete2 = new List<IDocObject>();
            List<IDocObject> edgestodelete = new List<IDocObject>();

            double lenghtedge1 = 0;
            IDesignEdge longestEdge1 = null;

            // Picks the longest edge of the first face. The comparison is strict, so the first of
            // several equal-length edges is kept.
            foreach (IDesignEdge iedge in premierFaceEdges)
            {
                double length = iedge.Shape.Length;

                if (length > lenghtedge1)
                {
                    lenghtedge1 = length;
                    longestEdge1 = iedge;
                }
            }




            // The face type is recognised by its ToString text. If the face is not a plane, X and
            // Y stay at DirX and DirY.
            if (premierFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
            {
                SurfaceEvaluation surfaceEvaluation = (premierFace.Shape.Geometry as Plane).Evaluate(PointUV.Create(0, 0));
                Point point = surfaceEvaluation.Point;
                // X is the face normal. Y is the direction of the longest edge when that edge is a
                // Line, and otherwise any direction perpendicular to X.
                X = surfaceEvaluation.Normal.UnitVector.Direction;
                if ((longestEdge1.Shape.Geometry as Curve).ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                {
                    Line line1 = longestEdge1.Shape.GetGeometry<Line>();
                    Y = line1.Direction;
                }

                if ((longestEdge1.Shape.Geometry as Curve).ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                {
                    Y = X.ArbitraryPerpendicular;
                }
            }


            // A straight edge of a planar face lies in its plane and so is perpendicular to the
            // normal. If this test fails, only a message is shown and no body is changed.
            if (!(Y.IsPerpendicular(X)))
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la sélection");
            }

            else
            {
                Frame frame = Frame.Create(Point.Origin, X, Y);
                Matrix trans = Matrix.CreateMapping(frame);
                // The box is measured with the inverse of the frame mapping, so its sizes follow
                // the frame's axes instead of world axes.
                Box box = premierBody.Shape.GetBoundingBox(trans.Inverse, true);

                List<double> briques = new List<double>();
                // Sizes are converted to millimetres and rounded to two decimals before sorting.
                briques.Add(Math.Round(box.Size.X * 1000, 2));
                briques.Add(Math.Round(box.Size.Y * 1000, 2));
                briques.Add(Math.Round(box.Size.Z * 1000, 2));

                // After the ascending sort, briques[1] is the middle dimension. For example, sizes
                // 0.04, 0.02 and 1.2 give 20, 40 and 1200, so the middle value is 40.
                briques.Sort();
                // faire offset

                Direction X1, Y1;
                X1 = Direction.DirX;
                Y1 = Direction.DirY;

                ICollection<IDesignEdge> secondFaceEdges = secondFace.Edges;
                double lenghtedge2 = 0;
                IDesignEdge longestEdge2 = null;

                // The second face gets the same longest-edge search and frame construction as the
                // first.
                foreach (IDesignEdge iedge in secondFaceEdges)
                {
                    double length = iedge.Shape.Length;

                    if (length > lenghtedge2)
                    {
                        lenghtedge2 = length;
                        longestEdge2 = iedge;
                    }
                }




                if (secondFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    SurfaceEvaluation surfaceEvaluation = (secondFace.Shape.Geometry as Plane).Evaluate(PointUV.Create(0, 0));

                    X1 = surfaceEvaluation.Normal.UnitVector.Direction;

                    if ((longestEdge2.Shape.Geometry as Curve).ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        Line line2 = longestEdge2.Shape.GetGeometry<Line>();
                        Y1 = line2.Direction;
                    }

                    if ((longestEdge2.Shape.Geometry as Curve).ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        Y1 = X1.ArbitraryPerpendicular;
                    }
                }


                if (!(Y1.IsPerpendicular(X1)))
                {
                    System.Windows.Forms.MessageBox.Show("Vérifier la séléction");
                }

                else
                {
                    Frame frame1 = Frame.Create(Point.Origin, X1, Y1);
                    Matrix trans1 = Matrix.CreateMapping(frame1);
                    Box box1 = secondBody.Shape.GetBoundingBox(trans1.Inverse, true);

                    List<double> briques1 = new List<double>();
                    briques1.Add(Math.Round(box1.Size.X * 1000, 2));
                    briques1.Add(Math.Round(box1.Size.Y * 1000, 2));
                    briques1.Add(Math.Round(box1.Size.Z * 1000, 2));

                    briques1.Sort();


                    List<Face> listPremierFaceToOffset = new List<Face>();
                    List<Face> listSecondFaceToOffset = new List<Face>();

                    listPremierFaceToOffset.Add(premierFace.Master.Shape);
                    listSecondFaceToOffset.Add(secondFace.Master.Shape);

                    // The value goes back to model units and is halved: 40 × 0.001 / 2 = 0.02. The
                    // first face moves by +0.02, while the second face gets the negative of its
                    // own half-dimension.
                    premierBody.Master.Shape.OffsetFaces(listPremierFaceToOffset, (briques[1] * 0.001) / 2);
                    secondBody.Master.Shape.OffsetFaces(listSecondFaceToOffset, -(briques1[1] * 0.001) / 2);


                    // These tags let other junction commands spot faces that have already been
                    // cut.
                    premierFace.Master.SetTextAttribute("coupe", "DroiteLong");
                    secondFace.Master.SetTextAttribute("coupe", "DroiteCourt");

                    // Clearing the selection makes the next OnUpdate disable the command.
                    Window.ActiveWindow.ActiveContext.Selection = null;
                }
            }
        }

        /// <summary>
        /// Returns the faces in the active window's selection, or an empty array when there is no
        /// active window.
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
