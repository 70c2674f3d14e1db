using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.AddInLibrary;
using Cryptlex;

using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class JunctionMasterBiseauCapsule : CommandCapsule
    {
#if DEBUG
        public const string CommandName = "Weldments_v25r1.JunctionMasterBiseau";
#else
        public const string CommandName = "Weldments_v25r1.JunctionMasterBiseau";
#endif

        public JunctionMasterBiseauCapsule()
            : base(
                CommandName,
                global::SpaceClaim.Api.V22.Examples.Properties.Resources.ProfilConnectText,
                global::SpaceClaim.Api.V22.Examples.Properties.Resources.ProfilConnectBiseau,
                global::SpaceClaim.Api.V22.Examples.Properties.Resources.ProfilConnectHint)

        {
        }


        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {

            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("<PRODUCT_DATA>");
                LexActivator.SetProductId("<PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                int isactivated = LexActivator.IsLicenseGenuine();
                int istrialgenuine = LexActivator.IsTrialGenuine();
                if (isactivated == LexStatusCodes.LA_OK || istrialgenuine == LexStatusCodes.LA_OK)
                {
                    string message = "License is activated: " + isactivated;
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;
                }
                else
                {
                    string message = "License is not activated: " + isactivated;
                    command.IsEnabled = false;
                }

            }
            catch (LexActivatorException ex)
            {
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(message);
            }
        }

        private static ICollection<IDesignFace> SelectedFace =>
           Window.ActiveWindow?.ActiveContext.GetSelection<IDesignFace>() ?? new IDesignFace[0];


        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            Debug.Assert(part != null, "part != null");

            // Get the selected objects from the window
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            List<IDocObject> selectedStuff = new List<IDocObject>();
            foreach (var item in selection)
            {
                selectedStuff.Add(item);


            }

            IDesignBody body1 = selectedStuff[0] as IDesignBody;
            IDesignBody body2 = selectedStuff[1] as IDesignBody;
            if (body1 == null || body2 == null)
                return;



            //get picking point from active window to set the tag from this point on weldment body
            Point? selPoint1 = Window.ActiveWindow.ActiveContext.GetSelectionPoint(body1);
            Point? selPoint2 = Window.ActiveWindow.ActiveContext.GetSelectionPoint(body2);
            if (!selPoint1.HasValue || !selPoint2.HasValue)
                return;
            Point pick_point1 = selPoint1.Value;
            Point pick_point2 = selPoint2.Value;


            ICollection<IDesignFace> identifyFaces1 = body1.Faces;
            ICollection<IDesignFace> identifyFaces2 = body2.Faces;





            IDesignFace face1 = null;
            IDesignFace face2 = null;



            List<IDesignFace> groupFaces1 = new List<IDesignFace>();
            List<IDesignFace> groupFaces2 = new List<IDesignFace>();

            double closestFaceDistance1 = Double.PositiveInfinity;
            double closestFaceDistance2 = Double.PositiveInfinity;



            //get face with tag "facetoconnect"
            foreach (IDesignFace face in identifyFaces1)
            {
                string facetag = null;
                if (face.Master.TryGetTextAttribute("facetoconnect", out facetag))
                {
                    if (facetag == "oui")
                    {
                        groupFaces1.Add(face);
                    }
                }
            }

            foreach (IDesignFace face in identifyFaces2)
            {
                string facetag = null;
                if (face.Master.TryGetTextAttribute("facetoconnect", out facetag))
                {
                    if (facetag == "oui")
                    {
                        groupFaces2.Add(face);
                    }
                }
            }



            foreach (IDesignFace face in groupFaces1)
            {
                SurfaceEvaluation eval = face.Shape.ProjectPoint(pick_point1);
                double distance = (eval.Point.Vector - pick_point1.Vector).Magnitude;
                if (distance < closestFaceDistance1)
                {
                    closestFaceDistance1 = distance;
                    face1 = face;
                }

            }

            foreach (IDesignFace face in groupFaces2)
            {
                SurfaceEvaluation eval = face.Shape.ProjectPoint(pick_point2);
                double distance = (eval.Point.Vector - pick_point2.Vector).Magnitude;
                if (distance < closestFaceDistance2)
                {
                    closestFaceDistance2 = distance;
                    face2 = face;
                }
            }

            if (face1 == null || face2 == null)
                return;

            List<IDocObject> selectedtest = new List<IDocObject>();

            selectedtest.Add(face1);
            selectedtest.Add(face2);



            window.ActiveContext.Selection = selectedtest;

            
            //Define which cut is to use depending on angle between face to cut
            SurfaceEvaluation planeEval1 = face1.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
            Direction Dir1 = planeEval1.Normal.UnitVector.Direction;
            SurfaceEvaluation planeEval2 = face2.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
            Direction Dir2 = planeEval2.Normal.UnitVector.Direction;

            double angle1 = AddInHelper.AngleBetween(Dir1, Dir2);
            if (double.IsNaN(angle1))
            {
                angle1 = 90;
            }
            else
            {
                angle1 = Math.Abs(((180 * angle1) / Math.PI) - 90);
            }

            if (Math.Round(angle1, 2) == 0)
            {


                string caption = null;
                
                if (face1.Master.TryGetTextAttribute("profil", out caption))
                {
                    if ((caption == "square") || (caption == "rectangle") || (caption == "UPN") || (caption == "UPE") || (caption == "IPE") || (caption == "IPN") || (caption == "HEA") || (caption == "HEB") || (caption == "Lsquare") || (caption == "Lrectangle") || caption == "T")
                    {
                        string caption2 = null;
                        if (face1.Master.TryGetTextAttribute("coupe", out caption2))
                        {
                            if (caption2 == "null")
                            {
                                Command.Execute(JunctionBiseauTaperFacesCapsule.CommandName);
                            }
                            if (caption2 == "DroiteLong")
                            {
                                Command.Execute(JunctionTubeDroitToBiseauCapsule.CommandName);
                            }
                            if (caption2 == "DroiteCourt")
                            {
                                Command.Execute(JunctionTubeDroitToBiseauCapsule.CommandName);
                            }
                            if (caption2 == "Biseau")
                            {
                                MessageBox.Show("Already done");
                            }

                        }
                    }
                

                
                if (caption == "round")
                {
                    string caption2 = null;
                    if (face1.Master.TryGetTextAttribute("coupe", out caption2))
                    {
                        if (caption2 == "null")
                        {
                            Command.Execute(ProfilConnectCCapsule.CommandName);
                        }
                        if (caption2 == "DroiteLong")
                        {
                            Command.Execute(JunctionTubeRondDroitToBiseauCapsule.CommandName);

                        }
                        if (caption2 == "DroiteCourt")
                        {
                            Command.Execute(JunctionTubeRondDroitToBiseauCapsule.CommandName);
                        }
                    }
                }
                }
            }
            if (Math.Round(angle1, 2) > 0)
            {
                Command.Execute(ProfilConnectCCapsule.CommandName);
            }

        }
    }
}
