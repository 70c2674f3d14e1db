/*
 * Adds a command that is enabled only while a license or trial checks as genuine, and that, when
 * run, adjusts two selected profile bodies so they meet. For each selected face it builds a frame
 * from the face normal and its longest edge, measures the owning body in that frame, and picks the
 * adjacent planar face whose size matches the cross-section and lies nearest the pick point. A
 * cylindrical face hands control to a separate tube command instead. It then measures a thickness
 * from faces next to the second picked face, offsets the first picked face by plus that value and
 * the second by minus it, and clears the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Drawing;
using Cryptlex;
using System.Windows.Forms;
using IPoint = SpaceClaim.Api.V22.Geometry.Point;
using SpaceClaim.Api.V22.Examples.Properties;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// CommandCapsule for a Command that joins two selected profiles with a straight connection.
    /// </summary>
    class ProfilConnectBodySelDroitCapsule : CommandCapsule
    {

        /// <summary>
        /// Command name.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilConnectBodySelDroit";

        /// <summary>
        /// Creates a new instance of the command.
        /// </summary>
        public ProfilConnectBodySelDroitCapsule()
            : base(CommandName,
                Resources.ProfilConnectDroitBodyText,
                Resources.ProfilConnectDroitBody,
                Resources.ProfilConnectDroitBodyHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled; only OnUpdate can enable it after the license check.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
           // license
            command.IsEnabled = false;

            try
            {
                // Product data and id are set on every update, before the genuine checks that use
                // them.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                // Either a genuine license or a genuine trial is enough to enable the command.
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
                // The command stays disabled here because it was set false before the try block.
                string displayText = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(displayText);
            }
        }

        /// <summary>
        /// Runs only when enabled. It returns early with the same message box on any selection it
        /// cannot handle, before any geometry is changed.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            // Get the selected Document objects.
            Window win = Window.ActiveWindow;
            Part mainPart = win.Document.MainPart;
            System.Diagnostics.Debug.Assert(mainPart != null, "part != null");

            ICollection<IDocObject> selection = win.ActiveContext.Selection;
            List< IDocObject> selectedItens = new List<IDocObject>();
            // Liste face externe
            List<IDocObject> facesExternes = new List<IDocObject>();

            foreach (IDocObject selecObj in selection)
            {
                selectedItens.Add(selecObj);
            }
            // At least two items are needed because the later steps read list indices 0 and 1. Any
            // extra items are still checked in the loop below but are otherwise ignored.
            if (selectedItens.Count < 2)
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }
            IDesignFace face1= selectedItens[0] as IDesignFace ;
            IDesignFace face2 = selectedItens[1] as IDesignFace;

            IComponent compo1 = (IComponent)selectedItens[0].GetAncestor<IComponent>();
            IComponent compo2 = (IComponent)selectedItens[1].GetAncestor<IComponent>();

            IDesignBody body1 = selectedItens[0].GetAncestor<IDesignBody>();
            Body shape = body1.Master.Shape;


            IDesignBody body2 = selectedItens[1].GetAncestor<IDesignBody>();
            IDesignFace faceExt = null;

             List<IDesignFace> facesLateralesPerpendiculaire = new List<IDesignFace>();
            List<IDesignFace> faceExtSel = new List<IDesignFace>();

            foreach (IDocObject selecObj in selection)
            {
                // Every selected item must be a face, so one non-face aborts the whole command.
                IDesignFace faceSel = selecObj as IDesignFace;
                if (faceSel == null)
                {
                    MessageBox.Show("Vérifier la séléction");
                    return;
                }
                ICollection<IDesignFace> faces = faceSel.AdjacentFaces;
                // These defaults are perpendicular to each other, so a face that is neither planar
                // nor cylindrical passes the perpendicular check with this default frame.
                Direction directionNormalFaceProfil=Direction.DirX;
                Direction directionprofil = Direction.DirY;

                // liste arrête de la face externe
                ICollection<IDesignEdge> arretesFaceExt = faceSel.Edges;
                ICollection<IDocObject> facePerpendiculaireProfil = new List<IDocObject>();

                // recherche arrêt la plus longue 
                double buffLongArrete=0;
                IDesignEdge edgeLong = null;
                // Keeps the first edge of the greatest length. A strict comparison means ties keep
                // the earlier edge and zero-length edges are never chosen.
                foreach (IDesignEdge edge in arretesFaceExt)
                {
                    double longuEdge = edge.Shape.Length;
                    if (longuEdge > buffLongArrete )
                    {
                        buffLongArrete = longuEdge;
                        edgeLong = edge;
                    }
                }



                // Matches on the geometry's string form, so only Plane geometry reaches this
                // branch; its normal at UV (0,0) becomes the frame's X axis.
                if (faceSel.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    SurfaceEvaluation eval = faceSel.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    SpaceClaim.Api.V22.Geometry.Point  pointProfil = eval.Point;
                    directionNormalFaceProfil = eval.Normal.UnitVector.Direction;

                    // A straight longest edge gives the profile direction. Any other edge shape
                    // falls back to some direction perpendicular to the normal.
                    if (edgeLong.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                    { directionprofil = edgeLong.Shape.GetGeometry<Line>().Direction; }

                    if (edgeLong.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                    { directionprofil = directionNormalFaceProfil.ArbitraryPerpendicular; }

                    
                } 

                // si tube
                if (faceSel.Shape.Geometry.GetType().Name == "Cylinder")
                {
                    // Hands the whole selection to the tube command and stops, so no faces are
                    // processed after a cylinder.
                    Command.Execute("Weldments_v25r1.ProfilConnectBodySelDroitTube");
                    return;
                }


                // vérification s'il s'agit d'une surface deux faces

                if (directionprofil.IsPerpendicular(directionNormalFaceProfil) == false)
                {
                    // Reached when the two axes are not perpendicular; the frame built next uses
                    // both of them as axes.
                    MessageBox.Show("Vérifier la séléction");
                    return ;
                }


                // Direction du profil
                //-------------------------------------
                Frame frameProfil = Frame.Create(SpaceClaim.Api.V22.Geometry.Point.Origin, directionNormalFaceProfil, directionprofil);
                
                Matrix matriceProfil = Matrix.CreateMapping(frameProfil);
                // The body is measured with the inverse frame mapping, so the box sizes follow the
                // frame axes rather than world axes.
                Box boxProfil = faceSel.GetAncestor<IDesignBody>().Shape.GetBoundingBox(matriceProfil.Inverse, true);
                // déerminer les dimensions du profil
                List<double> dimensionProfil = new List<double>() ;
                // Sizes in model units are scaled by 1000 and rounded to two decimals, then sorted
                // ascending. This keeps tiny numeric noise from breaking the equality test below.
                dimensionProfil.Add(Math.Round(boxProfil.Size.X * 1000, 2));
                dimensionProfil.Add(Math.Round(boxProfil.Size.Y * 1000, 2));
                dimensionProfil.Add(Math.Round(boxProfil.Size.Z * 1000, 2));
                dimensionProfil.Sort();

                // Liste point à partir de la face extrene;
                IDesignFace faceExtRama=null;
                ICollection<IDocObject> listefaceExt = new List<IDocObject>();

                foreach (IDesignFace faceAdja in faces)
                {
                    if (faceAdja.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                    { continue; }
                    Box boxFace = faceAdja.Shape.GetBoundingBox(matriceProfil.Inverse, true);

                    List<double> dimensionFaceAdja = new List<double>();
                    dimensionFaceAdja.Add(Math.Round(boxFace.Size.X * 1000, 2));
                    dimensionFaceAdja.Add(Math.Round(boxFace.Size.Y * 1000, 2));
                    dimensionFaceAdja.Add(Math.Round(boxFace.Size.Z * 1000, 2));
                    dimensionFaceAdja.Sort();
                    // Keeps a face whose two larger sizes equal the body's two smaller sizes.
                    // Example: a body measuring 40, 60 and 2000 matches an adjacent face sized 0,
                    // 40 and 60, since 40 = 40 and 60 = 60.
                    if (dimensionProfil[0]==dimensionFaceAdja[1] & dimensionProfil[1]==dimensionFaceAdja[2])
                    {
                        
                        listefaceExt.Add(faceAdja);
                    }
                    
                    
                }
                // The point where the user clicked the face is needed to pick among the matching
                // faces.
                if (!Window.ActiveWindow.ActiveContext.GetSelectionPoint(faceSel).HasValue)
                {
                    MessageBox.Show("Vérifier la séléction");
                    return;
                }
                SpaceClaim.Api.V22.Geometry.Point facePickPoint = Window.ActiveWindow.ActiveContext.GetSelectionPoint(faceSel).Value;
                double distancePoint = Double.PositiveInfinity;
                ICollection<IDesignEdge> arretes =face1.Edges;

                double distanceMin = Double.PositiveInfinity;
                double distanceMinEnd = 0;

                faceExt = null;
                foreach (IDesignFace item in listefaceExt)
                {
                     // Each candidate gets the distance from the pick point to its projection on
                     // that face. The closest candidate wins, and the first one wins a tie.
                     SurfaceEvaluation eval = item.Shape.ProjectPoint(facePickPoint);
                    double DistBuffer=((eval.Point.Vector - facePickPoint.Vector).Magnitude);
                    if (DistBuffer < distancePoint)
                    {
                        distancePoint = DistBuffer;
                        faceExt = item;
                        

                    }
                  

                  
                   
                }
                if (faceExt == null)
                {
                    MessageBox.Show("Vérifier la séléction");
                    return;
                }
                // The chosen face is stored once per selected face, so index 0 and index 1 follow
                // the selection order.
                facesExternes.Add(faceExt);
                faceExtSel.Add(faceExt);
                facesLateralesPerpendiculaire.Add(faceExt);



            }

            // The normal of the first chosen face at UV (0,0) is the reference direction for the
            // thickness search.
            SurfaceEvaluation evaltest = ((ISurfaceShape)facesLateralesPerpendiculaire[0].Shape).Geometry.Evaluate(PointUV.Create(0,0));
            Direction directionPremierPRrofil = evaltest.Normal.UnitVector.Direction;

            ICollection<IDesignFace> facesAdjaGestion= facesLateralesPerpendiculaire[1].AdjacentFaces;
            List<double> distanceList = new List<double>();

            // Only planar faces next to the second chosen face that are parallel to that normal
            // count. A zero separation, meaning touching or coincident faces, is skipped.
            foreach (IDesignFace faceAdj in facesAdjaGestion)
            {
                if (faceAdj.Shape.Geometry.GetType().Name != "Plane")
                { continue; }

                SurfaceEvaluation evaltestAdja = ((ISurfaceShape)faceAdj.Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                Direction directionAdjaProfil = evaltestAdja.Normal.UnitVector.Direction;
                if (directionAdjaProfil.IsParallel(directionPremierPRrofil))
                {
                    double distance = ((ITrimmedGeometry)faceAdj.Shape).GetClosestSeparation((ITrimmedGeometry)facesLateralesPerpendiculaire[0].Shape).Distance;
                    if (distance > 0)
                    {
                        distanceList.Add(distance);
                    }
                }

            }

            // Sorted and then reversed, so the list runs in descending order and index 0 is the
            // largest. Example: 0.005 and 0.012 give 0.012.
            distanceList.Sort();
            distanceList.Reverse();

            if (distanceList.Count == 0)
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }
            double epaicrochet = distanceList[0];

            Face faceCouper1 = facesLateralesPerpendiculaire[0].Master.Shape;
            List<Face> listeFaceCouper1 = new List<Face>();
            listeFaceCouper1.Add(faceCouper1);
            Body bodyModif1 = faceCouper1.Body;
            // The first chosen face is offset by plus the thickness and the second by minus it.
            // The absolute value keeps the signs fixed.
            bodyModif1.OffsetFaces(listeFaceCouper1, (Math.Abs(epaicrochet)));
            Face faceCouper2 = facesLateralesPerpendiculaire[1].Master.Shape;
            List<Face> listeFaceCouper2 = new List<Face>();
            listeFaceCouper2.Add(faceCouper2);
            Body bodyModif2 = faceCouper2.Body;
            bodyModif2.OffsetFaces(listeFaceCouper2, -(Math.Abs(epaicrochet)));

            // vidage de la liste
            win.ActiveContext.Selection = null;


          
        }

        /// <summary>
        /// Returns the faces in the active selection, or an empty array when no window is active.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window win = Window.ActiveWindow;
                if (win != null)
                    return win.ActiveContext.GetSelection<IDesignFace>();
                else
                    return new IDesignFace[0];
            }
        }

    }
}
