/*
 * Builds a U-shaped channel cross-section from dimensions looked up in a semicolon-separated text
 * file and sweeps it along the selected line or circle design curves. Each resulting solid goes
 * into a new part with its own component under the main part. The sweep combo box picks the mode:
 * either one sweep along all selected curves together, or one sweep per curve. In the per-curve
 * mode, each used curve is recoloured and refused on later runs, and the component gets custom
 * properties and face attributes. The section curves are temporary design curves in the main part;
 * they are mapped into each frame, swept, mapped back and finally deleted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertUPEDrawValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertUPEDrawValidate";
        public InsertUPEDrawValidateCapsule()
            : base(CommandName, Properties.Resources.InsertSquareProfilValidateText, Properties.Resources.Validate, Properties.Resources.InsertSquareProfilValidateHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // Enabled when anything is selected and no component is. The count includes every
            // selected object; the line-or-circle check happens only on execution.
            command.IsEnabled = SelectedDesignCurve.Count != 0 && SelectedComp.Count == 0;
        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            InsertUPEDrawValidate();
        }
        static void InsertUPEDrawValidate()
        {
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;

            string lastCharacter = Properties.Settings.Default.comboBoxSeparateur;
            string path = Properties.Settings.Default.textBoxSpecificProfilPath + "\\"+ "profil_UPE.txt";
            StreamReader file = new StreamReader(path);
            string lineCSV = file.ReadLine();
            file.Dispose();
            string[] valuesCSV = lineCSV.Split(';');
            string profilname = Properties.Settings.Default.profilname_UPE;

            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            List<ITrimmedCurve> pathBody = new List<ITrimmedCurve>();
            foreach (IDocObject obj in selection)
            {
                IDesignCurve item = obj as IDesignCurve;
                // Any selected object that is not a line or circle design curve aborts the whole
                // command with a message, before anything is created.
                if (item == null || (item.Shape.Geometry.GetType().Name != "Line" && item.Shape.Geometry.GetType().Name != "Circle"))
                {
                    MessageBox.Show(Properties.Resources.MessageSelectionCourbeTrajectoire);
                    return;
                }
            }


            string valueselect = InsertUPEProfilComboBox.Command.Text;
            double h = 0;
            double b = 0;
            double tslSup = 0;
            double tfSup = 0;
            double tami = 0;

            if (File.Exists(path))
            {
                StreamReader sr = new StreamReader(path);
                try
                {
                    while (!sr.EndOfStream)
                    {
                        string ligne = sr.ReadLine();
                        string[] textLineComponent = ligne.Split(';');

                        // Each line whose first field equals the profile combo box text supplies
                        // five values, read with the invariant culture and multiplied by 0.001, so
                        // a field of 100 becomes 0.1. If several lines match, the last one wins;
                        // if none matches, all dimensions stay 0. A matching line with fewer than
                        // six fields throws.
                        if (textLineComponent[0].Equals(valueselect))
                        {
                            h = double.Parse(textLineComponent[1], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            b = double.Parse(textLineComponent[2], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            tslSup = double.Parse(textLineComponent[3], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            tfSup = double.Parse(textLineComponent[4], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            tami = double.Parse(textLineComponent[5], System.Globalization.CultureInfo.InvariantCulture) * 0.001;

                        }
                    }
                }
                finally
                {
                    if (sr != null)
                        sr.Dispose();
                }
            }
            // The section lies in the XY plane. Its outer edge runs from p9 to p0 along y = 0 with
            // width h, its two side walls have height b and thickness tfSup, its inner floor is at
            // y = tslSup, and its inner corners are rounded with radius tami around p10 and p11.
            // For h = 0.1, b = 0.05, tfSup = 0.006, tslSup = 0.008 and tami = 0.01, p3 is (0.044,
            // 0.018), p4 is (0.034, 0.008), and the centre p10 is (0.034, 0.018), 0.01 from both.
            Point p0 = Point.Create(h / 2, 0, 0);
            Point p1 = Point.Create(h / 2, b, 0);
            Point p2 = Point.Create(h / 2 - tfSup, b, 0);
            Point p3 = Point.Create(h / 2 - tfSup, tslSup + tami, 0);
            Point p4 = Point.Create(h / 2 - tfSup - tami, tslSup, 0);
            Point p5 = Point.Create(-h / 2 + tfSup + tami, tslSup, 0);
            Point p6 = Point.Create(-h / 2 + tfSup, tslSup + tami, 0);
            Point p7 = Point.Create(-h / 2 + tfSup, b, 0);
            Point p8 = Point.Create(-h / 2, b, 0);
            Point p9 = Point.Create(-h / 2, 0, 0);
            Point p10 = Point.Create(h / 2 - tfSup - tami, tslSup + tami, 0);
            Point p11 = Point.Create(-h / 2 + tfSup + tami, tslSup + tami, 0);


            ITrimmedCurve cs1 = CurveSegment.Create(p0, p1);
            ITrimmedCurve cs2 = CurveSegment.Create(p1, p2);
            ITrimmedCurve cs3 = CurveSegment.Create(p2, p3);
            // Both arcs turn about -Z, which from p3 to p4 and from p5 to p6 gives the quarter
            // turn around the centre. The ten segments join end to end in this order into one
            // closed loop.
            ITrimmedCurve cs4 = CurveSegment.CreateArc(p10, p3, p4, -Direction.DirZ);
            ITrimmedCurve cs5 = CurveSegment.Create(p4, p5);
            ITrimmedCurve cs6 = CurveSegment.CreateArc(p11, p5, p6, -Direction.DirZ);

            ITrimmedCurve cs7 = CurveSegment.Create(p6, p7);
            ITrimmedCurve cs8 = CurveSegment.Create(p7, p8);
            ITrimmedCurve cs9 = CurveSegment.Create(p8, p9);
            ITrimmedCurve cs10 = CurveSegment.Create(p9, p0);

            List<ITrimmedCurve> curves = new List<ITrimmedCurve>();
            curves.Add(cs1);
            curves.Add(cs2);
            curves.Add(cs3);
            curves.Add(cs4);
            curves.Add(cs5);
            curves.Add(cs6);
            curves.Add(cs7);
            curves.Add(cs8);
            curves.Add(cs9);
            curves.Add(cs10);

            // The loop is stored as design curves so it can be transformed; each return after this
            // point deletes them again.
            List<DesignCurve> newPath = new List<DesignCurve>();
            foreach (ITrimmedCurve curve in curves)
            {
                newPath.Add(DesignCurve.Create(part, curve));
            }
            Layer layer = doc.GetLayer("tube");
            Color color = Properties.Settings.Default.CB_colorText;
            if (layer == null)
            {
                layer = Layer.Create(doc, "tube", color);
            }

            List<IDocObject> toselect = new List<IDocObject>();
            DesignBody designBodySelected = null;


            // Balayage
            if (InsertUPEBalayageComboBox.Command.Text == "Oui" || InsertUPEBalayageComboBox.Command.Text == "Yes")
            {
                // All selected curves form a single sweep path. The section is placed at the first
                // curve's start, facing along its tangent there, and the result goes into one new
                // part.
                foreach (IDesignCurve item in selection)
                {
                    pathBody.Add(item.Shape);
                }
                Window.ActiveWindow.ActiveContext.Selection = null;
                Point start = pathBody[0].StartPoint;
                Point end = pathBody[0].EndPoint;
                Direction profileNormal = pathBody[0].Geometry.Evaluate(pathBody[0].Bounds.Start).Tangent;
                Frame frame = Frame.Create(start, profileNormal);

                Part part1 = Part.Create(doc, valueselect);
                IComponent comp1 = Component.Create(part, part1);

                // The mapping carries the section from the XY plane onto the frame, so the plane
                // built from the same frame contains the transformed curves. The inverse
                // afterwards puts the temporaries back.
                Matrix mapping = Matrix.CreateMapping(frame);
                List<ITrimmedCurve> listTransformedCurves = new List<ITrimmedCurve>();
                foreach (DesignCurve item in newPath)
                {
                    item.Transform(mapping);
                    listTransformedCurves.Add(item.Shape);
                }
                Plane planeSweep = Plane.Create(frame);

                Profile profileSweep = new Profile(planeSweep, listTransformedCurves);

                Body sweep = Body.SweepProfile(profileSweep, pathBody);
                designBodySelected = DesignBody.Create(part1, "solid", sweep);
                designBodySelected.Layer = layer;

                foreach (DesignCurve item in newPath)
                {
                    item.Transform(mapping.Inverse);
                }
            }

            //trajectoire courbe
            if (InsertUPEBalayageComboBox.Command.Text == "Non" || InsertUPEBalayageComboBox.Command.Text == "No")
            {
                // A curve already carrying the configured curve colour counts as already profiled,
                // so the command stops before any sweep if any selected curve has it.
                foreach (IDesignCurve itemCS in selection)
                {
                    if (itemCS.Master.GetColor(null) == Properties.Settings.Default.ComboBoxColorCurves)
                    {
                        MessageBox.Show(Properties.Resources.MessageProfilAppliqueText);
                        foreach (DesignCurve PW in newPath)
                        {
                            PW.Delete();
                        }

                        return;
                    }
                }
                foreach (IDesignCurve itemCS in selection)
                {
                    pathBody.Clear();
                    pathBody.Add(itemCS.Shape);
                    // Repeated inside the loop because colouring goes through the master. If two
                    // selected curves share a master, the second hits this check and stops the
                    // loop after the first component was already built.
                    if (itemCS.Master.GetColor(null) == Properties.Settings.Default.ComboBoxColorCurves)
                    {
                        MessageBox.Show(Properties.Resources.MessageProfilAppliqueText);
                        foreach (DesignCurve PW in newPath)
                        {
                            PW.Delete();
                        }

                        return;
                    }
                    // This colour is the marker that the checks above look for on later runs.
                    itemCS.Master.SetColor(null, Properties.Settings.Default.ComboBoxColorCurves);
                    Window.ActiveWindow.ActiveContext.Selection = null;
                    Point start = pathBody[0].StartPoint;
                    Point end = pathBody[0].EndPoint;
                    CurveEvaluation eval = null;
                    Direction profileNormalEval = Direction.Zero;
                    // For a circle, the section is placed at the point evaluated at the start of
                    // its bounds, facing along the tangent there. For a line, it is placed at the
                    // start point, facing toward the end point.
                    if (itemCS.Master.Shape.Geometry.GetType().Name == "Circle")
                    {
                        eval = itemCS.Shape.Geometry.Evaluate(itemCS.Shape.Bounds.Start);
                        start = eval.Point;
                        profileNormalEval = eval.Tangent;
                    }
                    if (itemCS.Master.Shape.Geometry.GetType().Name == "Line")
                    {
                        start = pathBody[0].StartPoint;
                        end = pathBody[0].EndPoint;


                        Line axis = Line.CreateThroughPoints(start, end);
                        profileNormalEval = axis.Direction;
                    }
                    Frame frameEval = Frame.Create(start, profileNormalEval);

                    Part part1 = Part.Create(doc, valueselect);
                    IComponent comp1 = Component.Create(part, part1);
                    // Records a fixed classification, the profile name from settings and the
                    // chosen section.
                    CustomPartProperty.Create(comp1.Content.Master, "classification", "tube");
                    CustomPartProperty.Create(comp1.Content.Master, "ProfilName", profilname);
                    CustomPartProperty.Create(comp1.Content.Master, "ProfilSection", valueselect);

                    // The inverse mapping at the end of this step is required here, because the
                    // same temporary curves are mapped again for the next selected curve.
                    Matrix mapping = Matrix.CreateMapping(frameEval);
                    List<ITrimmedCurve> listTransformedCurves = new List<ITrimmedCurve>();
                    foreach (DesignCurve item in newPath)
                    {
                        item.Transform(mapping);
                        listTransformedCurves.Add(item.Shape);
                    }
                    Plane planeSweep = Plane.Create(frameEval);

                    Profile profileSweep = new Profile(planeSweep, listTransformedCurves);

                    Body sweep = Body.SweepProfile(profileSweep, pathBody);
                    designBodySelected = DesignBody.Create(part1, "solid", sweep);
                    designBodySelected.Layer = layer;

                    foreach (DesignCurve item in newPath)
                    {
                        item.Transform(mapping.Inverse);
                    }
                    ICollection<DesignFace> faces = designBodySelected.Faces;
                    // Only planar faces with exactly ten edges, matching the ten-segment section,
                    // receive the text attributes. The plane test compares the geometry's type
                    // name as text.
                    foreach (IDesignFace face in faces)
                    {
                        if (face.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                        {
                            continue;
                        }
                        else if (face.Edges.Count == 10)
                        {
                            face.Master.SetTextAttribute("facetoconnect", "oui");
                            face.Master.SetTextAttribute("profil", "UPE");
                            face.Master.SetTextAttribute("coupe", "null");
                        }
                    }
                    toselect.Add(comp1);
                }
            }
            // The temporaries are removed, the new components become the selection, and the
            // originally selected curves become the secondary selection. In the single-sweep mode
            // nothing is added to toselect, so the main selection ends empty.
            foreach (DesignCurve item in newPath)
            {
                item.Delete();
            }
            Window.ActiveWindow.ActiveContext.Selection = toselect;
            Window.ActiveWindow.ActiveContext.SecondarySelection = selection;

        }
        /// <summary>
        /// Returns the whole active selection, not just design curves, or an empty array when no
        /// window is active.
        /// </summary>
        static ICollection<IDocObject> SelectedDesignCurve
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.Selection;
                return new IDesignCurve[0];
            }
        }

        /// <summary>
        /// Returns the selected components, or an empty array when no window is active.
        /// </summary>
        static ICollection<IComponent> SelectedComp
        {
            get
            {
                Window window = Window.ActiveWindow;
                {
                    if (window != null)
                        return window.ActiveContext.GetSelection<IComponent>();
                    return new IComponent[0];
                }
            }
        }
    }
}
