/*
 * Builds a tube solid by sweeping an annular profile along the design curves currently selected.
 * The profile size comes from the InsertTubeProfilComboBox text. Two circles are drawn as
 * temporary design curves at the world origin, moved onto a frame at the start of the first
 * selected curve, swept as one profile, then moved back and deleted. The result goes into a new
 * part that is named after the profile text, inserted as a component of the main part and placed
 * on the layer named tube.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Cryptlex;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertTubeDrawBalayageValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertTubeDrawBalayageValidate";
        public InsertTubeDrawBalayageValidateCapsule()
             : base(CommandName,
                 Properties.Resources.ValidateText,
                 Properties.Resources.Validate,
                 Properties.Resources.InsertTubeDrawHint)
        {

        }
        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            InsertTubeDrawValidate();
        }
        private static void InsertTubeDrawValidate()
        {
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;

            //get properies value 
            string properties = InsertTubeProfilComboBox.Command.Text;
            // Text is read as diameter x thickness: "33.7x3.2" gives 0.0337 and 0.0032 after the
            // 0.001 scale. Text without an x yields one element, so reading index 1 throws.
            char[] delimiterChars = { 'x' };
            string[] profilTube = properties.Split(delimiterChars);
            double diameter = double.Parse(profilTube[0], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
            double thickness = double.Parse(profilTube[1], System.Globalization.CultureInfo.InvariantCulture) * 0.001;

            // calculate generatrix offset
            Circle circle = Circle.Create(Frame.World, diameter / 2);
            ITrimmedCurve trimmed = CurveSegment.Create(circle);
            // Offsetting the outer circle in the XY plane by -thickness gives the second wall
            // curve, and the outer and offset curves together form the profile.
            ICollection<ITrimmedCurve> list2 = trimmed.Offset(Plane.PlaneXY, -thickness);
            ICollection<ITrimmedCurve> list3 = new List<ITrimmedCurve>();
            list3.Add(trimmed);
            foreach (ITrimmedCurve curve in list2)
            {
                list3.Add(curve);
            }
            List<DesignCurve> list4 = new List<DesignCurve>();
            foreach (ITrimmedCurve curve in list3)
            {
                // These temporary design curves exist only to be transformed, and both normal
                // exits delete them.
                list4.Add(DesignCurve.Create(part, curve));
            }

            // get selection curve
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            // The layer is looked up or created before the empty-selection check, so it can appear
            // even when nothing is swept.
            var curveLayer = doc.GetLayer("tube");
            if (curveLayer == null)
            {
                System.Drawing.Color color0 = Properties.Settings.Default.CB_colorText;
                curveLayer = Layer.Create(doc, "tube", color0);
            }
            List<ITrimmedCurve> list = new List<ITrimmedCurve>();
            foreach (IDocObject obj in selection)
            {
                IDesignCurve curve = obj as IDesignCurve;
                if (curve != null)
                    list.Add(curve.Shape);
            }
            // With no selected design curve there is no path, so the temporary curves are removed
            // and the method returns.
            if (list.Count == 0)
            {
                foreach (DesignCurve curve in list4)
                    curve.Delete();
                return;
            }
            Window.ActiveWindow.ActiveContext.Selection = null;

            // define frame
            Point point0 = Point.Origin, point1 = Point.Origin;
            CurveEvaluation crvEval = null;
            Direction direction0 = Direction.Zero;
            // The frame origin and tangent come from the start of the first selected curve only.
            // Lines use their start-to-end direction, while circles and all other curve types are
            // evaluated at the start parameter, so those two branches give the same result.
            if (list[0].Geometry.GetType().Name == "Circle")
            {
                crvEval = list[0].Geometry.Evaluate(list[0].Bounds.Start);
                point0 = crvEval.Point;
                direction0 = crvEval.Tangent;
            }
            if (list[0].Geometry.GetType().Name == "Line")
            {
                point0 = list[0].StartPoint;
                point1 = list[0].EndPoint;
                Line line = Line.CreateThroughPoints(point0, point1);
                direction0 = line.Direction;
            }
            if (list[0].Geometry.GetType().Name != "Circle" && list[0].Geometry.GetType().Name != "Line")
            {
                crvEval = list[0].Geometry.Evaluate(list[0].Bounds.Start);
                point0 = crvEval.Point;
                direction0 = crvEval.Tangent;
            }
            Frame frame = Frame.Create(point0, direction0);

            // create sweep profile
            Part part0 = Part.Create(doc, properties);
            Component comp0 = Component.Create(part, part0);
            // The mapping moves the profile circles from the world frame onto the path frame, so
            // the profile sits at the start of the sweep.
            Matrix trsf0 = Matrix.CreateMapping(frame);
            List<ITrimmedCurve> list6 = new List<ITrimmedCurve>();
            foreach (DesignCurve curve in list4)
            {
                curve.Transform(trsf0);
                list6.Add(curve.Shape);
            }
            Plane plane = Plane.Create(frame);
            Profile profile = new Profile(plane, list6);
            // Every selected design curve is passed as the path, in the order the selection yields
            // them.
            Body body = Body.SweepProfile(profile, list);
            DesignBody body0 = DesignBody.Create(part0, "solid", body);
            body0.Layer = curveLayer;

            // delete design curve
            foreach (DesignCurve curve in list4)
            {
                // Each curve is moved back with the inverse mapping before it is deleted.
                curve.Transform(trsf0.Inverse);
            }
            foreach (DesignCurve curve in list4)
            {
                curve.Delete();
            }
        }
    }
}
