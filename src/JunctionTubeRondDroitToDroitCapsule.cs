/*
 * Swaps which of two already joined tubes runs long at a square butt joint. It reads the "coupe"
 * attribute left on the first selected end face and moves both end faces by one profile dimension
 * in opposite directions. OnUpdate uses the same license and trial checks and two-object selection
 * rule as the other junction command. OnExecute builds a frame from each end face's normal and its
 * longest edge. It takes the middle side of the first body's bounding box in that frame as the
 * offset, then offsets the two master faces and exchanges their "DroiteLong"/"DroiteCourt" tags so
 * the command can be run again to switch back.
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
    class JunctionTubeRondDroitToDroitCapsule : CommandCapsule
    {
        /// <summary>
        /// The command name uniquely identifies your add-in command.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.JunctionTubeRondDroitToDroit";

        public JunctionTubeRondDroitToDroitCapsule()
          : base(JunctionTubeRondDroitToDroitCapsule.CommandName, Resources.ProfilConnectDroitBodyText, Resources.ProfilConnectDroitBody, Resources.ProfilConnectDroitBodyHint)
        { }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        /// <summary>
        /// The command is enabled only when the license or trial is genuine and exactly two objects
        /// are selected. A LexActivatorException is shown in a message box and leaves the command
        /// disabled.
        /// </summary>
        protected override void OnUpdate(Command command)//-activation
        {
        // This default of disabled holds if the checks throw.
        command.IsEnabled = false;
            try
            {
                // Initialize LexActivator.
                LexActivator.SetProductData(@"PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId(@"PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                // Check if the license is genuine or the trial is genuine.
                int genuineResult = LexActivator.IsLicenseGenuine();
                int trialResult = LexActivator.IsTrialGenuine();
                if (genuineResult == LexStatusCodes.LA_OK || trialResult == LexStatusCodes.LA_OK)
                {
                    // License is genuine or it is a genuine trial.
                    string genuinemessage = "License is activated: " + genuineResult;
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
                MessageBox.Show(message);
            }

    }

        /// <summary>
        /// The first selected face must carry the "coupe" tag written by the junction command. Its
        /// value decides which direction each face moves.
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

            // The selection is copied into a list so the two faces can be read by index; selection
            // order decides which face is profil1.
            foreach (IDocObject p in docObjects)
            {
                listsortiedocs.Add(p);
            }
            //premiere face
            IComponent component1 = listsortiedocs[0].GetAncestor<IComponent>();
            IComponent component2 = listsortiedocs[1].GetAncestor<IComponent>();

            Matrix matrixini1 = component1 != null ? component1.Master.Placement : Matrix.Identity;
            Matrix matrixini2 = component2 != null ? component2.Master.Placement : Matrix.Identity;

            IDesignFace profil1 = listsortiedocs[0] as IDesignFace;
            IDesignFace profil2 = listsortiedocs[1] as IDesignFace;
            // Both objects must be design faces; otherwise the user is told to check the selection
            // and nothing changes.
            if (profil1 == null || profil2 == null)
            {
                MessageBox.Show("Vérifier la sélection");
                return;
            }
            IDesignBody designBody1 = profil1.Parent as IDesignBody;
            IDesignBody designBody2 = profil2.Parent as IDesignBody;
            Matrix mtest = ((IDocObject)designBody1).TransformToMaster;
            Matrix mtest1 = ((IDocObject)designBody2).TransformToMaster;

            Direction normaledge2 = Direction.DirX; //initialisé quelque part
            Direction diredge2 = Direction.DirY; //initialisé au hasard
            

            //recherche arete la plus longue
            ICollection<IDesignEdge> edgesProfil1 = profil1.Edges;
            List<IDocObject> inputlsitRealAxis = new List<IDocObject>();
            List<IDocObject> outputlistRealAxis = new List<IDocObject>();
            List<IDocObject> inputlistOGFaceOGTubeSel = new List<IDocObject>();
            double lengthmaxedge = 0;
            IDesignEdge designEdgedelongprofil = null;

            // Finds the longest edge of the first end face. The comparison is strict, so among
            // equal lengths the first one visited wins, and the result stays null if the face has
            // no edges.
            foreach (IDesignEdge cc in edgesProfil1)
            {
                double longedge = cc.Shape.Length;
                if (longedge > lengthmaxedge)
                {
                    lengthmaxedge = longedge;
                    designEdgedelongprofil = cc;
                }
            }

            //recherche du frame
             if (profil1.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
            {
                // The normal at UV (0,0) is the plane normal and becomes the frame's X axis.
                SurfaceEvaluation eval = ((IHasTrimmedSurface)profil1).Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                Point origin = eval.Point;
                normaledge2 = eval.Normal.UnitVector.Direction;
                // A straight longest edge gives the frame's second axis, aligning the box with the
                // profile's sides. A curved longest edge, such as on a round tube, falls back to
                // any direction perpendicular to the normal.
                if (designEdgedelongprofil.Shape.Geometry.ToString()== "SpaceClaim.Api.V22.Geometry.Line")
                {
                    diredge2 = designEdgedelongprofil.Shape.GetGeometry<Line>().Direction;
                }
                if (designEdgedelongprofil.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                {
                    diredge2 = normaledge2.ArbitraryPerpendicular;
                }
            }



            // The frame needs two perpendicular axes. If the check fails, the command only shows a
            // message and changes nothing. A non-planar face keeps the default X/Y axes, which
            // pass this check.
            if (!diredge2.IsPerpendicular(normaledge2)) 
            {
                MessageBox.Show("Vérifier la sélection");
              
            }


            else
            {
                // Frame.Create uses the normal as the X direction and the edge direction as Y. The
                // world origin is used because only the box size is needed, not its position.
                Frame frame1 = Frame.Create(Point.Origin, normaledge2, diredge2);
                // The inverse of this mapping expresses the body in frame coordinates, so the
                // bounding box is aligned with the profile.
                Matrix mframe1 = Matrix.CreateMapping(frame1);
                //pre-calcul profil fait
                Box boxres1 = ((IHasTrimmedSpace)designBody1).Shape.GetBoundingBox(mframe1.Inverse, true);

                List<double> listAx1 = new List<double>();
                // Sizes are scaled by 1000 and rounded to two decimals, then sorted so the middle
                // value can be chosen regardless of axis order.
                listAx1.Add(Math.Round(boxres1.Size.X * 1000, 2));
                listAx1.Add(Math.Round(boxres1.Size.Y * 1000, 2));
                listAx1.Add(Math.Round(boxres1.Size.Z * 1000, 2));
                listAx1.Sort();


                Direction normaledge3 = Direction.DirX; //init
                Direction diredge3 = Direction.DirY; //init
                              
               // The same longest-edge and frame search runs for the second end face and its body.
               ICollection<IDesignEdge> edgesProfil2 = profil2.Edges;
                double lengthmaxedge2 = 0;
                IDesignEdge designEdgedelongprofil2 = null;

                // The comparison is strict here too, so the first of several equally long edges is
                // kept.
                foreach (IDesignEdge cc in edgesProfil2)
               {
                   double longedge = cc.Shape.Length;
                   if (longedge > lengthmaxedge2)
                   {
                       lengthmaxedge2 = longedge;
                       designEdgedelongprofil2 = cc;
                   }
               }

               //recherche du frame
                if (profil2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
               {
                   // As for the first face, the normal at UV (0,0) is the X axis and the longest
                   // straight edge gives Y.
                   SurfaceEvaluation eval = ((IHasTrimmedSurface)profil2).Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                   normaledge3 = eval.Normal.UnitVector.Direction;
                   if (designEdgedelongprofil2.Shape.Geometry.ToString()== "SpaceClaim.Api.V22.Geometry.Line")
                   {
                       diredge3 = designEdgedelongprofil2.Shape.GetGeometry<Line>().Direction;
                   }
                   if (designEdgedelongprofil2.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                   {
                       diredge3 = normaledge3.ArbitraryPerpendicular;
                   }
               }



           // A failed perpendicularity check for the second frame likewise ends the command with
           // only a message.
           if (!diredge3.IsPerpendicular(normaledge3)) 
                {
                    MessageBox.Show("Vérifier la séléction");
              
                }



                else
                {
                    Frame frame2 = Frame.Create(Point.Origin, normaledge3, diredge3);
                    Matrix mframe2 = Matrix.CreateMapping(frame2);
                    //pre-calcul profil fait
                    Box boxres2 = ((IHasTrimmedSpace)designBody2).Shape.GetBoundingBox(mframe2.Inverse, true);

                    // The second body's box sizes are scaled, rounded and sorted the same way as
                    // the first.
                    List<double> listAx2 = new List<double>();
                    listAx2.Add(Math.Round(boxres2.Size.X * 1000, 2));
                    listAx2.Add(Math.Round(boxres2.Size.Y * 1000, 2));
                    listAx2.Add(Math.Round(boxres2.Size.Z * 1000, 2));
                    listAx2.Sort();



                    // Offsets are applied through master faces, so the change shows in every
                    // occurrence of these masters.
                    List<Face> inputfaceprofil1 = new List<Face>();
                    List<Face> inputfaceprofil2 = new List<Face>();
                    inputfaceprofil1.Add(profil1.Master.Shape);
                    inputfaceprofil2.Add(profil2.Master.Shape);

                    // The middle box side of the first body, scaled back by 0.001, is the offset.
                    // For sizes 0.04, 0.06 and 1.2 the list is {40, 60, 1200}, so OffsetVal is 60
                    // × 0.001 = 0.06.
                    double OffsetVal = listAx1[1] * 0.001;


                    string typeofCut;
                    // Only the first face's tag is read. If it has no "coupe" attribute, no branch
                    // runs and the geometry stays as it was.
                    if (profil1.Master.TryGetTextAttribute("coupe", out typeofCut))

                    {
                        // A "null" value means no square junction has been applied yet, so nothing
                        // is moved.
                        if (typeofCut == "null")
                        {
                            MessageBox.Show("Please apply a junction before switch");
                        }


                        // If the first face is the long end, it is pulled back and the second is
                        // pushed out by the same amount, and the tags are swapped.
                        if (typeofCut == "DroiteLong")//soudure droite->droite
                        
                            

                        {
                            // Equal and opposite offsets mean that running the command twice
                            // returns both tubes to their starting lengths.
                            designBody1.Master.Shape.OffsetFaces(inputfaceprofil1, -OffsetVal);
                            designBody2.Master.Shape.OffsetFaces(inputfaceprofil2, OffsetVal);
                            profil1.Master.SetTextAttribute("coupe", "DroiteCourt");
                            profil2.Master.SetTextAttribute("coupe", "DroiteLong");

                        }

                        // This is the reverse of the "DroiteLong" case: the first face grows, the
                        // second shrinks, and the tags go back.
                        if (typeofCut == "DroiteCourt")//soudure droite->droite
                            
                            
                        {
                            designBody1.Master.Shape.OffsetFaces(inputfaceprofil1, OffsetVal);
                            designBody2.Master.Shape.OffsetFaces(inputfaceprofil2, -OffsetVal);
                            profil1.Master.SetTextAttribute("coupe", "DroiteLong");
                            profil2.Master.SetTextAttribute("coupe", "DroiteCourt");

                        }

                        // Faces tagged "Biseau" belong to an angle cut, which this command does
                        // not switch.
                        if (typeofCut == "Biseau")
                        {
                            MessageBox.Show("Not for angle cut");

                        }

                    }
                    // Clearing the selection disables the command on the next update. The
                    // selection is cleared only when both frames were valid.
                    Window.ActiveWindow.ActiveContext.Selection = null;
                }
            }
        }


        /// <summary>
        /// Returns the selected design faces in the active window, or an empty array when no window
        /// is open.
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
