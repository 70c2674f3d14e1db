/*
 * Adds a SpaceClaim command that joins two selected planar faces, each on its own body, with a
 * bevel. OnUpdate enables it only when a Cryptlex license or trial check passes and exactly two
 * objects are selected. OnExecute first measures distances between each selected face and planar
 * faces of the other body that are parallel to it. It uses those distances to offset the selected
 * faces on the master bodies. It then tapers each face by a fixed angle about a planar face of its
 * own body that is parallel to the other selected face, and tags both faces with a text attribute.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Matrix = SpaceClaim.Api.V22.Geometry.Matrix;
using Direction = SpaceClaim.Api.V22.Geometry.Direction;
using Cryptlex;
namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule registered under CommandName, with its button text and image taken from the
    /// project resources; the host calls OnInitialize, OnUpdate and OnExecute on it.
    /// </summary>
    class JunctionBiseauTaperFacesCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier the command is registered and looked up by.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.JunctionBiseauTaperFaces";

        public JunctionBiseauTaperFacesCapsule()
            : base(CommandName, "JunctionBiseauTaperFaces",
                Properties.Resources.ProfilConnectBiseau,
                Properties.Resources.ProfilConnectBiseauHint)
        {}

        /// <summary>
        /// Starts disabled so the button stays inert until OnUpdate has run the license and
        /// selection checks.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Reset to disabled first, so every path that does not explicitly enable the command,
            // the exception path included, leaves it disabled.
            command.IsEnabled = false;

            try
            {
                // Product data and id must be set before the genuineness queries below, because
                // those queries read the license for the product configured here.
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int isInternetGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int isTrialGenuine = Cryptlex.LexActivator.IsTrialGenuine();

                // Cryptlex returns 0 for success, so either a genuine license or a genuine trial
                // is enough to go on to the selection check.
                if (isInternetGenuine == 0 || isTrialGenuine == 0)
                {
                    string message = "License is activated: " + isInternetGenuine;
                    // Requires an active window and exactly two selected objects, because
                    // OnExecute reads the first two selection entries by index without checking
                    // the count.
                    command.IsEnabled = (Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count  == 2);
                }
                else
                {
                    string message = "License is not activated: " + isInternetGenuine;
                    command.IsEnabled = false;
                }

            }
            catch (LexActivatorException ex)
            {
                // Licensing errors are reported in a message box, and the command stays disabled
                // because of the reset at the top.
                string message = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(message);
            }
        }

        /// <summary>
        /// Runs the whole bevel in one pass: validation, measurements on the unmodified bodies,
        /// offsets, taper-plane search on the offset bodies, tapering, then tagging.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            Debug.Assert(part != null, "part != null");

            ICollection<IDocObject> selectedFaces = window.ActiveContext.Selection;

            // The selection is copied into a list so its first two items can be taken by index.
            List<IDocObject> selFace = new List<IDocObject>();

            List<IDocObject> validation = new List<IDocObject>();

            foreach (IDocObject selFac in selectedFaces)
            {
                selFace.Add(selFac);
            }

            // The as casts yield null for anything that is not a design face, and the guard on the
            // next line then exits without touching the model.
            IDesignFace face0 = selFace[0] as IDesignFace;
            IDesignFace face1 = selFace[1] as IDesignFace;

            // Both faces must lie on planes; a curved face makes GetGeometry<Plane> return null
            // and ends the command here.
            if (face0 == null || face1 == null || face0.Shape.GetGeometry<Plane>() == null || face1.Shape.GetGeometry<Plane>() == null) { return; }

            IDesignBody body0 = face0.Parent;
            IDesignBody body1 = face1.Parent;

            // A face that sits directly in the main part has no component ancestor, so these can
            // be null; the matrix lines below fall back to identity in that case.
            IComponent comp0 = selFace[0].GetAncestor<IComponent>();
            IComponent comp1 = selFace[1].GetAncestor<IComponent>();


            bool face0isReversed = face0.Shape.IsReversed;
            bool face1isReversed = face1.Shape.IsReversed;

            double faceangle = 0.0;
            double faceBiseauangle = 0.0;
            
                #region ipothèse angle
                // All four combinations of face orientation assign the same value, so the taper
                // angle does not depend on which way either face points.
                if (face0isReversed == false && face1isReversed == false)
                {
                    faceangle = -0.785398163397448278999490867136468121428314;
                }

                if (face0isReversed == true && face1isReversed == false)
                {
                    faceangle = -0.785398163397448278999490867136468121428314;
                }

                if (face0isReversed == false && face1isReversed == true)
                {
                    faceangle = -0.785398163397448278999490867136468121428314;
                }

                if (face0isReversed == true && face1isReversed == true)
                {
                    faceangle = -0.785398163397448278999490867136468121428314;
                }


                Matrix compMatrix0 = comp0 != null ? comp0.Master.Placement : Matrix.Identity;
                Matrix compMatrix1 = comp1 != null ? comp1.Master.Placement : Matrix.Identity;

                Matrix instanceMatrix = comp0 != null ? comp0.Content.Instance.Placement : Matrix.Identity;

                // From body to part
                Matrix toMaster = body0.TransformToMaster;
                Matrix toMaster1 = body1.TransformToMaster;

                Direction refDirX = Direction.DirX;
                Direction refDirY = Direction.DirY;
                Frame world = Frame.World;

                #region mensuration distance to tole

                // minValue becomes the smallest closest separation between face0 and any planar
                // face of body1 whose normal, sampled at UV (0,0), is parallel to face0's normal;
                // it stays at positive infinity if body1 has no such face.
                ICollection<IDesignFace> collectionFaces = body1.Faces;
                SurfaceEvaluation Evaluates = face0.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                Direction direction = Evaluates.Normal.UnitVector.Direction;
                double minValue = double.PositiveInfinity;

                foreach (IDesignFace collection in collectionFaces)
                {
                    // Only faces whose geometry type name is exactly Plane are considered, so
                    // cylinders and other surfaces are skipped.
                    if (!collection.Shape.Geometry.GetType().Name.Equals("Plane")) { continue; }

                    SurfaceEvaluation EvaluateOn = collection.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                
                    if (EvaluateOn.Normal.UnitVector.Direction.IsParallel(direction))
                    {
                        double separation = collection.Shape.GetClosestSeparation(face0.Shape).Distance;

                            if (separation < minValue)
                            {
                                minValue = separation;
                            }
                    }
                }

                // Mirror of the loop above: minValue1 measures face1 against the parallel planar
                // faces of body0.
                collectionFaces = body0.Faces;
                SurfaceEvaluation Evaluates1 = face1.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                Direction direction1 = Evaluates1.Normal.UnitVector.Direction;
                double minValue1 = double.PositiveInfinity;

                foreach (IDesignFace collection in collectionFaces)
                {
                    if (!collection.Shape.Geometry.GetType().Name.Equals("Plane")) { continue; }

                    SurfaceEvaluation EvaluateOn = collection.Shape.Geometry.Evaluate(PointUV.Create(0, 0));

                    if (EvaluateOn.Normal.UnitVector.Direction.IsParallel(direction1))
                    {
                        double separation = collection.Shape.GetClosestSeparation(face1.Shape).Distance;

                        if (separation < minValue1)
                        {
                            minValue1 = separation;
                        }
                    }
                }

                #endregion

                #region mensuration faces offset
                // Each list collects perpendicular distances between one selected face and the
                // faces on the other body that are parallel to it; the largest value later becomes
                // an offset distance.
                List<double> faceoffsetface0 = new List<double> { };
                List<double> faceoffsetface1 = new List<double> { };

                ICollection<IDesignFace> faces0 = body0.Faces;
                ICollection<IDesignFace> faces1 = body1.Faces;

                SurfaceEvaluation Evaluatescsoffset = face0.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                Direction directioncsoffset = Evaluatescsoffset.Normal.UnitVector.Direction;

                SurfaceEvaluation Evaluatescsoffset1 = face1.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                Direction directioncsoffset1 = Evaluatescsoffset1.Normal.UnitVector.Direction;

                IDesignFace CsNshape1 = null;
                IDesignFace CsNshape2 = null;

  
                    // Because offset is reset to 0 for every face, every parallel face at a
                    // positive distance is added to the list, and CsNshape1 ends up as the last
                    // such face visited.
                    foreach (IDesignFace collection in faces0)
                    {
                        if (!collection.Shape.Geometry.GetType().Name.Equals("Plane")) { continue; }

                        SurfaceEvaluation EvaluateOnN = collection.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                        Direction directionN = EvaluateOnN.Normal.UnitVector.Direction;

                        double offset = 0;

                        if (directionN.IsParallel(directioncsoffset1))
                        {
                            // Projecting face1's plane origin onto this parallel plane and taking
                            // the length of the difference gives the gap between the two planes;
                            // for planes at z=0 and z=5 the gap is 5.
                            SurfaceEvaluation evProj = collection.Shape.GetGeometry<Plane>().ProjectPoint(face1.Shape.GetGeometry<Plane>().Frame.Origin);
                            
                        
                            double offset0 = (evProj.Point.Vector - face1.Shape.GetGeometry<Plane>().Frame.Origin.Vector).Magnitude;

                            if (offset0 > 0)
                            {
                                if (offset0 > offset)
                                {
                                    offset = offset0;
                                    faceoffsetface0.Add(offset0);
                                    CsNshape1 = collection;
                                }
                            }
                        }
                    }

                    // Same measurement the other way round: faces of body1 parallel to face0,
                    // measured from face0's plane origin, filling faceoffsetface1 and CsNshape2.
                    foreach (IDesignFace collection in faces1)
                    {
                        if (!collection.Shape.Geometry.GetType().Name.Equals("Plane")) { continue; }

                        SurfaceEvaluation EvaluateOnN = collection.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                        Direction directionN = EvaluateOnN.Normal.UnitVector.Direction;

                        double offset = 0;

                        if (directionN.IsParallel(directioncsoffset))
                        {
                            SurfaceEvaluation evProj = collection.Shape.GetGeometry<Plane>().ProjectPoint(face0.Shape.GetGeometry<Plane>().Frame.Origin);

                            double offset0 = (evProj.Point.Vector - face0.Shape.GetGeometry<Plane>().Frame.Origin.Vector).Magnitude;
                            
                            if (offset0 > 0)
                            {
                                if (offset0 > offset)
                                {
                                    offset = offset0;
                                    faceoffsetface1.Add(offset0);
                                    CsNshape2 = collection;
                                }
                            }

                        }

                    }
                #endregion

                #region faceoffsetface0 faceoffsetface1 sort Libère l'épaisseur

                // Sorting ascending and then reversing leaves the lists in descending order, so
                // index 0 is the largest gap; for example {2, 10, 5} becomes {10, 5, 2} and 10 is
                // used.
                faceoffsetface0.Sort();
                faceoffsetface1.Sort();
                faceoffsetface0.Reverse();
                faceoffsetface1.Reverse();

                // Stops before any change to the model if either side found no parallel face at a
                // positive distance.
                if (faceoffsetface0.Count == 0 || faceoffsetface1.Count == 0) { return; }

                double faceoffsetvalueface0 = faceoffsetface0[0];
                double faceoffsetvalueface1 = faceoffsetface1[0];

            #endregion

                // The operations below act on the master shapes, so every instance that shares a
                // master body is changed.
                List<Face> collection0 = new List<Face>();
                List<Face> collection1 = new List<Face>();

                collection0.Add(face0.Master.Shape);
                collection1.Add(face1.Master.Shape);

                // Rounding to three decimals treats a separation below 0.0005 as contact; for
                // example 0.0004 rounds to 0. A positive-infinity value, meaning no parallel face
                // was found, counts as a gap. When both sides have a gap, face0 moves by body1's
                // largest gap and face1 by body0's.
                if (Math.Round(minValue, 3) != 0 && Math.Round(minValue1, 3) != 0)
                {

                    body0.Master.Shape.OffsetFaces(collection0, faceoffsetvalueface1);
                    body1.Master.Shape.OffsetFaces(collection1, faceoffsetvalueface0);
                }

                // Only face0 has a gap, so only body0 is offset.
                if (Math.Round(minValue, 3) != 0 && Math.Round(minValue1, 3) == 0)
                {
                    body0.Master.Shape.OffsetFaces(collection0, faceoffsetvalueface1);
                }

                // Only face1 has a gap, so only body1 is offset.
                if (Math.Round(minValue, 3) == 0 && Math.Round(minValue1, 3) != 0)
                {
                    body1.Master.Shape.OffsetFaces(collection1, faceoffsetvalueface0);
                }

                if (Math.Round(minValue, 3) == 0 && Math.Round(minValue1, 3) == 0)
                {

                    // Both faces touch something parallel, so the collision test runs on copies.
                    // These copies are moved by the inverse of TransformToMaster, which leaves the
                    // real bodies unchanged.
                    Body bodyoffset1 = body0.Master.Shape.Copy();
                    Body bodyoffset2 = body1.Master.Shape.Copy();
                    
                    bodyoffset1.Transform(toMaster.Inverse);
                    bodyoffset2.Transform(toMaster1.Inverse);

                    // Intersecting and separated bodies both get face0's largest gap on each face;
                    // any other collision result leaves both faces where they are.
                    if (bodyoffset1.GetCollision(bodyoffset2).Equals(Collision.Intersecting))
                    {
                    body0.Master.Shape.OffsetFaces(collection0, faceoffsetvalueface0);
                    body1.Master.Shape.OffsetFaces(collection1, faceoffsetvalueface0);
                }

                    if (bodyoffset1.GetCollision(bodyoffset2).Equals(Collision.Separated))
                    {
                    body0.Master.Shape.OffsetFaces(collection0, faceoffsetvalueface0);
                    body1.Master.Shape.OffsetFaces(collection1, faceoffsetvalueface0);
                }

               }

                // The search for taper planes runs after the offsets: it looks for the planar face
                // of body0 that is parallel to face1 and nearest to face1's plane origin. A
                // coplanar face qualifies with distance 0.
                ICollection<IDesignFace> collectionFaces1 = body0.Faces;

                SurfaceEvaluation Evaluatescs1 = face1.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                Direction directioncs = Evaluatescs1.Normal.UnitVector.Direction;

                IDesignFace CsNshape3 = null;

                double minValuecsoffset = double.PositiveInfinity;

                    foreach (IDesignFace collection in collectionFaces1)
                    {
                        if (!collection.Shape.Geometry.GetType().Name.Equals("Plane")) { continue; }

                        Evaluates = collection.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                        direction = Evaluates.Normal.UnitVector.Direction;

                        if (direction.IsParallel(directioncs))
                        {
                            SurfaceEvaluation evProj = collection.Shape.GetGeometry<Plane>().ProjectPoint(face1.Shape.GetGeometry<Plane>().Frame.Origin);

                            double distanceface1 = (evProj.Point.Vector - face1.Shape.GetGeometry<Plane>().Frame.Origin.Vector).Magnitude;

                            if (distanceface1 < minValuecsoffset)
                            {
                                minValuecsoffset = distanceface1;
                                CsNshape3 = collection;
                            }
                        }

                    }

                // Mirror search: the planar face of body1 that is parallel to face0 and nearest to
                // face0's plane origin becomes the taper reference for face1.
                ICollection<IDesignFace> collectionFaces2 = body1.Faces;
                SurfaceEvaluation Evaluatescs2 = face0.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                Direction directioncs2 = Evaluatescs2.Normal.UnitVector.Direction;

                IDesignFace CsNshape4 = null;

                minValuecsoffset = double.PositiveInfinity;

                    foreach (IDesignFace collection in collectionFaces2)
                    {
                        if (!collection.Shape.Geometry.GetType().Name.Equals("Plane")) { continue; }

                        var evaluationQ = collection.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                        direction = evaluationQ.Normal.UnitVector.Direction;

                        if (direction.IsParallel(directioncs2))
                        {
                            SurfaceEvaluation evProj = collection.Shape.GetGeometry<Plane>().ProjectPoint(face0.Shape.GetGeometry<Plane>().Frame.Origin);

                            double distancefaceoffset = (evProj.Point.Vector - face0.Shape.GetGeometry<Plane>().Frame.Origin.Vector).Magnitude;

                            if (distancefaceoffset < minValuecsoffset)
                            {
                                minValuecsoffset = distancefaceoffset;
                                CsNshape4 = collection;
                            }
                        }

                    }

                #region taperface
                // Each selected face is tapered by faceangle about the plane of the reference face
                // found for its own body, and the change is made on the original master shape.
                body0.Original.Master.Shape.TaperFaces(collection0, CsNshape3.Master.Shape.GetGeometry<Plane>(),  faceangle);
                body1.Original.Master.Shape.TaperFaces(collection1, CsNshape4.Master.Shape.GetGeometry<Plane>(), faceangle);

                #endregion


                Plane csoffset1 = CsNshape1.Master.Shape.GetGeometry<Plane>();
                Plane csoffset2 = CsNshape2.Master.Shape.GetGeometry<Plane>();

                Plane cs0 = face0.Master.Shape.GetGeometry<Plane>();
                Plane cs1 = face1.Master.Shape.GetGeometry<Plane>();

                #endregion

              
                // Each master face gets the text attribute coupe set to Biseau, so later code can
                // recognise faces that have been bevelled.
                face0.Master.SetTextAttribute("coupe", "Biseau");
                face1.Master.SetTextAttribute("coupe", "Biseau");
                


            // Clearing the selection makes OnUpdate's two-item check disable the command until a
            // new pair of faces is picked.
            Window.ActiveWindow.ActiveContext.Selection = null;

        }


        // helper method
        static ICollection<IDesignFace> SelectedFace
        {
            // Returns the design faces selected in the active window, or an empty array when no
            // window is open, so callers never receive null.
            get
            {
                Window window = Window.ActiveWindow;
                return window != null
                    ? window.ActiveContext.GetSelection<IDesignFace>()
                    : new IDesignFace[0];
            }
        }
    }

}
