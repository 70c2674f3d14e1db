/*
 * Trims or extends the ends of two tube bodies so they butt squarely, starting from two selected
 * planar end faces. OnUpdate enables the command only when the license or trial checks pass and
 * exactly two objects are selected. OnExecute measures distances between each end face and the
 * parallel planar faces of the other body, and chooses offsets from those distances. It then moves
 * one or both end faces with OffsetFaces on the master bodies. Finally it tags the two faces with
 * a "coupe" text attribute, "DroiteLong" on the first and "DroiteCourt" on the second, which later
 * junction commands read back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Cryptlex;

using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

using SpaceClaim.Api.V22.Examples.Properties;

using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{

    /// <summary>
    /// A sample command add-in.
    /// </summary>
    class JunctionTubeNullToDroitCapsule : CommandCapsule
    {
        /// <summary>
        /// The command name uniquely identifies your add-in command.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.JunctionTubeNullToDroit";

        public JunctionTubeNullToDroitCapsule()
          : base(JunctionTubeNullToDroitCapsule.CommandName, Resources.ProfilConnectDroitBodyText, Resources.ProfilConnectDroitBody, Resources.ProfilConnectDroitBodyHint)
        { }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

/// <summary>
/// The host calls this to refresh the button state, so the license checks run on every update and
/// not just once.
/// </summary>
protected override void OnUpdate(Command command)//-activation
        {
             // Disabling first means any path that does not reach an assignment, including the
             // exception handler, leaves the command disabled.
             command.IsEnabled = false;
            try
            {
                // Initialize LexActivator.
                LexActivator.SetProductData(@"PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId(@"PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                // Check if the license is genuine or the trial is genuine.
                int genuineResult = LexActivator.IsLicenseGenuine();
                int trialResult = LexActivator.IsTrialGenuine();
                // Either check passing is enough: an activated license or a trial that is still
                // genuine.
                if (genuineResult == LexStatusCodes.LA_OK || trialResult == LexStatusCodes.LA_OK)
                {
                    // License is genuine or it is a genuine trial.
                    string genuinemessage = "License is activated: " + genuineResult;
                    // The count is of selected objects of any kind; OnExecute later rejects the
                    // run if the first two are not planar faces.
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2 ;
                }
                else
                {
                    string invalidmessage = "License is not activated: " + genuineResult;

                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                // Unable to communicate with the server to activate the license.
                // Or there was an error on the server.
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                // The exception is caught here and not passed on, so the command stays disabled
                // and the user sees the code and message.
                MessageBox.Show(message);
            }

    }


        /// <summary>
        /// Assumes an active window and a selection of at least two objects, which OnUpdate
        /// guarantees only while enabling the button. Selection order matters: the first face
        /// becomes the "DroiteLong" end and the second the "DroiteCourt" end.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // get the current/active window
            Window window = Window.ActiveWindow;

            // get the active component within the window
            Part part = window.Document.MainPart;
            Debug.Assert(part != null, "part != null");


            // get the current selection
            ICollection<IDocObject> docObjects = window.ActiveContext.Selection;

            //copie de la selection de départ des deux faces
            List<IDocObject> listsortiedocs = new List<IDocObject>();
            List<IDocObject> listentree = new List<IDocObject>();

            // The selection collection is copied into a list so the two faces can be read by
            // index.
            foreach (IDocObject p in docObjects)
            {
            listsortiedocs.Add(p);
                
            }
            //premiere face
            IComponent component1 = listsortiedocs[0].GetAncestor<IComponent>();
            IComponent component2 = listsortiedocs[1].GetAncestor<IComponent>();

            // A face outside any component falls back to the identity placement.
            Matrix matrixini1 = component1 != null ? component1.Master.Placement : Matrix.Identity;
            Matrix matrixini2 = component2 != null ? component2.Master.Placement : Matrix.Identity;

            IDesignFace profil1 = listsortiedocs[0] as IDesignFace;
            IDesignFace profil2 = listsortiedocs[1] as IDesignFace;
            if (profil1 == null || profil2 == null)
                return;
            // Both end faces must be planes, because the later steps read plane normals, frames
            // and projections.
            if (profil1.Shape.GetGeometry<Plane>() == null || profil2.Shape.GetGeometry<Plane>() == null)
                return;
            IDesignBody designBody1 = profil1.Parent as IDesignBody;
            IDesignBody designBody2 = profil2.Parent as IDesignBody;
            // These matrices map each body into its master space; the no-parallel-plane branch
            // uses their inverses to compare the two bodies.
            Matrix mtest = ((IDocObject)designBody1).TransformToMaster;
            Matrix mtest1 = ((IDocObject)designBody2).TransformToMaster;

            Direction normaledge2 = Direction.DirX; //initialisé quelque part
            Direction diredge2 = Direction.DirY; //initialisé au hasard
            Frame frame1 = Frame.World;

            //calcul etendue pour creation tab
                ICollection<IDesignFace> otherFace = designBody2.Faces;

                // The normal is sampled at UV (0,0). Because the surface is a plane, any parameter
                // gives the same direction.
                SurfaceEvaluation eval = ((ISurfaceShape)profil1.Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                 SpaceClaim.Api.V22.Geometry.Direction normalface1 = eval.Normal.UnitVector.Direction;
                 // Holds the smallest separation between the first end face and any planar face of
                 // the second body that is parallel to it. It stays at positive infinity when no
                 // such face exists.
                 double maxOffset = double.PositiveInfinity;

                foreach (IDesignFace face in otherFace)
                    {
                        // Faces are filtered by the runtime type name, so only exact Plane
                        // geometry is considered.
                        if (face.Shape.Geometry.GetType().Name != "Plane") continue;
                        SurfaceEvaluation eval2 = ((ISurfaceShape)face.Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                        Direction normalface2 = eval2.Normal.UnitVector.Direction;

                        // IsParallel accepts normals pointing either way, so faces facing toward
                        // or away from the end face both count.
                        if (normalface2.IsParallel(normalface1))
                            {
                                // A distance of 0 means a parallel face of the other body touches
                                // or lies in the plane of this end face.
                                double distcalc = face.Shape.GetClosestSeparation(profil1.Shape).Distance;

                                if (distcalc < maxOffset) 
                                {
                                    maxOffset = distcalc;
                                }
                            }

                    }

                    // The same search repeats in the other direction: the second end face against
                    // the planar faces of the first body.
                    otherFace = designBody1.Faces;

                SurfaceEvaluation eval3 = ((ISurfaceShape)profil2.Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                 SpaceClaim.Api.V22.Geometry.Direction normalfaceforward1 = eval3.Normal.UnitVector.Direction;
                 double maxOffsetforward = double.PositiveInfinity;

                foreach (IDesignFace faceforward in otherFace)
                    {
                        if (faceforward.Shape.Geometry.GetType().Name != "Plane") continue;
                        SurfaceEvaluation eval4 = ((ISurfaceShape)faceforward.Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                        Direction normalfaceforward2 = eval4.Normal.UnitVector.Direction;

                        if (normalfaceforward2.IsParallel(normalfaceforward1))
                            {
                                double distcalc = faceforward.Shape.GetClosestSeparation(profil2.Shape).Distance;

                                if (distcalc < maxOffsetforward) 
                                {
                                    maxOffsetforward = distcalc;
                                }
                            }

                    }
                //fin calcul etendue pour creation tab

                List<double> altabforward = new List<double>();
                List<double> altab = new List<double>();

                ICollection<IDesignFace> listfaceforward = designBody1.Faces;
                ICollection<IDesignFace> listface = designBody2.Faces;

                SurfaceEvaluation eval5 = ((ISurfaceShape)profil1.Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                 SpaceClaim.Api.V22.Geometry.Direction normalface5 = eval5.Normal.UnitVector.Direction;
                 
                 SurfaceEvaluation eval6 = ((ISurfaceShape)profil2.Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                 SpaceClaim.Api.V22.Geometry.Direction normalface6 = eval6.Normal.UnitVector.Direction;

                IDesignFace PlanatteLong = null;
                IDesignFace PlanatteLong2 = null;

                 // Collects candidate offsets for the second end face. For each plane of the first
                 // body parallel to it, the code measures how far the second face's plane origin
                 // lies off that plane.
                 foreach (IDesignFace faceforward in listfaceforward)
                    {
                        if (faceforward.Shape.Geometry.GetType().Name != "Plane") continue;
                        SurfaceEvaluation eval7 = ((ISurfaceShape)faceforward.Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                        Direction normalface7 = eval7.Normal.UnitVector.Direction;

                        double distcalc2 = 0; 

                        if (normalface7.IsParallel(normalface6))
                            {//A-A is parallel
                                // The end face's plane origin is projected onto the candidate
                                // plane, and the length from the origin to its projection is the
                                // perpendicular gap between the two parallel planes.
                                SurfaceEvaluation result = faceforward.Shape.GetGeometry<Plane>().ProjectPoint(profil2.Shape.GetGeometry<Plane>().Frame.Origin);
                                double distproj = (result.Point.Vector - profil2.Shape.GetGeometry<Plane>().Frame.Origin.Vector).Magnitude;

                                // A gap of exactly 0 means the planes coincide, so such a face
                                // gives no candidate.
                                if (distproj > 0) //point outside plane
                                    {
                                        // Because distcalc2 is reset to 0 on each pass, every
                                        // positive gap is added to the list. PlanatteLong ends up
                                        // as the last such face visited.
                                        if (distproj > distcalc2 ) 
                                        {//subface plan is further from edge 
                                            distcalc2  = distproj ;
                                            altabforward.Add(distproj);
                                            PlanatteLong = faceforward;
                                        }
                                    }
                            }
                    }

                 // This is the mirror pass: gaps from the first end face's plane origin to
                 // parallel planes of the second body, collected in altab.
                 foreach (IDesignFace face in listface)
                    {
                        if (face.Shape.Geometry.GetType().Name != "Plane") continue;
                        SurfaceEvaluation eval8 = ((ISurfaceShape)face.Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                        Direction normalface8 = eval8.Normal.UnitVector.Direction;
                        double distcalc3 = 0;

                        if (normalface8.IsParallel(normalface5))
                            {//A-A is parallel
                                SurfaceEvaluation result = face.Shape.GetGeometry<Plane>().ProjectPoint(profil1.Shape.GetGeometry<Plane>().Frame.Origin);
                                double distproj = (result.Point.Vector - profil1.Shape.GetGeometry<Plane>().Frame.Origin.Vector).Magnitude;

                                if (distproj > 0) //point outside plane
                                    {
                                        if (distproj > distcalc3 ) 
                                        {//subface plan is further from edge 
                                            distcalc3  = distproj ;
                                            altab.Add(distproj);
                                            PlanatteLong2 = face;
                                        }
                                    }
                            }
                    }
                //fin tab

                //tri
                altabforward.Sort();
                // Sorting ascending and then reversing leaves the largest gap first. For example,
                // gaps {0.012, 0.040, 0.025} become {0.040, 0.025, 0.012}, so the offset is 0.040.
                altab.Sort();
                altabforward.Reverse();
                altab.Reverse();

                // With no parallel plane at a nonzero gap on either side there is no offset to
                // apply, so the command stops before changing any geometry.
                if (altabforward.Count == 0 || altab.Count == 0)
                    return;
                // OffsetVal, the largest gap measured from the second end face, later moves that
                // face. OffsetVal2, measured from the first end face, moves the first face.
                double OffsetVal = altabforward[0];
                double OffsetVal2 = altab[0];

                List<IDocObject> inputlsit1 = new List<IDocObject>();
                List<IDocObject> outputlist1 = new List<IDocObject>();
                List<Face> inputface1 = new List<Face>();
                List<Face> inputface2 = new List<Face>();
                // OffsetFaces works on master geometry, so the selected faces are replaced by
                // their master faces. Every occurrence of the same master changes.
                inputface1.Add(profil1.Master.Shape);
                inputface2.Add(profil2.Master.Shape);

            // Rounding to three decimals treats near-zero separations as touching; for example,
            // 0.0004 rounds to 0. Positive infinity, meaning no parallel face was found, never
            // rounds to 0 and so counts as "not touching".
            if ( Math.Round(maxOffset, 3) != 0 && Math.Round(maxOffsetforward, 3) != 0) //les 2 plans parrallele
            {
                designBody1.Master.Shape.OffsetFaces(inputface1, OffsetVal2);
                designBody2.Master.Shape.OffsetFaces(inputface2, -OffsetVal);
            }
        
            // When only the second face touches a parallel plane of the first body, the offsets
            // are the same as in the previous case.
            if (Math.Round(maxOffset, 3) != 0 && Math.Round(maxOffsetforward, 3) == 0)//l'un des plans parallele avec la cableorigine
            {//soudure biseau
                designBody1.Master.Shape.OffsetFaces(inputface1, OffsetVal2);
                designBody2.Master.Shape.OffsetFaces(inputface2, -OffsetVal);
            }

            // When the first face already touches a parallel plane of the second body, only the
            // second face is offset.
            if (Math.Round(maxOffset, 3) == 0 && Math.Round(maxOffsetforward, 3) != 0)//l'un des plans parallele avec la cableorigine
            {//soudure biseau
                designBody2.Master.Shape.OffsetFaces(inputface2, -OffsetVal);
            }

            // When both faces touch parallel planes of the other body, containment decides which
            // single face is offset.
            if (Math.Round(maxOffset, 3) == 0 && Math.Round(maxOffsetforward, 3) == 0)//pas de plans parallele
            {//soudure biseau
                // Copies are transformed, so the collision test leaves the real bodies untouched.
                Body Boundingbox1 = designBody1.Master.Shape.Copy();
                Body Boundingbox2 = designBody2.Master.Shape.Copy();

                // Applying each inverse TransformToMaster brings both copies into one frame before
                // they are compared.
                Boundingbox1.Transform(mtest.Inverse);
                Boundingbox2.Transform(mtest1.Inverse);


                // GetCollision gives the relation of the first copy to the second. Only the
                // Contains and IsContained results lead to an offset here; any other result
                // changes no geometry.
                Collision isinDown = Boundingbox1.GetCollision(Boundingbox2);

                // If the first body contains the second, only the second body's end face is
                // offset.
                if (isinDown.Equals(Collision.Contains))//tube en dessous du tube 1
                {
                    designBody2.Master.Shape.OffsetFaces(inputface2, -OffsetVal);
                }
                // If the first body is inside the second, only the first body's end face is
                // offset.
                if (isinDown.Equals(Collision.IsContained))//tube au dessous du tube 1
                {
                    designBody1.Master.Shape.OffsetFaces(inputface1, OffsetVal2);
                }
              

            }


            // These tags are set whenever the command gets this far, even when no offset branch
            // applied. The toggle command reads the first face's tag to decide which way to move
            // the faces.
            profil1.Master.SetTextAttribute("coupe", "DroiteLong");
            profil2.Master.SetTextAttribute("coupe", "DroiteCourt");


            // Clearing the selection makes the count 0, which disables the command on the next
            // update until two objects are selected again.
            Window.ActiveWindow.ActiveContext.Selection = null;


        }


        /// <summary>
        /// Returns the planar and non-planar design faces in the active window's selection, or an
        /// empty array when no window is open.
        /// </summary>
        static ICollection<IDesignFace> SelectedFace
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
