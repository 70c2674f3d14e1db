/*
 * Builds a bent square-tube solid from a section size and a selected path of lines and arcs. The
 * first capsule's command is enabled only while a LexActivator license or trial check passes.
 * Running it installs a tool that only restricts what can be selected and shows a single
 * tool-guide button. That button runs the second capsule, which reads the size text, the division
 * count and the gap from the option controls, and takes the current selection. It splits each
 * selected arc into chords, sweeps a rounded two-wall section along all the lines, and subtracts a
 * cut body at every division point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using System.IO;
using System.Net;
using SpaceClaim.Api.V22.Examples.Properties;
using Application = SpaceClaim.Api.V22.Application;
using System.Drawing;
using Cryptlex;
using Color = System.Drawing.Color;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command that starts the tool; the geometry itself is built by
    /// InsertSquareDrawBendBalayageValidateCapsule.
    /// </summary>
    class InsertSquareDrawBendBalayageCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertSquareDrawBendBalayage";

        public InsertSquareDrawBendBalayageCapsule()
            : base(CommandName,
            Resources.InsertSquareDrawText,
            Resources.TubeBend,
            Resources.InsertSquareDrawHint)
        {

        }
        protected override void OnInitialize(Command command)
        {
            // Starts disabled; only the license check in OnUpdate can turn it on.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Cleared first so that a failed check, or an exception caught below, leaves the
            // command disabled.
            command.IsEnabled = false;
            try
            {
                // The product data and ID must be set before the genuineness checks can be
                // queried.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int result1 = LexActivator.IsLicenseGenuine();
                int result2 = LexActivator.IsTrialGenuine();
                // A return code of 0 from either check enables the command, so a valid trial is
                // enough on its own; any other pair of codes keeps it off.
                if (result1 == 0 || result2 == 0)
                {
                    string licensemessage = "License is activated: " + result1;
                    command.IsEnabled = true;
                }
                else
                {
                    string licensemessage = "License is not activated: " + result1;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException e)
            {
                // The LexActivator error code and message are shown in a box, and the command
                // stays disabled from the reset above.
                var errormessage = "Error code: " + e.Code + " Error message: " + e.Message;
                MessageBox.Show(errormessage);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            // Without an active window there is nowhere to install the tool, so nothing happens.
            if (window == null)
                return;
            window.SetTool(new InsertSquareDraw());
        }

        /// <summary>
        /// Tool that changes no geometry itself; it limits selection and exposes the Validate
        /// button, while the user picks the path curves.
        /// </summary>
        class InsertSquareDraw : Tool
        {
            public InsertSquareDraw()
            : base(InteractionMode.Solid)
            {

            }

            /// <summary>
            /// Kept equal to the profile combo box text by OnEnable and typeCommand_TextChanged.
            /// </summary>
            private string type;
            public override string OptionsXml
            {
                get
                {
                    // The options panel layout for this tool comes from this resource string.
                    return Resources.SquareCroquageOptions;
                }
            }

            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();

            }

            private void Reset()
            {
                Rendering = null;
                // Only design curves and components can be picked, so the validate step sees just
                // these in the selection.
                SelectionTypes = new Type[] { typeof(DesignCurve), typeof(IComponent) };
                StatusText = Resources.InsertProfilStatusText;

            }

            /// <summary>
            /// A design curve is returned as itself, then a component; anything else gives null and
            /// cannot be selected.
            /// </summary>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                var designCurve = docObject as IDesignCurve;
                if (designCurve != null)
                    return docObject as IDesignCurve;

                var component = docObject as IComponent;
                if (component != null)
                    return docObject as IComponent ?? docObject.GetAncestor<IComponent>();

                return null;
            }

            protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                // Clicks and drags are left unhandled; all building happens when the Validate
                // button is pressed.
                return false;
            }

            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }
            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                // The only tool-guide button runs the validate command, found by its CommandName.
                layout.AddButton(Command.GetCommand(InsertSquareDrawBendBalayageValidateCapsule.CommandName));
                SetToolGuideLayout(layout);
            }
            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertSquareProfilComboBox.Command.Text;
            }
            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    type = InsertSquareProfilComboBox.Command.Text;
                    // The handler is added on enable and removed on disable, so repeated
                    // activations do not stack handlers on the shared combo box command.
                    InsertSquareProfilComboBox.Command.TextChanged += typeCommand_TextChanged;
                    
                }
                else
                    InsertSquareProfilComboBox.Command.TextChanged -= typeCommand_TextChanged;
            }
        }
    }

    /// <summary>
    /// Command behind the tool-guide button; builds the tube part from the current selection and
    /// option values.
    /// </summary>
    class InsertSquareDrawBendBalayageValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertSquareDrawBendBalayageValidate";

        public InsertSquareDrawBendBalayageValidateCapsule()
            : base(CommandName,
            Resources.InsertSquareProfilValidateText,
            Resources.InsertSquareProfilValidateImage,
            Resources.InsertSquareProfilValidateHint)
        {


        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // Never shown as checked; it acts as a push button.
            command.IsChecked = false;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            InsertSquareProfilValidate();
        }
        /// <summary>
        /// The order matters: the section curves are built at the origin, the selection is turned
        /// into path curves and cut bodies, and then the section is moved onto the path, swept,
        /// cut, and moved back.
        /// </summary>
        private static void InsertSquareProfilValidate()
        {
            
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            SpaceClaim.Api.V22.Part mainpart = window.Document.MainPart;

            string text = InsertSquareProfilComboBox.Command.Text;
            // The part name is the prefix followed by the raw size text, e.g. Tube_carré_40x30x2.
            string partname = "Tube_carré_" + InsertSquareProfilComboBox.Command.Text;
            char[] splitChar = { 'x' };
            // The size text must be at least three numbers split by 'x', in millimetres; fewer
            // parts throw IndexOutOfRangeException and non-numbers throw FormatException. For
            // 40x30x2: L=0.04, l=0.03, e=0.002, e2=0.004 metres.
            string[] value = text.Split(splitChar);
            double L = (double.Parse(value[0])) * 0.001;
            double l = (double.Parse(value[1])) * 0.001;
            double e = (double.Parse(value[2])) * 0.001;
            double e2 = ((double.Parse(value[2])) * 0.001) * 2;

            // Arc centres, one per corner, each inset by e2 from both sides; for 40x30x2 the first
            // is (0.016, 0.011).
            Point pout0 = Point.Create((L / 2) - e2, (l / 2) - e2, 0);
            Point pout1 = Point.Create((-L / 2) + e2, (l / 2) - e2, 0);
            Point pout2 = Point.Create((-L / 2) + e2, (-l / 2) + e2, 0);
            Point pout3 = Point.Create((L / 2) - e2, (-l / 2) + e2, 0);

            // Points where the straight sides meet the corner arcs, so each corner is a quarter
            // arc of radius e2, e.g. from p4 (0.02, 0.011) to p5 (0.016, 0.015).
            Point p4 = Point.Create(L / 2, (l / 2) - e2, 0);
            Point p5 = Point.Create((L / 2) - e2, l / 2, 0);
            Point p6 = Point.Create((-L / 2) + e2, l / 2, 0);
            Point p7 = Point.Create(-L / 2, (l / 2) - e2, 0);
            Point p8 = Point.Create(-L / 2, (-l / 2) + e2, 0);
            Point p9 = Point.Create((-L / 2) + e2, -l / 2, 0);
            Point p10 = Point.Create((L / 2) - e2, -l / 2, 0);
            Point p11 = Point.Create(L / 2, (-l / 2) + e2, 0);

            // The eight pieces chain end to end, counterclockwise round Z, starting and ending at
            // p4, so they form one closed outer loop.
            ITrimmedCurve side0 = CurveSegment.CreateArc(pout0, p4, p5, Direction.DirZ);//haut
            ITrimmedCurve side1 = CurveSegment.Create(p5, p6);//haut gauche
            ITrimmedCurve side2 = CurveSegment.CreateArc(pout1, p6, p7, Direction.DirZ);//gauche 
            ITrimmedCurve side3 = CurveSegment.Create(p7, p8);//gauche bas
            ITrimmedCurve side4 = CurveSegment.CreateArc(pout2, p8, p9, Direction.DirZ);//bas
            ITrimmedCurve side5 = CurveSegment.Create(p9, p10);//bas droite
            ITrimmedCurve side6 = CurveSegment.CreateArc(pout3, p10, p11, Direction.DirZ);//droite 
            ITrimmedCurve side7 = CurveSegment.Create(p11, p4);//droite haut

            ICollection<ITrimmedCurve> contour = new List<ITrimmedCurve>();
            contour.Add(side0);
            contour.Add(side1);
            contour.Add(side2);
            contour.Add(side3);
            contour.Add(side4);
            contour.Add(side5);
            contour.Add(side6);
            contour.Add(side7);

            // The section pieces become design curves in the main part so they can be moved onto
            // the path later and moved back at the end.
            List<DesignCurve> tubecurves = new List<DesignCurve>();
            foreach (ITrimmedCurve curve in contour)
            {
                tubecurves.Add(DesignCurve.Create(mainpart, curve));
            }

            ICollection<ITrimmedCurve> newcurve = new List<ITrimmedCurve>();
            foreach (ITrimmedCurve ts in contour)
            {
                // Each piece is offset by -e in the XY plane, adding a second ring of curves that
                // the profile below uses together with the first.
                newcurve = ts.Offset(Plane.PlaneXY, -e);
                foreach (ITrimmedCurve tsnew in newcurve)
                {
                    tubecurves.Add(DesignCurve.Create(mainpart, tsnew));
                }

            }

            // Number of chords each selected arc is split into; it also sets how many cut bodies
            // are made per arc.
            int n = CroquageNBSpinBox.Value;
            ICollection<IDocObject> codops = window.ActiveContext.Selection;
            Layer layer = doc.GetLayer("tube");
            Color col = Properties.Settings.Default.CB_colorText;
            // The "tube" layer is reused if it exists, else created with the colour from the
            // settings.
            if (layer == null)
            {
                layer = Layer.Create(doc, "tube", col);
            }
            List<SpaceClaim.Api.V22.Geometry.ITrimmedCurve> codopdesignlines = new List<SpaceClaim.Api.V22.Geometry.ITrimmedCurve>();
            List<IDocObject> codop = new List<IDocObject>();
            List<SpaceClaim.Api.V22.Geometry.ITrimmedCurve> listlinescopy = new List<SpaceClaim.Api.V22.Geometry.ITrimmedCurve>();
            List<Body> brutskeleton = new List<Body>();



            // Selected curves are told apart by the name of their geometry type: lines go straight
            // into the path, circles and arcs are replaced by chords, and other curve types are
            // ignored.
            foreach (IDesignCurve codop1 in codops.OfType<IDesignCurve>())
            {
                if (codop1.Shape.Geometry.GetType().Name == "Line")
                {
                    codopdesignlines.Add(codop1.Shape);
                }
                if (codop1.Shape.Geometry.GetType().Name == "Circle")
                {
                    double param = 0;
                    double gap = double.Parse(CroquageGapTextBox.Command.Text) * 0.001;
                    // Fraction of the arc covered by each chord, e.g. n = 4 gives 0.25. With n = 0
                    // no segment is made and codop[0] below throws.
                    double step = decimal.ToDouble(decimal.One) / decimal.ToDouble(n);


                    param = 0;
                    codop.Clear();

                    foreach (int i in Enumerable.Range(1, n))
                    {
                        // GetParameter turns the fraction into the curve's own parameter, so
                        // segment i spans fractions (i-1)/n to i/n of the arc's bounds.
                        Interval range = Interval.Create(codop1.Shape.Bounds.GetParameter(param), codop1.Shape.Bounds.GetParameter(param + step));
                        CurveSegment segmentdegagne = CurveSegment.Create(codop1.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Curve>(), range);
                        // Each segment is kept as a design curve so that its two end CurvePoints
                        // can be read back below.
                        DesignCurve resegmentdegagne = DesignCurve.Create(mainpart, segmentdegagne);
                        param += step;
                        codop.Add(resegmentdegagne);
                    }


                    List<Point> points = new List<Point>();
                    List<Plane> planenew = new List<Plane>();
                    Point originn = ((Circle)codop1.Shape.Geometry).Axis.Origin;
                    // The point list starts with the first segment's start and then gains every
                    // segment's end, giving n + 1 points from the arc's start to its end.
                    points.Add(codop[0].GetChildren<CurvePoint>().ToArray()[0].Position);
                    foreach (int i in Enumerable.Range(0, codop.Count()))
                    {


                        CurvePoint pb1 = codop[i].GetChildren<CurvePoint>().ToArray()[0];
                        CurvePoint pb2 = codop[i].GetChildren<CurvePoint>().ToArray()[1];
                        Point cp1 = Point.Create(pb1.Position.X, pb1.Position.Y, pb1.Position.Z);
                        Point cp2 = Point.Create(pb2.Position.X, pb2.Position.Y, pb2.Position.Z);
                        // Each arc segment is replaced in the path by the straight chord between
                        // its ends, so the sweep runs along straight lines only.
                        ITrimmedCurve line = CurveSegment.Create(cp1, cp2);
                        listlinescopy.Add(line);
                        DesignCurve li = DesignCurve.Create(mainpart, line);
                        codopdesignlines.Add(li.Shape);

                        points.Add(pb2.Position);
                    }

                    // For 40x30x2 the outer box is 0.041 by 0.031 (1 mm larger than the section)
                    // and the inner box 0.036 by 0.022.
                    double L1 = L + 1 * 0.001;
                    double l1 = l + 1 * 0.001;
                    double L2 = L - (e * 2);
                    double l2 = l - (e * 2) - e2;
                    // Half the thickness of each cut body, taken from the gap box in millimetres.
                    double distance = double.Parse(CroquageGapTextBox.Command.Text) * 0.001;
                    List<Body> brutinttmp = new List<Body>();
                    foreach (Point p in points)
                    {
                        ITrimmedCurve linecarre = CurveSegment.Create(originn, p);
                        Direction dirline = linecarre.GetGeometry<Line>().Direction;
                        // At each point the frame's first axis runs radially from the arc centre
                        // through the point and its second axis is Z, so the rectangles stand
                        // across the arc.
                        Plane planebase = Plane.Create(Frame.Create(p, dirline, Direction.DirZ));
                        Profile petitcarrebase = new RectangleProfile(planebase, L1, l1, new PointUV(), 0);
                        Profile grandcarrebase = new RectangleProfile(planebase, L2, l2, new PointUV(), 0);

                        // Extruding both ways and uniting gives a slab 2 × distance thick, centred
                        // on the plane.
                        Body petitcarrebasebody = Body.ExtrudeProfile(petitcarrebase, distance);
                        Body petitcarrebasebody2 = Body.ExtrudeProfile(petitcarrebase, -distance);
                        petitcarrebasebody.Unite(new Body[] { petitcarrebasebody2 });
                        Vector dir = dirline.UnitVector;
                        Body grandcarrebasebody = Body.ExtrudeProfile(grandcarrebase, distance);
                        Body grandcarrebasebody2 = Body.ExtrudeProfile(grandcarrebase, -distance);
                        grandcarrebasebody.Unite(new Body[] { grandcarrebasebody2 });
                        // The inner box is shifted outward along the radial direction by L2 / 2
                        // before being removed, so only part of the outer box is cut away.
                        grandcarrebasebody.Transform(Matrix.CreateTranslation(dir * L2 / 2));
                        brutinttmp.Add(petitcarrebasebody);
                        petitcarrebasebody.Subtract(new Body[] { grandcarrebasebody });
                        // What remains of the outer box is one of the bodies later subtracted from
                        // the tube.
                        brutskeleton.Add(petitcarrebasebody);
                    } //construction des morceaux de morceaux 

                }

            }
            // The selection is cleared before the new part is built.
            Window.ActiveWindow.ActiveContext.Selection = null;
            // With no usable lines or arcs the method stops here, before any part or component is
            // made.
            if (codopdesignlines.Count == 0)
                return;

            Point pathstart = codopdesignlines[0].StartPoint;
            Point pathend = codopdesignlines[0].EndPoint;
            Line linepath = Line.CreateThroughPoints(pathstart, pathend);
            // The first path curve (the first selected line, or else the first chord) gives the
            // start point and tangent that place the section.
            CurveEvaluation pathcurveevalutation = ((Curve)linepath).Evaluate(0);
            pathstart = pathcurveevalutation.Point;
            Direction dirline1 = pathcurveevalutation.Tangent;
            Frame framedirline = Frame.Create(pathstart, dirline1);
            // A new part with classification and profile-name properties is added as a component
            // of the main part and receives the tube body.
            SpaceClaim.Api.V22.Part partPpc = Part.Create(doc, partname);
            IComponent componentPpc = Component.Create(mainpart, partPpc);
            CustomPartProperty.Create(partPpc, "classification", "tube");
            CustomPartProperty.Create(partPpc, "ProfilName", "Tube carré");


            // The mapping carries the section curves from their XY placement at the origin into
            // the frame at the path start.
            Matrix transformationmatrix = Matrix.CreateMapping(framedirline);
            List<ITrimmedCurve> listsquare = new List<ITrimmedCurve>();

            foreach (DesignCurve designCurve in tubecurves)
            {
                designCurve.Transform(transformationmatrix);
                listsquare.Add(designCurve.Shape);
            }
            Plane basetotallight = Plane.Create(framedirline);
            // Both rings, outer and offset, go into one profile and are swept together.
            Profile boxsecondprofiletotallight = new Profile(basetotallight, listsquare);

            // The sweep runs along every collected path curve in the order they were added.
            Body tubebodytotallight = Body.SweepProfile(boxsecondprofiletotallight, codopdesignlines);



            // Removes the cut bodies from the swept tube at every arc division point.
            tubebodytotallight.Subtract(brutskeleton);
            DesignBody designbodyboxsecondprofiletotallight = DesignBody.Create(partPpc, "solid", tubebodytotallight);
            designbodyboxsecondprofiletotallight.Layer = layer;

            foreach (DesignCurve delete in tubecurves)
            {
                // Applies the inverse mapping so the section curves return to their original XY
                // placement at the origin.
                delete.Transform(transformationmatrix.Inverse);
            }

        }
    }
}
