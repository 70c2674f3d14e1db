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
    class JunctionBiseauToDroitTaperFacesCapsule : CommandCapsule
    {
#if DEBUG
        public const string CommandName = "Weldments_v25r1.JunctionBiseauToDroitTaperFaces";
#else
        public const string CommandName = "Weldments_v25r1.JunctionBiseauToDroitTaperFaces";
#endif

        public JunctionBiseauToDroitTaperFacesCapsule()
            : base(
                CommandName, "JunctionBiseauToDroitTaperFaces",
                global::SpaceClaim.Api.V22.Examples.Properties.Resources.ProfilConnectBiseau,
                global::SpaceClaim.Api.V22.Examples.Properties.Resources.ProfilConnectBiseauHint)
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
                        command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2  ;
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
            IDesignFace longestFace1 = null;
            IDesignFace longestFace2 = null;
            foreach (var item in selection)
            {
                selectedStuff.Add(item);


            }

            IDesignFace face1 = selectedStuff[0] as IDesignFace;
            IDesignFace face2 = selectedStuff[1] as IDesignFace;
            if (face1 == null || face2 == null)
                return;

            IDesignBody body1 = face1.Parent;
            IDesignBody body2 = face2.Parent;





            IComponent CompActive = selectedStuff[0].GetAncestor<IComponent>();
            IComponent CompSelected = selectedStuff[1].GetAncestor<IComponent>();

            Matrix MasterPlacementCompActive = CompActive != null ? CompActive.Master.Placement : Matrix.Identity;
            Matrix MasterPlacementCompSelected = CompSelected != null ? CompSelected.Master.Placement : Matrix.Identity;

            //Get longest edge on each body to define the cut direction plane
            ICollection<IDesignEdge> DraftbodyEdgeList1 = body1.Edges;
            double bodyEdgeLenght1 = 0.0;
            IDesignEdge longestbodyEdge1 = null;


            foreach (IDesignEdge edge in DraftbodyEdgeList1)
            {
                double edgeLength = edge.Shape.Length;
                if (edgeLength > bodyEdgeLenght1)
                {
                    bodyEdgeLenght1 = edgeLength;
                    longestbodyEdge1 = edge;
                }
            }

            ICollection<IDesignEdge> DraftbodyEdgeList2 = body2.Edges;
            double bodyEdgeLenght2 = 0.0;
            IDesignEdge longestbodyEdge2 = null;


            foreach (IDesignEdge edge in DraftbodyEdgeList2)
            {
                double edgeLength = edge.Shape.Length;
                if (edgeLength > bodyEdgeLenght2)
                {
                    bodyEdgeLenght2 = edgeLength;
                    longestbodyEdge2 = edge;
                }
            }
            //Get edge's faces

            ICollection<IDesignFace> edgeFaces1 = longestbodyEdge1.Faces;
            ICollection<IDesignFace> edgeFaces2 = longestbodyEdge2.Faces;

            //Get largest planar face adjacent to edge 1

            double edgeFaceArea1 = 0.0;

            foreach (IDesignFace edgeFace1 in edgeFaces1)
            {
                if (edgeFace1.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                { }
                else
                {
                    double faceArea = edgeFace1.Shape.Area;
                    if ((faceArea > edgeFaceArea1))
                    {
                        edgeFaceArea1 = faceArea;
                        longestFace1 = edgeFace1;
                    }

                }
            }

            if (longestFace1 == null)
                return;
            SurfaceEvaluation planeEval1 = longestFace1.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
            Direction Dir11 = planeEval1.Normal.UnitVector.Direction;

            //Get largest planar face adjacent to edge 2

            edgeFaceArea1 = 0.0;

            foreach (IDesignFace edgeFace2 in edgeFaces2)
            {
                if (edgeFace2.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                { }
                else
                {
                    double faceArea = edgeFace2.Shape.Area;
                    if ((faceArea > edgeFaceArea1))
                    {
                        edgeFaceArea1 = faceArea;
                        longestFace2 = edgeFace2;
                    }

                }
            }



            if (longestFace2 == null)
                return;
            double BodiesFaceDist = 0;

            //Get body's faces that are paralell to cut plane
            ICollection<IDesignFace> identifyingFaces = body1.Faces;
            List<double> faceDistance = new List<double>();
            foreach (IDesignFace face in identifyingFaces)
            {
                if (face.Shape.Geometry.GetType().Name != "Plane")
                { }
                else
                {
                    SurfaceEvaluation planeEval = face.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Direction Dir1 = planeEval.Normal.UnitVector.Direction;
                    double distance = 0;

                    if (Dir1.IsParallel(Dir11))
                    {
                        var distanceInfo = face.Shape.GetClosestSeparation(longestFace1.Shape);
                        double distBodies = distanceInfo.Distance;
                        if (distBodies > 0)
                        {
                            if (distBodies > distance)
                            {
                                distance = distBodies;
                                faceDistance.Add(distBodies);
                            }
                        }
                    }


                }


            }

           //Take the largest distance as the wanted offset between faces
            faceDistance.Sort();
            faceDistance.Reverse();
            BodiesFaceDist = faceDistance[0];



            List<SpaceClaim.Api.V22.Modeler.Face> facesTaper = new List<SpaceClaim.Api.V22.Modeler.Face>();
            List<SpaceClaim.Api.V22.Modeler.Face> facesTaper2 = new List<SpaceClaim.Api.V22.Modeler.Face>();

          
            facesTaper.Add(face1.Master.Shape);
            facesTaper2.Add(face2.Master.Shape);

            //Apply taper face to get 0° degrees angle
            (body1.Original.Master.Shape).TaperFaces(facesTaper, ((longestFace1.Master.Shape).GetGeometry<SpaceClaim.Api.V22.Geometry.Plane>()), 0);
            (body2.Original.Master.Shape).TaperFaces(facesTaper2, ((longestFace2.Master.Shape).GetGeometry<SpaceClaim.Api.V22.Geometry.Plane>()), 0);

            // Apply offset to the selected face of the second body only
            (body2.Master.Shape).OffsetFaces(facesTaper2, -BodiesFaceDist);

            //Give a unique reference to desinate the cut type use to ID the weldment body to create
            (face1.Master).SetTextAttribute("coupe", "DroiteLong");
            (face2.Master).SetTextAttribute("coupe", "DroiteCourt");


            Window.ActiveWindow.ActiveContext.Selection = null;
        }
    }
}
