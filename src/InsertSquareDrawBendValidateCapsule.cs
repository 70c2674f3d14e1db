using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SpaceClaim.AddInLibrary;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using System.Diagnostics;
using System.Linq;
using Cryptlex;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using SpaceClaim.Api.V22.Display;




namespace SpaceClaim.Api.V22.Examples
{
    class InsertSquareDrawBendValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertSquareDrawBendValidate";
        public InsertSquareDrawBendValidateCapsule()
            : base(CommandName, global::SpaceClaim.Api.V22.Examples.Properties.Resources.InsertSquareProfilValidateText, global::SpaceClaim.Api.V22.Examples.Properties.Resources.InsertSquareProfilValidateImage, global::SpaceClaim.Api.V22.Examples.Properties.Resources.InsertSquareProfilValidateHint)
        { }

        protected override void OnUpdate(Command command)
        {
            Window wi = Window.ActiveWindow;
            command.IsChecked = false;

        }



        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {

            InsertSquareProfilValidate();
        }


        static void InsertSquareProfilValidate()
        {
            // Get the currently active document and window
            var document = Window.ActiveWindow.Document;
            var window = Window.ActiveWindow;
            

            // Get the main part of the document
            var mainPart = window.Document.MainPart;

            // Get the size of the tube profile from the combobox
            var size = InsertSquareProfilComboBox.Command.Text;

            // crétation du nom du profil
            var profil = "Tube_carré_" + InsertSquareProfilComboBox.Command.Text;

            // Split the size string into an array of dimensions
            string[] dims = size.Split('x');

            // Parse as millimeters and convert to meters
            double height = double.Parse(dims[0]) * 0.001;    // Dim Y in millimeters
            double width = double.Parse(dims[1]) * 0.001;    // Dim Z in millimeters
            double depth = double.Parse(dims[2]) * 0.001;    // Dim X(depth) in millimeters
            double thickness = double.Parse(dims[2]) * 0.001 * 2;

            // Create rectangle points using Point.Create (XYZ)
            Point p1 = Point.Create(height / 2-thickness, width / 2- thickness, 0); // Top right           
            Point p2 = Point.Create(-height / 2+ thickness, width / 2- thickness, 0); // Top left            
            Point p3 = Point.Create(-height / 2+ thickness, -width / 2+ thickness, 0); // Bottom left            
            Point p4 = Point.Create(height / 2- thickness, -width / 2 + thickness, 0); // Bottom right

            // Create fillet points for the tube profile
            Point p5 = Point.Create(height /2, width / 2-thickness, 0); // Right top
            Point p6 = Point.Create(height/ 2-thickness, width / 2 , 0); // topright

            Point p7 = Point.Create(-height /2+ thickness, width / 2 , 0); // topleft
            Point p8 = Point.Create(-height /2, width / 2 - thickness, 0); // lefttop

            Point p9 = Point.Create(-height /2, -width / 2 + thickness, 0); // leftbottom
            Point p10 = Point.Create(-height /2+thickness, -width / 2, 0); // Bottomleft

            Point p11 = Point.Create(height /2 - thickness, -width / 2, 0); // Bottomright
            Point p12 = Point.Create(height /2, -width / 2 + thickness, 0); // rightbottom



            // Create arcs between the rectangle points to form the tube profile
            var arc1 = CurveSegment.CreateArc(p1, p5, p6, Direction.DirZ); // Right-top fillet
            var line1 = CurveSegment.Create(p6, p7); // Top edge

            var arc2 = CurveSegment.CreateArc(p2, p7, p8, Direction.DirZ); // Left-top fillet
            var line2 = CurveSegment.Create(p8, p9); // Left edge

            var arc3 = CurveSegment.CreateArc(p3, p9, p10, Direction.DirZ); // Left-bottom fillet
            var line3 = CurveSegment.Create(p10, p11); // Bottom edge

            var arc4 = CurveSegment.CreateArc(p4, p11, p12, Direction.DirZ); // Right-bottom fillet
            var line4 = CurveSegment.Create(p12, p5); // Right edge


            // Collect the processed curves into a list
            var curves = new List<ITrimmedCurve> { arc1, line1, arc2, line2, arc3, line3, arc4, line4 };

            // Create a list to hold the DesignCurves
            List<DesignCurve> designCurves = new List<DesignCurve>();


            // Iterate through each trimmed curve and create a DesignCurve



            foreach (var curve in curves)
            {
                designCurves.Add(DesignCurve.Create(mainPart, curve));
            }

            // Offset the curves
            var original_curves = new List<ITrimmedCurve>();
            foreach (var curve in curves)
            {
                original_curves = curve.Offset(Plane.PlaneXY, -1.0 * depth);
                foreach (var offsetCurve in original_curves)
                {
                    designCurves.Add(DesignCurve.Create(mainPart, offsetCurve));
                }
            }

            // On récupère le nombre de tranches à découper dans le croquis
            var nbCroquis = SpaceClaim.Api.V22.Examples.CroquageNBSpinBox.Value;
            var selection = window.ActiveContext.Selection;
            var square1 = document.GetLayer("tube");
            var colortext = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_colorText;

            // on controle si un layer existe deja avec le nom tube
            if (square1 == null)
            {
                square1 = Layer.Create(document, "tube", colortext);
            }
            var bodyCurve = new List<ITrimmedCurve>();
            var cutList1 = new List<IDocObject>();
            var cutList2 = new List<IDocObject>();
            var listOrigin = new List<IDocObject>();
            var listDestination = new List<ITrimmedCurve>();

            // on copie la selection
            foreach (var docObject in selection)
            {
                cutList2.Add(docObject);
            }
            // on masque la courbe sélectionnée
            IDesignCurve curve1 = cutList2.Count > 0 ? cutList2[0] as IDesignCurve : null;
            if (curve1 == null || curve1.Shape.GetGeometry<Circle>() == null)
            {
                foreach (DesignCurve createdCurve in designCurves)
                {
                    createdCurve.Delete();
                }
                return;
            }
            curve1.Master.SetVisibility(null, false);

            var rayon = 0.0;
            var dist_corps = double.Parse(CroquageGapTextBox.Command.Text) * 0.001; ; // écart saisi en millimètres
            var rayonDivise = 1.0 / nbCroquis;

            ITrimmedCurve[] trimmedCurves = Window.ActiveWindow.GetAllSelectedITrimmedCurves().ToArray();
            Debug.Assert(trimmedCurves.Length == 1, "Need exactly one curves");
            ITrimmedCurve trimmedCurve = trimmedCurves[0];
            var circularPlane = trimmedCurve as Plane;
            var circularPlaneGeom = trimmedCurve.GetGeometry<Plane>();

            rayon = 0.0;
            // on découpe la courbe en segments
            foreach (var i in Enumerable.Range(1, nbCroquis))
            {
                var segmentBounds = Interval.Create(trimmedCurve.Bounds.GetParameter(rayon), trimmedCurve.Bounds.GetParameter(rayon + rayonDivise));
                var segmentCurve = CurveSegment.Create(trimmedCurve.GetGeometry<Curve>(), segmentBounds);
                DesignCurve segmentDesign = DesignCurve.Create(mainPart, segmentCurve);
                rayon += rayonDivise;
                cutList1.Add(segmentDesign);
            }

            // creation de la liste qui contient les points de découpe
            // creation de la liste des plans de découpe
            var cutCenterPointsList = new List<SpaceClaim.Api.V22.Geometry.Point>();
            var TangentPlanList = new List<SpaceClaim.Api.V22.Geometry.Plane>();
            var centerCutBoomCurve = ((IShape)trimmedCurve).GetGeometry<Circle>().Axis.Origin;
            foreach (var i in Enumerable.Range(0, cutList1.Count()))
            {
                CurvePoint point1 = cutList1[i].GetChildren<CurvePoint>().ToArray()[0];
                CurvePoint point2 = cutList1[i].GetChildren<CurvePoint>().ToArray()[1];
                Point startPoint = Point.Create(point1.Position.X, point1.Position.Y, point1.Position.Z);
                Point endPoint = Point.Create(point2.Position.X, point2.Position.Y, point2.Position.Z);
                ITrimmedCurve curveLine = CurveSegment.Create(startPoint, endPoint);
                listDestination.Add(curveLine);
                DesignCurve design_1 = DesignCurve.Create(mainPart, curveLine);
                listOrigin.Add(design_1);
                cutCenterPointsList.Add(point2.Position);
            }

            // Set base dimensions

            var rectHeight = height + 1.0 * 0.001;    // +1mm for slight offset
            var rectWidth = width + 1.0 * 0.001;
            var cutInternalHeight = height - depth * 2;
            var cutInternalWidth = width - depth * 2 - thickness;
            var lenght = double.Parse(CroquageGapTextBox.Command.Text) * 0.001; // demi-longueur d'extrusion des corps
            var bodyLarge = new List<Body>();
            var bodySmall = new List<Body>();
            var bodyEmpty = new List<Body>();

            // création des corps de découpe pour chaque point
            foreach (var point in cutCenterPointsList)
            {
                // direction du centre vers le point
                var centerLine = CurveSegment.Create(centerCutBoomCurve, point);
                var directionLine = ((IShape)centerLine).GetGeometry<Line>().Direction;
                var tangentPoint = Plane.Create(Frame.Create(point, directionLine, Direction.DirZ));
                // profils rectangulaires extérieur et intérieur
                var tangentRect = new RectangleProfile(tangentPoint, rectHeight, rectWidth);
                var tangentRectEmpty = new RectangleProfile(tangentPoint, cutInternalHeight, cutInternalWidth);
                // create first Body
                var bodyBig = Body.ExtrudeProfile(tangentRect, lenght);
                var bodyEmptyLow = Body.ExtrudeProfile(tangentRect, -lenght);
                bodyBig.Unite(bodyEmptyLow);

                // corps intérieur décalé selon la direction
                var tangentVector = directionLine.UnitVector;
                var bodySmallHigh = Body.ExtrudeProfile(tangentRectEmpty, lenght);
                var bodySmallLow = Body.ExtrudeProfile(tangentRectEmpty, -lenght);
                bodySmallHigh.Unite(bodySmallLow);
                bodySmallHigh.Transform(Matrix.CreateTranslation(tangentVector * cutInternalHeight / 2.0));

                bodyBig.Subtract(new List<Body> { bodySmallHigh });
                bodyEmpty.Add(bodyBig);
            }


            // end of for each on cut points

            // command to de-select all
            Window.ActiveWindow.ActiveContext.Selection = null;
            foreach (IDesignCurve docObject in listOrigin)
            {
                bodyCurve.Add(docObject.Shape);
            }

            var start = bodyCurve[0].StartPoint;
            var end1 = bodyCurve[0].EndPoint;
            var line = Line.CreateThroughPoints(start, end1);
            var evaluation = line.Evaluate(0.0);
            start = evaluation.Point;
            var direction = evaluation.Tangent;
            var frame = Frame.Create(start, direction);
            var curveBody = Part.Create(document, profil);
            var curveComponent = Component.Create(mainPart, curveBody);

            CustomPartProperty.Create(curveComponent.Content.Master, "classification", "tube");
            CustomPartProperty.Create(curveComponent.Content.Master, "ProfilName", "Tube carré");
            // Calculate the matrix from the frame
            var transformationMatrix = Matrix.CreateMapping(frame);

            // Apply transformation to each curve
            var transformedCurves = new List<ITrimmedCurve>();
            foreach (DesignCurve curve in designCurves)
            {
                curve.Transform(transformationMatrix);
                transformedCurves.Add(curve.Shape);
            }

            // Create the profile on the plane of the frame
            var plan = Plane.Create(frame);
            var owProfile = new Profile(plan, transformedCurves);

            // Sweep the profile along the cut lines
            var SweepOwNB = Body.SweepProfile(owProfile, bodyCurve);

            SweepOwNB.Subtract(bodyEmpty);
            var back2Done = DesignBody.Create(curveBody, "solid", SweepOwNB);

            // Put the body on the tube layer
            back2Done.Layer = square1;

            foreach (DesignCurve curve in designCurves)
            {
                curve.Transform(transformationMatrix.Inverse);
            }

            foreach (DesignCurve curve in designCurves)
            {
                curve.Delete();
            }
        }



    }
}
