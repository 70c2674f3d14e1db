using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;


namespace SpaceClaim.Api.V22.Examples
{
    class InsertSquareDrawBalayageValidateCapsule : CommandCapsule
    {
        #region Construction / creation

        public const string CommandName = "Weldments_v25r1.InsertSquareDrawBalayageValidate";

        public InsertSquareDrawBalayageValidateCapsule() :
            base(CommandName, Resources.InsertSquareProfilValidateText, Resources.Validate, Resources.InsertSquareProfilValidateHint){}
        
        #endregion

        #region Event handlers

        protected override void OnUpdate(Command command)
        {
            var window = Window.ActiveWindow;
            command.IsChecked = false;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            InsertSquareProfilValidate();
            
        }
        
        #endregion

        #region Private

        private static void InsertSquareProfilValidate()
        {
            Document document = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
          
            Part mpart = window.Document.MainPart;
            string TypeChoisi = InsertSquareProfilComboBox.Command.Text;
            string nomPart = Resources.TubeCarreText + InsertSquareProfilComboBox.Command.Text;
            // Récupération des données longueur largeur épaisseur.

            string[] splitDimProfil = TypeChoisi.Split('x');

            double x = double.Parse(splitDimProfil[0]) * (0.001);
            double y = double.Parse(splitDimProfil[1]) * (0.001);
            double z = double.Parse(splitDimProfil[2]) * (0.001);     // épaisseur

            double z2 = double.Parse(splitDimProfil[2]) * (0.001) * 2;

            // Points constituants le profil
            Point A = Point.Create(x / 2 - z2, y / 2 - z2, 0);
            Point B = Point.Create(-x / 2 + z2, y / 2 - z2, 0);
            Point C = Point.Create(-x / 2 + z2, -y / 2 + z2, 0);
            Point D = Point.Create(x / 2 - z2, -y / 2 + z2, 0);
            Point AC = Point.Create(x / 2, y / 2 - z2, 0);
            Point AB = Point.Create(x / 2 - z2, y / 2, 0);
            Point BA = Point.Create(-x / 2 + z2, y / 2, 0);
            Point BC = Point.Create(-x / 2, y / 2 - z2, 0);
            Point CB = Point.Create(-x / 2, -y / 2 + z2, 0);
            Point CD = Point.Create(-x / 2 + z2, -y / 2, 0);
            Point DC = Point.Create(x / 2 - z2, -y / 2, 0);
            Point DA = Point.Create(x / 2, -y / 2 + z2, 0);

            // Courbes constituants le profil.
            ITrimmedCurve arc1 = CurveSegment.CreateArc(A, AC, AB, Direction.DirZ);
            ITrimmedCurve line1 = CurveSegment.Create(AB, BA);
            ITrimmedCurve arc2 = CurveSegment.CreateArc(B, BA, BC, Direction.DirZ);
            ITrimmedCurve line2 = CurveSegment.Create(BC, CB);
            ITrimmedCurve arc3 = CurveSegment.CreateArc(C, CB, CD, Direction.DirZ);
            ITrimmedCurve line3 = CurveSegment.Create(CD, DC);
            ITrimmedCurve arc4 = CurveSegment.CreateArc(D, DC, DA, Direction.DirZ);
            ITrimmedCurve line4 = CurveSegment.Create(DA, AC);

            ICollection<ITrimmedCurve> curvesc = new List<ITrimmedCurve>();
            curvesc.Add(arc1);
            curvesc.Add(line1);
            curvesc.Add(arc2);
            curvesc.Add(line2);
            curvesc.Add(arc3);
            curvesc.Add(line3);
            curvesc.Add(arc4);
            curvesc.Add(line4);

            //Define new DesignCurves based on the input curves
            List<DesignCurve> designCurves = new List<DesignCurve>();
            foreach (ITrimmedCurve curve in curvesc)
            {
                designCurves.Add(DesignCurve.Create(mpart, (ITrimmedCurve)curve));
            }

            //Define new DesignCurves based on the input curves, offset
            ICollection<ITrimmedCurve> curvesop = new List<ITrimmedCurve>();
            foreach (ITrimmedCurve curve in curvesc)
            {
                curvesop = curve.Offset(Plane.PlaneXY, -z);

                foreach (ITrimmedCurve curveop in curvesop)
                {
                    designCurves.Add(DesignCurve.Create(mpart, (ITrimmedCurve)curveop));
                }
            }

            ICollection<IDocObject> selection = window.ActiveContext.Selection;

            Layer layer1 = document.GetLayer("tube");
            Color color = Settings.Default.CB_colorText;
            if (layer1 == null)
            {
                layer1 = Layer.Create(document, "tube", color);
            }

            // getting the selected entities
            List<ITrimmedCurve> curvesSelec = new List<ITrimmedCurve>();
            foreach (IDocObject selectedObject in selection)
            {
                IDesignCurve designCurve = selectedObject as IDesignCurve;
                if (designCurve != null)
                    curvesSelec.Add(designCurve.Shape);
            }
            if (curvesSelec.Count == 0)
            {
                foreach (DesignCurve origCurvProfile in designCurves)
                    origCurvProfile.Delete();
                return;
            }
            Window.ActiveWindow.ActiveContext.Selection = null;

            // Frame based on starting point and tangent of the first curve in the input
            Point origin = Point.Origin;
            Point pointX = Point.Origin;
            CurveEvaluation Evaluation = null;
            Direction xAxis = Direction.Zero;
            
            if (curvesSelec[0].Geometry.GetType().Name.ToString() != "Line")
            {
                Evaluation =  curvesSelec[0].Geometry.Evaluate(curvesSelec[0].Bounds.Start);
                origin = Evaluation.Point;
                xAxis = Evaluation.Tangent;
            }

            if (curvesSelec[0].Geometry.GetType().Name.ToString() == "Line")
            {
                origin = curvesSelec[0].StartPoint;
                pointX = curvesSelec[0].EndPoint;

                Line directionTangent = Line.CreateThroughPoints(origin, pointX);
                xAxis = directionTangent.Direction;
            }


            Frame frame = Frame.Create(origin, xAxis);

            // Creating a new part
            Part part = Part.Create(document, nomPart);
            IComponent component = Component.Create(mpart, part);

            // I'll need to back-transform my curves as they were defined in global space
            Matrix backTransform = Matrix.CreateMapping(frame);

            // To sweep, I actually need to create the curves localized in the space of the
            //  profile, and then sweep in a straight line. This can be simpler from a 
            //  user perspective to just create a profile in space, but I will have to translate
            //  those curves.
            List<ITrimmedCurve> localizedCrvProfile = new List<ITrimmedCurve>();
            foreach (DesignCurve origCurvProfile in designCurves)
            {
                // Transform the curve
                origCurvProfile.Transform(backTransform);

                // Store it
                localizedCrvProfile.Add(origCurvProfile.Shape);
            }

            // Create a sweep (which uses profile, but which could be replaced by other means,
            //  such as a shape)

            // Using a plane for the transverse curve that we need
            Plane sweepPlane = Plane.Create(frame);
            Profile p = new Profile(sweepPlane, localizedCrvProfile);

            // Create a sweep body
            Body outputBody = Body.SweepProfile(p, curvesSelec);

            // Need a place to put the outputted body, so make a DesignBody
            DesignBody newBody = DesignBody.Create(part, "solid", outputBody);
            newBody.Layer = layer1;

            // Reverse the transform
            foreach (DesignCurve origCurvProfile in designCurves)
            {
                // Remember those curves?  Recall that we locally create them with the intent of sweeping in
                //  a straight line.
                origCurvProfile.Transform(backTransform.Inverse);
            }
            foreach (DesignCurve origCurvProfile in designCurves)
            {
                //Delete the curves
                origCurvProfile.Delete();
            }
        }
        #endregion
    }
}
