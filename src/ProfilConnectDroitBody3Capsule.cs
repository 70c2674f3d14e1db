/*
 * Implements a SpaceClaim command that takes two selected bodies and moves one face on each so
 * that the bodies meet in a straight cut. OnUpdate runs a Cryptlex license or trial check and
 * enables the command only when exactly two objects are selected. OnExecute builds a reference
 * frame on each body from its largest face and its longest edge. From the faces next to the
 * largest face, it keeps those as large as the body's cross-section, then picks the one nearest
 * the point where the user clicked. The distance to move is the largest gap between that face and
 * parallel faces of the other body. A "coupe" text attribute on each moved face records
 * "DroiteLong" or "DroiteCourt", and later runs read it to swap which body is long and which is
 * short. When the first body has no cross-section sized face, a separate path tapers and offsets
 * faces around each body's longest edge instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System.Linq;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Line = SpaceClaim.Api.V22.Geometry.Line;

using Arc = SpaceClaim.Api.V22.Geometry.Arc;
using SpaceClaim.Api.V22.UI;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Scripting;
using SpaceClaim.Api.V22.Model.Drawing;
using SpaceClaim.Api.V22.Display;
using System.Drawing.Imaging;



using Exception = System.Exception;
using TextAlignment = System.Drawing.StringAlignment;


using Cryptlex;


namespace SpaceClaim.Api.V22.Examples
{
    internal class ProfilConnectDroitBody3Capsule : CommandCapsule
    {
        /// <summary>
        /// Registers the command under the same identifier as CommandName, with its text, image and
        /// hint taken from the resources.
        /// </summary>
        public ProfilConnectDroitBody3Capsule()
            : base("Weldments_v25r1.ProfilConnectDroitBody3",
                  Properties.Resources.ProfilConnectDroitBodyText,
                  Properties.Resources.ProfilConnectDroitBody,
                  Properties.Resources.ProfilConnectDroitBodyHint)
        { }

        public const string CommandName = "Weldments_v25r1.ProfilConnectDroitBody3";

        /// <summary>
        /// Starts disabled; OnUpdate decides when the command becomes usable.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Disabled first, so a failed check or an exception in the try block leaves the
            // command off.
            command.IsEnabled = false;

            try

            {
                // The product data and id are set before the genuineness checks below, because
                // LexActivator needs them to find the license to verify.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);



                // Both checks run on every update; either a genuine license or a genuine trial is
                // enough.
                int licenseResult = LexActivator.IsLicenseGenuine();
                int trialResult = LexActivator.IsTrialGenuine();


                if (licenseResult == LexStatusCodes.LA_OK || trialResult == LexStatusCodes.LA_OK)
                {
                    string result = "License is activated: " + licenseResult.ToString();
                    // Exactly two selected objects are required, because OnExecute reads selection
                    // items 0 and 1 without checking the count.
                    command.IsEnabled = SpaceClaim.Api.V22.Window.ActiveWindow != null && SpaceClaim.Api.V22.Window.ActiveWindow.ActiveContext.Selection.Count == 2;
                }


                else
                {
                    string result = "License is not activated: " + licenseResult.ToString();
                    command.IsEnabled = false;
                }
            }

            catch (LexActivatorException ex)
            {
                // LexActivator errors are shown to the user, and IsEnabled keeps the false set
                // above.
                string result = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(result);
            }
        }

        #region Gestion Faces


        /// <summary>
        /// Returns the faces selected in the active window, or an empty array when no window is
        /// open, so callers never get null.
        /// </summary>
        static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window active = Window.ActiveWindow;
                if (active != null)
                    return active.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }
        }
        #endregion


        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)

        {
            // Assumes an active window exists, which OnUpdate made a condition for enabling the
            // command.
            Window active = Window.ActiveWindow;
            Part part = active.Document.MainPart;
            Debug.Assert(part != null, "part != null");
            ICollection<IDocObject> selection = active.ActiveContext.Selection;
            List<IDocObject> objetsSelectionnes = new List<IDocObject>();
            List<IDocObject> facesRetenues = new List<IDocObject>();

            // Copies the selection into a list so it can be indexed; the first item becomes
            // campsin and the second campsout.
            foreach (IDocObject docObj in selection) objetsSelectionnes.Add(docObj);
            IComponent component1 = objetsSelectionnes[0].GetAncestor<IComponent>();
            IComponent component2 = objetsSelectionnes[1].GetAncestor<IComponent>();
            // Placement of each item's component, or identity for a top-level body; used later to
            // compare normals in one space and to map planes back into master coordinates.
            Matrix matrix1 = component1 != null ? component1.Master.Placement : Matrix.Identity;
            Matrix matrix2 = component2 != null ? component2.Master.Placement : Matrix.Identity;


            IDesignBody campsin = objetsSelectionnes[0] as IDesignBody;
            IDesignBody campsout = objetsSelectionnes[1] as IDesignBody;
            // Both items must be design bodies; anything else, such as a face or an edge, stops
            // the command with a message.
            if (campsin == null || campsout == null)
            {
                MessageBox.Show("Vérifier la sélection");
                return;
            }


            ICollection<IDocObject> tousFlancsCampsInFacesAretenir = new List<IDocObject>();
            ICollection<IDocObject> tousFlancsCampsOutFacesAretenir = new List<IDocObject>();

            #region Camps in
            ICollection<IDesignFace> facesCampsIn = campsin.Faces;
            // max starts at 0, so any face with positive area replaces it; a body with no faces
            // would leave faceCampsInMax null.
            double max = 0;
            IDesignFace faceCampsInMax = null;

            foreach (IDesignFace faceCampsIn in facesCampsIn)
            {
                double area = faceCampsIn.Shape.Area;
                if (area > max)
                {
                    max = area;
                    faceCampsInMax = faceCampsIn;

                }
            }

            // Colors the largest face on the master, so every occurrence of the component shows
            // it.
            faceCampsInMax.Master.SetColor(null, Color.Cyan);

            #endregion

            #region camps out
            ICollection<IDesignFace> facesCampsOut = campsout.Faces;
            max = 0;
            IDesignFace faceCampsOutMax = null;

            foreach (IDesignFace faceCampsOut in facesCampsOut)
            {
                double area = faceCampsOut.Shape.Area;
                if (area > max)
                {
                    max = area;
                    faceCampsOutMax = faceCampsOut;

                }
            }
            #endregion

            #region Déterminer edge le plus long du body camps in
            // Finds the longest edge of campsin; its direction becomes the frame's X axis below.
            double longueur = 0;
            ICollection<IDesignEdge> edgesCampsIn = campsin.Edges;
            IDesignEdge edgeCampsInMaxLong = null;

            foreach (IDesignEdge edgeCampsIn in edgesCampsIn)
            {
                double edgeLong = edgeCampsIn.Shape.Length;
                if (edgeLong > longueur)
                {
                    longueur = edgeLong;
                    edgeCampsInMaxLong = edgeCampsIn;

                }
            }
            #endregion

            #region plan de la construction sur Camps In
            // Default axes, used when the largest face is not planar; they are perpendicular, so
            // the check below passes with them.
            Direction dirZCampsIn = Direction.DirX, dirXCampsIn = Direction.DirY;


            // The geometry type is recognized by comparing its full type name as a string.
            if (faceCampsInMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
            {
                // A plane has one normal everywhere, so evaluating at parameter (0,0) is enough to
                // get it.
                SurfaceEvaluation se = faceCampsInMax.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                Point pointPlanPointMaTole = se.Point;
                dirZCampsIn = se.Normal.UnitVector.Direction;

                // A straight longest edge gives X along the bar; any other edge shape falls back
                // to an arbitrary direction perpendicular to the normal.
                if (edgeCampsInMaxLong.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                {
                    dirXCampsIn = edgeCampsInMaxLong.Shape.GetGeometry<Line>().Direction;
                }

                if (edgeCampsInMaxLong.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                {
                    dirXCampsIn = dirZCampsIn.ArbitraryPerpendicular;
                }
            }

            // Frame.Create needs perpendicular axes, so a longest edge that does not lie across
            // the largest face's normal stops the command.
            if (!dirXCampsIn.IsPerpendicular(dirZCampsIn))
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }

            // Only the orientation matters here: the frame sets the axes of the bounding box, so
            // its origin is the world origin.
            Frame framePlanCampsIn = Frame.Create(Point.Origin, dirZCampsIn, dirXCampsIn);
            Matrix matrixMappingCampsIn = Matrix.CreateMapping(framePlanCampsIn);
            // Passing the inverse mapping measures the body in the frame's own axes, so the box
            // fits the body instead of the world axes.
            Box boundingBoxCampsIn = campsin.Shape.GetBoundingBox(matrixMappingCampsIn.Inverse, true);
            List<double> listeTailleCampsIn = new List<double>();
            // Sizes are converted from meters to millimeters and rounded to 0.01, so the equality
            // tests below ignore tiny floating differences.
            listeTailleCampsIn.Add(Math.Round(boundingBoxCampsIn.Size.X * 1000, 2));
            listeTailleCampsIn.Add(Math.Round(boundingBoxCampsIn.Size.Y * 1000, 2));
            listeTailleCampsIn.Add(Math.Round(boundingBoxCampsIn.Size.Z * 1000, 2));
            // Sorted ascending, so [0] and [1] are the two smallest sizes; for a 20 x 40 x 1000 mm
            // bar the list is [20, 40, 1000].
            listeTailleCampsIn.Sort();
            #endregion

            #region parcoures Camps In
            // Declared outside the loop, so after the loop they hold the directions of the last
            // planar adjacent face processed.
            Direction dirFaceCandidateCampsIn = Direction.DirX, dirPerpCampsIn = Direction.DirY;

            Frame frameFaceCandidateCampsIn = Frame.World;

            ICollection<IDesignFace> faceCampsInAdjacentesFaceCampsInMax = faceCampsInMax.AdjacentFaces;
            foreach (IDesignFace faceAdjCampsIn in faceCampsInAdjacentesFaceCampsInMax)
            {
                // Only planar neighbours of the largest face can be cross-section faces.
                if (faceAdjCampsIn.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane") continue;
                ICollection<IDesignEdge> edgesFaceAdjCampsIn = faceAdjCampsIn.Edges;

                // Longest edge of this neighbour; it becomes the second axis of the neighbour's
                // own frame.
                double longueurCandidateCampsIn = 0;
                IDesignEdge edgeCandidateCampsIn = null;

                foreach (IDesignEdge edgeFaceCandidateCampsIn in edgesFaceAdjCampsIn)
                {
                    double edgeLongCandidateCampsIn = edgeFaceCandidateCampsIn.Shape.Length;
                    if (edgeLongCandidateCampsIn > longueurCandidateCampsIn)
                    {
                        longueurCandidateCampsIn = edgeLongCandidateCampsIn;
                        edgeCandidateCampsIn = edgeFaceCandidateCampsIn;


                    }

                }

                if (faceAdjCampsIn.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    SurfaceEvaluation se1 = faceAdjCampsIn.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    dirFaceCandidateCampsIn = se1.Normal.UnitVector.Direction;

                    if (edgeCandidateCampsIn.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        dirPerpCampsIn = edgeCandidateCampsIn.Shape.GetGeometry<Line>().Direction;
                    }

                    if (edgeCandidateCampsIn.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        dirPerpCampsIn = dirFaceCandidateCampsIn.ArbitraryPerpendicular;
                    }
                }

                // A failure on any neighbour stops the whole command, not only this face.
                if (!dirPerpCampsIn.IsPerpendicular(dirFaceCandidateCampsIn))
                {
                    MessageBox.Show("Vérifier la sélection");
                    return;
                }

                frameFaceCandidateCampsIn = Frame.Create(Point.Origin, dirFaceCandidateCampsIn, dirPerpCampsIn);
                Matrix matrixMappingCampsInAdj = Matrix.CreateMapping(frameFaceCandidateCampsIn);
                // The face is measured in a frame whose Z is its own normal, so one box size is
                // near 0 and the other two are the face's extents.
                Box boundingBoxCampsInSuite = faceAdjCampsIn.Shape.GetBoundingBox(matrixMappingCampsInAdj.Inverse, true);
                List<double> listeTailleCampsInSuite = new List<double>();
                listeTailleCampsInSuite.Add(Math.Round(boundingBoxCampsInSuite.Size.X * 1000, 2));
                listeTailleCampsInSuite.Add(Math.Round(boundingBoxCampsInSuite.Size.Y * 1000, 2));
                listeTailleCampsInSuite.Add(Math.Round(boundingBoxCampsInSuite.Size.Z * 1000, 2));
                listeTailleCampsInSuite.Sort();


                // Keeps faces whose two extents equal the body's two smallest sizes: a 20 x 40
                // face gives [0, 20, 40], which matches the bar's [20, 40, 1000]. The single &
                // evaluates both comparisons.
                if (listeTailleCampsIn[0] == listeTailleCampsInSuite[1] &
                  listeTailleCampsIn[1] == listeTailleCampsInSuite[2])
                {
                    tousFlancsCampsInFacesAretenir.Add(faceAdjCampsIn);
                }
            }
            #endregion

            #region plan de construction Camps out
            frameFaceCandidateCampsIn = Frame.Create(Point.Origin, dirFaceCandidateCampsIn, dirPerpCampsIn);
            ICollection<IDesignFace> faceCampsOutAdjacentesFaceCampsOutMax = faceCampsOutMax.AdjacentFaces;
            // The same default axes as for campsin, used when campsout's largest face is not
            // planar.
            Direction normalZCampsOut = Direction.DirX, normalXCampsOut = Direction.DirY;

            // Longest edge of campsout; it gives the X axis for campsout and is used again in the
            // bevel path.
            ICollection<IDesignEdge> edgesCampsOut = campsout.Edges;
            double longueurCampsOut = 0;
            IDesignEdge edgeCampsOutMaxLong = null;

            foreach (IDesignEdge edgeCampsOut in edgesCampsOut)
            {
                double edgeLongCampsOut = edgeCampsOut.Shape.Length;
                if (edgeLongCampsOut > longueurCampsOut)
                {
                    longueurCampsOut = edgeLongCampsOut;
                    edgeCampsOutMaxLong = edgeCampsOut;

                }

            }

            if (faceCampsOutMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
            {
                SurfaceEvaluation se2 = faceCampsOutMax.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                normalZCampsOut = se2.Normal.UnitVector.Direction;

                if (edgeCampsOutMaxLong.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                {
                    normalXCampsOut = edgeCampsOutMaxLong.Shape.GetGeometry<Line>().Direction;
                }

                if (edgeCampsOutMaxLong.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                {
                    normalXCampsOut = normalZCampsOut.ArbitraryPerpendicular;
                }
            }

            // On failure here only a message is shown; all later work is inside the else, so the
            // method then ends.
            if (!normalXCampsOut.IsPerpendicular(normalZCampsOut))
            {
                MessageBox.Show("Vérifier la séléction");
            }
            else
            {
                Frame frameCampsOut = Frame.Create(Point.Origin, normalZCampsOut, normalXCampsOut);
                Matrix matrixMappingCampsOut = Matrix.CreateMapping(frameCampsOut);

                // Bounding box of campsout in its own frame, giving the sorted cross-section sizes
                // used to filter its neighbour faces.
                Box boundingBoxCampsOut = campsout.Shape.GetBoundingBox(matrixMappingCampsOut.Inverse, true);

                List<double> listeTailleCampsOut = new List<double>();
                listeTailleCampsOut.Add(Math.Round(boundingBoxCampsOut.Size.X * 1000, 2));
                listeTailleCampsOut.Add(Math.Round(boundingBoxCampsOut.Size.Y * 1000, 2));
                listeTailleCampsOut.Add(Math.Round(boundingBoxCampsOut.Size.Z * 1000, 2));
                listeTailleCampsOut.Sort();


                Direction dirFaceCandidateCampsOut = Direction.DirX, dirPerpCampsOut = Direction.DirY;

                // Same filtering as for campsin: planar neighbours of campsout's largest face,
                // measured in their own frames and kept when they match campsout's two smallest
                // sizes.
                Frame FaceCandidateCampsOut = Frame.World;
                foreach (IDesignFace faceAdjCampsOut in faceCampsOutAdjacentesFaceCampsOutMax)
                {
                    // repère sur une plan de la face souhaitée adjacente

                    if (faceAdjCampsOut.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane") continue;
                    ICollection<IDesignEdge> edgesFaceAdjCampsOut = faceAdjCampsOut.Edges;

                    double longueurCandidateCampsOut = 0;
                    IDesignEdge edgeCandidateCampsOut = null;

                    foreach (IDesignEdge edgeFaceCandidateCampsOut in edgesFaceAdjCampsOut)
                    {
                        double edgeLongFaceCandidateCampsOut = edgeFaceCandidateCampsOut.Shape.Length;
                        if (edgeLongFaceCandidateCampsOut > longueurCandidateCampsOut)
                        {
                            longueurCandidateCampsOut = edgeLongFaceCandidateCampsOut;
                            edgeCandidateCampsOut = edgeFaceCandidateCampsOut;

                        }

                    }

                    if (faceAdjCampsOut.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                    {
                        SurfaceEvaluation se3 = faceAdjCampsOut.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                        Point pointPlanPointMaToleFrom = se3.Point;
                        dirFaceCandidateCampsOut = se3.Normal.UnitVector.Direction;

                        if (edgeCandidateCampsOut.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                        {
                            dirPerpCampsOut = edgeCandidateCampsOut.Shape.GetGeometry<Line>().Direction;
                        }
                        if (edgeCandidateCampsOut.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                        {
                            dirPerpCampsOut = dirFaceCandidateCampsOut.ArbitraryPerpendicular;
                        }
                    }

                    // A neighbour whose frame axes are not perpendicular stops the whole command.
                    if (!dirPerpCampsOut.IsPerpendicular(dirFaceCandidateCampsOut))
                    {
                        MessageBox.Show("Vérifier la sélection");
                        return;
                    }

                    FaceCandidateCampsOut = Frame.Create(Point.Origin, dirFaceCandidateCampsOut, dirPerpCampsOut);
                    Matrix matrixMappingCampsOutAdj = Matrix.CreateMapping(FaceCandidateCampsOut);
                    Box boundingBoxCampsOutSuite = faceAdjCampsOut.Shape.GetBoundingBox(matrixMappingCampsOutAdj.Inverse, true);


                    List<double> listeTailleCampsOutSuite = new List<double>();
                    listeTailleCampsOutSuite.Add(Math.Round(boundingBoxCampsOutSuite.Size.X * 1000, 2));
                    listeTailleCampsOutSuite.Add(Math.Round(boundingBoxCampsOutSuite.Size.Y * 1000, 2));
                    listeTailleCampsOutSuite.Add(Math.Round(boundingBoxCampsOutSuite.Size.Z * 1000, 2));
                    listeTailleCampsOutSuite.Sort();

                    // Rounded exact match of the two larger face extents against campsout's two
                    // smallest body sizes.
                    if (listeTailleCampsOut[0] == listeTailleCampsOutSuite[1] &
                      listeTailleCampsOut[1] == listeTailleCampsOutSuite[2])
                    {
                        tousFlancsCampsOutFacesAretenir.Add(faceAdjCampsOut);
                    }
                }
                #endregion

                #region Face CampsIn plus proche séléction

                // Null until a candidate is found; the bevel path below may pick these again from
                // other faces.
                IDesignFace faceCampsInRetenue = null;
                IDesignFace faceCampsOutRetenue = null;

                double distance1 = double.PositiveInfinity;
                // GetSelectionPoint gives the point where the user picked the body; without it the
                // command stops without a message.
                Point? selVertex1 = Window.ActiveWindow.ActiveContext.GetSelectionPoint(campsin);
                if (!selVertex1.HasValue) return;
                Point vertex1 = selVertex1.Value;
                // distance1 starts at infinity, so the first candidate is always taken and each
                // later one replaces it only when strictly closer.
                foreach (IDesignFace tousFacesCampsInProx in tousFlancsCampsInFacesAretenir)
                {
                    SurfaceEvaluation se4 = tousFacesCampsInProx.Shape.ProjectPoint(vertex1);
                    double dis = (se4.Point.Vector - vertex1.Vector).Magnitude;
                    if (dis < distance1)
                    {
                        distance1 = dis;
                        faceCampsInRetenue = tousFacesCampsInProx;
                    }
                }
                // The chosen face is colored and collected, so it can be shown as the new
                // selection further down.
                if (faceCampsInRetenue != null)
                {
                    facesRetenues.Add(faceCampsInRetenue);
                    faceCampsInRetenue.Master.SetColor(null, Color.Cyan);
                }
                #endregion

                #region Face CampsOut plus proche séléction
                // The same nearest-face choice for campsout, from its own click point.
                double distance2 = double.PositiveInfinity;
                Point? selVertex2 = Window.ActiveWindow.ActiveContext.GetSelectionPoint(campsout);
                if (!selVertex2.HasValue) return;
                Point vertex2 = selVertex2.Value;
                foreach (IDesignFace tousFacesCampsOutProx in tousFlancsCampsOutFacesAretenir)
                {
                    SurfaceEvaluation se5 = tousFacesCampsOutProx.Shape.ProjectPoint(vertex2);
                    double dis2 = (se5.Point.Vector - vertex2.Vector).Magnitude;
                    if (dis2 < distance2)
                    {
                        distance2 = dis2;
                        faceCampsOutRetenue = tousFacesCampsOutProx;
                    }
                }
                if (faceCampsOutRetenue != null)
                {
                    facesRetenues.Add(faceCampsOutRetenue);
                    faceCampsOutRetenue.Master.SetColor(null, Color.Cyan);
                }
                #endregion

                // Offset distance shared by both paths below; the lists hold master shapes, so the
                // modeling calls work in component-local coordinates.
                double distanceSuivant = 0;
                List<Face> campsInFacesAdecaler = new List<Face>();
                List<Face> campsOutFacesAdecaler = new List<Face>();
                // Shows how many cross-section faces were kept on campsin.
                MessageBox.Show(tousFlancsCampsInFacesAretenir.Count.ToString());

                // With no cross-section face on campsin, the faces are chosen from around each
                // body's longest edge instead.
                if (tousFlancsCampsInFacesAretenir.Count == 0)
                {
                    MessageBox.Show("pas des faces de meme section - jonctions en biseau");

                    // Faces that bound each body's longest edge.
                    ICollection<IDesignFace> CampsInFaces = edgeCampsInMaxLong.Faces;
                    ICollection<IDesignFace> campsOutFaces = edgeCampsOutMaxLong.Faces;
                    List<IDesignFace> campsInEdgeFaces = new List<IDesignFace>();
                    List<IDesignFace> campsOutEdgeFaces = new List<IDesignFace>();



                    max = 0;
                    IDesignFace campsInEdgeFaceMax = null;

                    // Collects the planar faces on campsin's longest edge; the code then requires
                    // at least one, because it reads item [0].
                    foreach (IDesignFace CampsInFace in CampsInFaces)
                    {
                        if (CampsInFace.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane") continue;
                        campsInEdgeFaces.Add(CampsInFace);

                    }

                    campsInEdgeFaceMax = campsInEdgeFaces.ToArray()[0];

                    // Normal of the first planar edge face; campsin faces parallel to it give the
                    // offset distance below.
                    SurfaceEvaluation se10 = campsInEdgeFaceMax.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction normalZ = se10.Normal.UnitVector.Direction;

                    foreach (IDesignFace campsOutFace in campsOutFaces)
                    {
                        if (campsOutFace.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane") continue;
                        campsOutEdgeFaces.Add(campsOutFace);

                    }

                    // The first planar face on campsout's longest edge is colored green, and its
                    // neighbours are searched next.
                    campsOutEdgeFaces.ToArray()[0].Master.SetColor(null, Color.Green);

                    ICollection<IDesignFace> CampsInFacesAdjEdgeFace = campsInEdgeFaces.ToArray()[0].AdjacentFaces;
                    ICollection<IDesignFace> campsOutFaceAdjEdgeFace = campsOutEdgeFaces.ToArray()[0].AdjacentFaces;


                    // The choice is reset and made again among the planar neighbours of the edge
                    // face, using the same click points as before.
                    faceCampsInRetenue = null;
                    distance1 = double.PositiveInfinity;

                    foreach (IDesignFace tousCampsInFacesProx in CampsInFacesAdjEdgeFace)
                    {
                        if (tousCampsInFacesProx.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane") continue;
                        SurfaceEvaluation se4 = tousCampsInFacesProx.Shape.ProjectPoint(vertex1);
                        double dis = (se4.Point.Vector - vertex1.Vector).Magnitude;
                        if (dis < distance1)
                        {
                            distance1 = dis;
                            faceCampsInRetenue = tousCampsInFacesProx;
                        };

                    }

                    // Reads campsout's click point again; its presence was already checked above.
                    vertex2 = Window.ActiveWindow.ActiveContext.GetSelectionPoint(campsout).Value;
                    faceCampsOutRetenue = null;
                    distance2 = double.PositiveInfinity;

                    foreach (IDesignFace facesCampsOutProx in campsOutFaceAdjEdgeFace)
                    {
                        if (facesCampsOutProx.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane") continue;
                        SurfaceEvaluation se5 = facesCampsOutProx.Shape.ProjectPoint(vertex2);
                        double dis2 = (se5.Point.Vector - vertex2.Vector).Magnitude;
                        if (dis2 < distance2)
                        {
                            distance2 = dis2;
                            faceCampsOutRetenue = facesCampsOutProx;
                        }
                    }

                    // Master shapes are used, because TaperFaces and OffsetFaces act on the master
                    // body.
                    campsInFacesAdecaler.Add(faceCampsInRetenue.Master.Shape);
                    campsOutFacesAdecaler.Add(faceCampsOutRetenue.Master.Shape);


                    #region determiner la distance à décaler

                    Plane campsInFacePlane = campsInEdgeFaces.ToArray()[0].Shape.GetGeometry<Plane>();
                    Plane CampsOutFacePlane = campsOutEdgeFaces.ToArray()[0].Shape.GetGeometry<Plane>();

                    // The two chosen face normals are compared after applying each component's
                    // placement, so bodies in different components are compared in one space; only
                    // faces pointing the same way take this path.
                    if (faceCampsInRetenue.Master.Shape.GetGeometry<Plane>().CreateTransformedCopy(matrix1).Frame.DirZ == faceCampsOutRetenue.Master.Shape.GetGeometry<Plane>().CreateTransformedCopy(matrix2).Frame.DirZ)
                    {
                        facesCampsIn = campsin.Faces;
                        List<double> distances = new List<double>();
                        // Collects the gaps between the edge face and each campsin planar face
                        // parallel to it. distancePerp is reset for each face, so every positive
                        // gap is added, and the edge face itself (gap 0) is left out.
                        foreach (IDesignFace faceCampsIn in facesCampsIn)
                        {
                            if (faceCampsIn.Shape.Geometry.GetType().Name != "Plane") continue;

                            SurfaceEvaluation se11 = faceCampsIn.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                            Direction normalZCampsIn = se11.Normal.UnitVector.Direction;
                            double distancePerp = 0;

                            if (normalZCampsIn.IsParallel(normalZ))
                            {
                                double distanceDispo = faceCampsIn.Shape.GetClosestSeparation(campsInEdgeFaceMax.Shape).Distance;
                                if (distanceDispo > 0)
                                {
                                    if (distanceDispo > distancePerp)
                                    {
                                        distancePerp = distanceDispo;
                                        distances.Add(distanceDispo);

                                    }

                                }
                            }

                        }
                        // Sorted and then reversed, so [0] is the largest gap: gaps of 5 and 40 mm
                        // give [40, 5] and an offset of 40.
                        distances.Sort();
                        distances.Reverse();

                        distanceSuivant = distances[0];

                        #region angle Perpendiculaire

                        // Tapers each chosen face with angle 0 about the first edge face's plane,
                        // brought into master coordinates by the inverse placement.
                        campsin.Master.Shape.TaperFaces(campsInFacesAdecaler, campsInEdgeFaces.ToArray()[0].Shape.GetGeometry<Plane>().CreateTransformedCopy(matrix1.Inverse), 0);
                        campsout.Master.Shape.TaperFaces(campsOutFacesAdecaler, campsOutEdgeFaces.ToArray()[0].Shape.GetGeometry<Plane>().CreateTransformedCopy(matrix2.Inverse), 0);

                        #endregion

                        #region programmation propriété longueur coupe

                        // Only campsout's face is offset, by minus the largest gap measured on
                        // campsin.
                        campsout.Master.Shape.OffsetFaces(campsOutFacesAdecaler, -distanceSuivant);

                        // Tags the roles for later runs: campsin as the long side, campsout as the
                        // short side; the return ends the command after this path.
                        faceCampsInRetenue.Master.SetTextAttribute("coupe", "DroiteLong");
                        faceCampsOutRetenue.Master.SetTextAttribute("coupe", "DroiteCourt");
                        #endregion

                        return;

                    }



                    #endregion

                }

                // The general path needs a chosen face on campsout.
                if (faceCampsOutRetenue == null)
                {
                    MessageBox.Show("Vérifier la sélection");
                    return;
                }

                campsInFacesAdecaler.Add(faceCampsInRetenue.Master.Shape);
                campsOutFacesAdecaler.Add(faceCampsOutRetenue.Master.Shape);

                #region plan sur la face sélectionnée la plus proche Camps In pour la rotation


                Frame frameCIn = Frame.Create(Point.Origin, dirFaceCandidateCampsOut, dirPerpCampsOut);

                // Replaces the user's selection with the chosen faces so they are shown.
                active.ActiveContext.Selection = facesRetenues;

                // Origins of the two chosen faces' plane frames; equal origins send the run to the
                // "No junction" path, different origins to the role swap.
                Point pCampsIn = faceCampsInRetenue.Master.Shape.GetGeometry<Plane>().Frame.Origin;
                Point pCampsOut = faceCampsOutRetenue.Master.Shape.GetGeometry<Plane>().Frame.Origin;

                Frame frameCampsInface = faceCampsInRetenue.Master.Shape.GetGeometry<Plane>().Frame;
                Frame frameCampsOutface = faceCampsInRetenue.Master.Shape.GetGeometry<Plane>().Frame;
                #endregion

                #region Rotation profile
                // Default value; TryGetTextAttribute below writes over it.
                string retour2 = "junction existante";

                // Different origins: the offset direction depends on the "coupe" tag already
                // stored on campsin's face.
                if (!pCampsIn.Equals(pCampsOut))
                {
                    facesCampsOut = campsout.Faces;
                    List<double> distances = new List<double>();



                    // Normal of campsin's chosen face; campsout faces parallel to it are measured
                    // against that face.
                    SurfaceEvaluation se11 = faceCampsInRetenue.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction normalZCampsIn = se11.Normal.UnitVector.Direction;


                    // The loop variable goes over campsout's faces. Every positive gap to
                    // campsin's chosen face is added, and the largest gap becomes the offset.
                    foreach (IDesignFace faceCampsIn in facesCampsOut)
                    {
                        if (faceCampsIn.Shape.Geometry.GetType().Name != "Plane") continue;

                        SurfaceEvaluation se10 = faceCampsIn.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                        Direction normalZCampsOutFace = se10.Normal.UnitVector.Direction;
                        double distancePerp = 0;

                        if (normalZCampsOutFace.IsParallel(normalZCampsIn))
                        {
                            double distanceDispo = faceCampsIn.Shape.GetClosestSeparation(faceCampsInRetenue.Shape).Distance;
                            if (distanceDispo > 0)
                            {
                                if (distanceDispo > distancePerp)
                                {
                                    distancePerp = distanceDispo;
                                    distances.Add(distanceDispo);

                                }

                            }
                        }

                    }
                    distances.Sort();
                    distances.Reverse();
                    // No parallel face with a positive gap means no distance can be derived, so
                    // the command stops.
                    if (distances.Count == 0)
                    {
                        MessageBox.Show("Vérifier la sélection");
                        return;
                    }

                    distanceSuivant = distances[0];

                    // Only one of the two blocks runs per call: retour2 keeps the value read here,
                    // even though the first block writes a new tag.
                    if (faceCampsInRetenue.Master.TryGetTextAttribute("coupe", out retour2))
                    {
                        if (retour2 == "DroiteLong")
                        {
                            // A long campsin is shortened by d and campsout lengthened by d, and
                            // the tags are swapped. Starting from an earlier run that moved +d and
                            // -d, this undoes it and gives lengths back.
                            campsin.Master.Shape.OffsetFaces(campsInFacesAdecaler, -distanceSuivant);
                            campsout.Master.Shape.OffsetFaces(campsOutFacesAdecaler, distanceSuivant);
                            faceCampsInRetenue.Master.SetTextAttribute("coupe", "DroiteCourt");
                            faceCampsOutRetenue.Master.SetTextAttribute("coupe", "DroiteLong");
                        }

                        if (retour2 == "DroiteCourt")
                        {
                            // The reverse swap: campsin lengthened by d, campsout shortened by d,
                            // and campsin tagged long again.
                            campsin.Master.Shape.OffsetFaces(campsInFacesAdecaler, distanceSuivant);
                            campsout.Master.Shape.OffsetFaces(campsOutFacesAdecaler, -distanceSuivant);
                            faceCampsInRetenue.Master.SetTextAttribute("coupe", "DroiteLong");
                            faceCampsOutRetenue.Master.SetTextAttribute("coupe", "DroiteCourt");
                        }

                    }

                    // Untagged campsin face: it is tagged long and lengthened by d, while campsout
                    // is not moved.
                    if (!faceCampsInRetenue.Master.TryGetTextAttribute("coupe", out retour2))
                    {
                        faceCampsInRetenue.Master.SetTextAttribute("coupe", "DroiteLong");
                        campsin.Master.Shape.OffsetFaces(campsInFacesAdecaler, distanceSuivant);
                    }

                    // Gives campsout's face the short tag when it has none, without offsetting it.
                    if (!faceCampsOutRetenue.Master.TryGetTextAttribute("coupe", out retour2))
                    {
                        faceCampsOutRetenue.Master.SetTextAttribute("coupe", "DroiteCourt");
                    }

                }

                // Equal origins: tags are set only where missing, and the bodies are always moved
                // in the fixed direction.
                if (pCampsIn.Equals(pCampsOut))
                {
                    retour2 = "No junction";
                    facesCampsOut = campsout.Faces;
                    List<double> distances = new List<double>();



                    // Same measurement as the branch above: the largest positive gap from
                    // campsout's faces parallel to campsin's chosen face.
                    SurfaceEvaluation se11 = faceCampsInRetenue.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction normalZCampsIn = se11.Normal.UnitVector.Direction;


                    foreach (IDesignFace faceCampsIn in facesCampsOut)
                    {
                        if (faceCampsIn.Shape.Geometry.GetType().Name != "Plane") continue;

                        SurfaceEvaluation se10 = faceCampsIn.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                        Direction normalZCampsOutFace = se10.Normal.UnitVector.Direction;
                        double distancePerp = 0;

                        if (normalZCampsOutFace.IsParallel(normalZCampsIn))
                        {
                            double distanceDispo = faceCampsIn.Shape.GetClosestSeparation(faceCampsInRetenue.Shape).Distance;
                            if (distanceDispo > 0)
                            {
                                if (distanceDispo > distancePerp)
                                {
                                    distancePerp = distanceDispo;
                                    distances.Add(distanceDispo);

                                }

                            }
                        }

                    }
                    distances.Sort();
                    distances.Reverse();
                    if (distances.Count == 0)
                    {
                        MessageBox.Show("Vérifier la sélection");
                        return;
                    }

                    distanceSuivant = distances[0];

                    // A missing tag or the literal text "null" counts as untagged.
                    if (!faceCampsInRetenue.Master.TryGetTextAttribute("coupe", out retour2) || retour2 == "null")
                    {
                        faceCampsInRetenue.Master.SetTextAttribute("coupe", "DroiteLong");
                    }

                    if (!faceCampsOutRetenue.Master.TryGetTextAttribute("coupe", out retour2) || retour2 == "null")
                    {
                        faceCampsOutRetenue.Master.SetTextAttribute("coupe", "DroiteCourt");
                    }

                    // campsin is offset by +d and campsout by -d whatever tags the faces carry, so
                    // a later run in the swap branch can reverse this by reading the "coupe" tags.
                    campsin.Master.Shape.OffsetFaces(campsInFacesAdecaler, distanceSuivant);
                    campsout.Master.Shape.OffsetFaces(campsOutFacesAdecaler, -distanceSuivant);


                }

                #endregion
            }

        }


    }
}
