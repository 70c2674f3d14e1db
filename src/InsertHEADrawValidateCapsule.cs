/*
 * Builds an HEA section outline from the row of profil_HEA.txt whose first field matches the
 * profile combo text, then sweeps it along the selected lines or circles to make solid bodies. The
 * outline is drawn once as 16 temporary design curves in the XY plane. For each sweep it is mapped
 * into a frame at the start of the trajectory, swept, mapped back, and finally deleted. Each body
 * goes into a new part with its own component in the main part, tagged with three custom
 * properties and placed on the "tube" layer. The sweep combo chooses between one body along all
 * selected curves and one body per curve; in the per-curve case each curve is recoloured and
 * planar 16-edge faces receive text attributes. At the end the created components become the
 * selection and the original curves the secondary selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.UI;
using SpaceClaim.Api.V22.Content;
using System.IO;
using SpaceClaim.Api.V22.Examples.Properties;
using Body = SpaceClaim.Api.V22.Modeler.Body;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertHEADrawValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertHEADrawValidate";

        public InsertHEADrawValidateCapsule()
            : base("Weldments_v25r1.InsertHEADrawValidate", Resources.InsertSquareProfilValidateText, Resources.InsertSquareProfilValidateImage, Resources.InsertSquareProfilValidateHint)
        { }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // SelectedDesignCurve counts every selected object, not only curves; curve types are
            // checked only when the command runs. Selecting any component disables the command.
            command.IsEnabled = (SelectedDesignCurve.Count > 0) & (SelectedComp.Count == 0);
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            InsertHEAProfilValidate();
        }

        static void InsertHEAProfilValidate()
        {
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part mainpart = window.Document.MainPart;

            string separateur = Settings.Default.comboBoxSeparateur;
            string profilPath = Settings.Default.textBoxSpecificProfilPath + "\\profil_HEA.txt";
            string ProfilXmlName = Settings.Default.profilname_HEA;
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            List<ITrimmedCurve> circleTrajectory = new List<ITrimmedCurve>();

            // Validation runs before anything is created. & binds tighter than ||, so an object is
            // rejected if it is not a curve, or if its geometry's runtime type name is neither
            // "Line" nor "Circle".
            foreach (IDocObject selObj in selection)
            {
                IDesignCurve curv = selObj as IDesignCurve;
                if ((curv == null) || (curv.Shape.Geometry.GetType().Name != "Line") & (curv.Shape.Geometry.GetType().Name != "Circle"))
                {
                    System.Windows.Forms.MessageBox.Show(SpaceClaim.Api.V22.Examples.Properties.Resources.MessageSelectionCourbeTrajectoire);
                    return;
                }
            }

            // Read at execution time straight from the shared combo, not from the tool's type
            // field.
            string type = InsertHEAProfilComboBox.Command.Text;


            // All values stay zero until a matching row is parsed; the check after the file loop
            // treats zero height and width as "not found".
            double aileHauteur = 0.0;
            double aileLargeur = 0.0;
            double ameHauteur = 0.0;
            double ameEpaisseur = 0.0;
            double rayon = 0.0;


            profilPath = Settings.Default.textBoxSpecificProfilPath + "\\profil_HEA.txt";
            // A missing file leaves every value at zero, which ends in the "Section introuvable"
            // message.
            if (System.IO.File.Exists(profilPath))
            {
                using (StreamReader sr = new StreamReader(profilPath))
                {
                    while (!sr.EndOfStream)
                    {
                        string reader = sr.ReadLine();
                        // Fields are split on ';'. A later matching row overwrites an earlier one.
                        // A matching row with fewer than six fields, or with a non-numeric value,
                        // throws.
                        string[] splittedLine = reader.Split(new char[] { ';' });
                        if (splittedLine[0].Equals(type))
                        {
                            // Column 2 goes to aileHauteur and column 1 to aileLargeur. Every
                            // value is scaled by 0.001, so 200 in the file becomes 0.2.
                            aileHauteur = double.Parse(splittedLine[2], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            aileLargeur = double.Parse(splittedLine[1], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            ameHauteur = double.Parse(splittedLine[3], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            ameEpaisseur = double.Parse(splittedLine[4], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            rayon = double.Parse(splittedLine[5], System.Globalization.CultureInfo.InvariantCulture) * 0.001;

                        }
                    }
                }
            }

            // The section counts as not found only when both values are zero.
            if (aileHauteur == 0 && aileLargeur == 0)
            {
                System.Windows.Forms.MessageBox.Show("Section introuvable : " + type);
                return;
            }

            // p1 to p4 are the fillet arc centres, one per quadrant, at x = ±(ameHauteur/2 +
            // rayon) and y = ±(aileHauteur/2 − ameEpaisseur − rayon). With aileHauteur 0.2,
            // aileLargeur 0.2, ameHauteur 0.01, ameEpaisseur 0.02 and rayon 0.01, p1 is (0.015,
            // 0.07).
            Point p1 = Point.Create((ameHauteur / 2) + rayon, (aileHauteur / 2) - ameEpaisseur - rayon, 0);//1
            Point p2 = Point.Create(-(ameHauteur / 2) - rayon, (aileHauteur / 2) - ameEpaisseur - rayon, 0);//2
            Point p3 = Point.Create(-(ameHauteur / 2) - rayon, -(aileHauteur / 2) + ameEpaisseur + rayon, 0);//3
            Point p4 = Point.Create((ameHauteur / 2) + rayon, -(aileHauteur / 2) + ameEpaisseur + rayon, 0);//4

            // p5 to p20 are the outline vertices in walking order. The flanges span x =
            // ±aileLargeur/2 and the web sides sit at x = ±ameHauteur/2. With the same numbers, p5
            // is (0.005, 0.07) and p6 is (0.015, 0.08); both lie rayon away from p1, so the arc
            // between them is a quarter circle.
            Point p5 = Point.Create((ameHauteur / 2), (aileHauteur / 2) - ameEpaisseur - rayon, 0);//5
            Point p6 = Point.Create((ameHauteur / 2) + rayon, (aileHauteur / 2) - ameEpaisseur, 0);//6
            Point p7 = Point.Create((aileLargeur / 2), (aileHauteur / 2) - ameEpaisseur, 0);//7
            Point p8 = Point.Create((aileLargeur / 2), (aileHauteur / 2), 0);//8

            Point p9 = Point.Create(-(aileLargeur / 2), (aileHauteur / 2), 0);//9
            Point p10 = Point.Create(-(aileLargeur / 2), (aileHauteur / 2) - ameEpaisseur, 0);//10
            Point p11 = Point.Create(-(ameHauteur / 2) - rayon, (aileHauteur / 2) - ameEpaisseur, 0);//11
            Point p12 = Point.Create(-(ameHauteur / 2), (aileHauteur / 2) - ameEpaisseur - rayon, 0);//12

            Point p13 = Point.Create(-(ameHauteur / 2), -(aileHauteur / 2) + ameEpaisseur + rayon, 0);//13
            Point p14 = Point.Create(-(ameHauteur / 2) - rayon, -(aileHauteur / 2) + ameEpaisseur, 0);//14
            Point p15 = Point.Create(-(aileLargeur / 2), -(aileHauteur / 2) + ameEpaisseur, 0);//15
            Point p16 = Point.Create(-(aileLargeur / 2), -(aileHauteur / 2), 0);//16

            Point p17 = Point.Create((aileLargeur / 2), -(aileHauteur / 2), 0);//17
            Point p18 = Point.Create((aileLargeur / 2), -(aileHauteur / 2) + ameEpaisseur, 0);//18
            Point p19 = Point.Create((ameHauteur / 2) + rayon, -(aileHauteur / 2) + ameEpaisseur, 0);//19
            Point p20 = Point.Create((ameHauteur / 2), -(aileHauteur / 2) + ameEpaisseur + rayon, 0);//20


            // Each segment starts where the previous one ends, running from p5 round to p20 and
            // back to p5, which gives one closed loop of 16 pieces. The arcs use p1 to p4 as
            // centres and −Z as their axis.
            ITrimmedCurve curve1 = CurveSegment.CreateArc(p1, p5, p6, -Direction.DirZ);
            ITrimmedCurve curve2 = CurveSegment.Create(p6, p7);
            ITrimmedCurve curve3 = CurveSegment.Create(p7, p8);
            ITrimmedCurve curve4 = CurveSegment.Create(p8, p9);
            ITrimmedCurve curve5 = CurveSegment.Create(p9, p10);
            ITrimmedCurve curve6 = CurveSegment.Create(p10, p11);
            ITrimmedCurve curve7 = CurveSegment.CreateArc(p2, p11, p12, -Direction.DirZ);
            ITrimmedCurve curve8 = CurveSegment.Create(p12, p13);
            ITrimmedCurve curve9 = CurveSegment.CreateArc(p3, p13, p14, -Direction.DirZ);
            ITrimmedCurve curve10 = CurveSegment.Create(p14, p15);
            ITrimmedCurve curve11 = CurveSegment.Create(p15, p16);
            ITrimmedCurve curve12 = CurveSegment.Create(p16, p17);
            ITrimmedCurve curve13 = CurveSegment.Create(p17, p18);
            ITrimmedCurve curve14 = CurveSegment.Create(p18, p19);
            ITrimmedCurve curve15 = CurveSegment.CreateArc(p4, p19, p20, -Direction.DirZ);
            ITrimmedCurve curve16 = CurveSegment.Create(p20, p5);

            ICollection<ITrimmedCurve> circle = new List<ITrimmedCurve>();
            circle.Add(curve1);
            circle.Add(curve2);
            circle.Add(curve3);
            circle.Add(curve4);
            circle.Add(curve5);
            circle.Add(curve6);
            circle.Add(curve7);
            circle.Add(curve8);
            circle.Add(curve9);
            circle.Add(curve10);
            circle.Add(curve11);
            circle.Add(curve12);
            circle.Add(curve13);
            circle.Add(curve14);
            circle.Add(curve15);
            circle.Add(curve16);

            // The outline is made of real design curves in the main part so it can be moved with
            // Transform. Every return after this point deletes them.
            List<DesignCurve> circleShape = new List<DesignCurve>();
            foreach (ITrimmedCurve c in circle)
            {
                circleShape.Add(DesignCurve.Create(mainpart, c));
            }

            // An existing "tube" layer is reused; the colour setting applies only when the layer
            // is created here.
            Layer myLayer = doc.GetLayer("tube");
            Color color = Settings.Default.CB_colorText;
            if (myLayer == null)
            {
                myLayer = Layer.Create(doc, "tube", color);
            }


            // Collects the created components for the final selection. It stays empty if the sweep
            // combo text matches none of the four accepted values.
            List<IDocObject> listeMetal = new List<IDocObject>();
            DesignBody db = null;
            // With "Oui" or "Yes", a single body is swept along all selected curves together.
            if ((InsertHEABalayageComboBox.Command.Text == "Oui") || (InsertHEABalayageComboBox.Command.Text == "Yes"))
            {

                // Every selected object passed the curve check above, so this cast holds.
                foreach (IDesignCurve curv in selection)
                {
                    circleTrajectory.Add(curv.Shape);
                }
                Window.ActiveWindow.ActiveContext.Selection = null;

                // The frame sits at the start of the first curve. A curve whose start equals its
                // end, such as a full circle, uses its tangent at the start of its bounds; any
                // other curve uses the direction from its start point to its end point.
                Point p = circleTrajectory[0].StartPoint;
                Point pEnd = circleTrajectory[0].EndPoint;
                Direction dir = p == pEnd ? circleTrajectory[0].Geometry.Evaluate(circleTrajectory[0].Bounds.Start).Tangent : Line.CreateThroughPoints(p, pEnd).Direction;
                // Matrix.CreateMapping on this frame carries the XY-plane outline to p, lying in
                // the plane built from the same frame.
                Frame frame = Frame.Create(p, dir);

                // The part is named after the section text and placed in the main part through a
                // new component that carries the classification, ProfilName and ProfilSection
                // properties.
                Part thePart = Part.Create(doc, type);
                Component myComp = Component.Create(mainpart, thePart);
                CustomPartProperty property = CustomPartProperty.Create(myComp.Content.Master, "classification", "tube");
                CustomPartProperty property2 = CustomPartProperty.Create(myComp.Content.Master, "ProfilName", ProfilXmlName);
                CustomPartProperty property3 = CustomPartProperty.Create(myComp.Content.Master, "ProfilSection", type);
                listeMetal.Add(myComp);
                
                Matrix matrix = Matrix.CreateMapping(frame);
                List<ITrimmedCurve> circleTrajectoryMapped = new List<ITrimmedCurve>();
                foreach (DesignCurve de in circleShape)
                {
                    de.Transform(matrix);
                    circleTrajectoryMapped.Add(de.Shape);
                }

                Plane pl = Plane.Create(frame);
                Profile prof = new Profile(pl, circleTrajectoryMapped);

                // One sweep call follows every curve in circleTrajectory.
                SpaceClaim.Api.V22.Modeler.Body body = SpaceClaim.Api.V22.Modeler.Body.SweepProfile(prof, circleTrajectory);

                db = DesignBody.Create(thePart, "solid", body);
                db.Layer = myLayer;

                // Mapping back with the inverse returns the outline to the origin before it is
                // deleted.
                foreach (DesignCurve de in circleShape)
                {
                    de.Transform(matrix.Inverse);
                }

            }

            if ((InsertHEABalayageComboBox.Command.Text == "Non") || (InsertHEABalayageComboBox.Command.Text == "No"))
            {
                // Every curve is checked first, so a run that would hit an already-coloured curve
                // stops before any part is created. Curves get the ComboBoxColorCurves colour
                // further down, once a profile has been swept along them.
                foreach (IDesignCurve curv in selection)
                {
                    if (curv.Master.GetColor(null) == Settings.Default.ComboBoxColorCurves)
                    {
                        System.Windows.Forms.MessageBox.Show(Resources.MessageProfilAppliqueText);
                        foreach (DesignCurve de in circleShape)
                        {
                            de.Delete();
                        }
                        return;
                    }
                }
                foreach (IDesignCurve curv in selection)
                {
                    // The trajectory list is refilled for each curve, so each body follows exactly
                    // one curve.
                    circleTrajectory.Clear();
                    circleTrajectory.Add(curv.Shape);
                    // This inner test fires when two selected curves share one master: the first
                    // pass recolours the master, so the second pass stops after earlier components
                    // were already made.
                    if (curv.Master.GetColor(null) == Settings.Default.ComboBoxColorCurves)
                    {
                        System.Windows.Forms.MessageBox.Show(Resources.MessageProfilAppliqueText);
                        foreach (DesignCurve de in circleShape)
                        {
                            de.Delete();
                        }
                        return;
                    }
                    // Recolouring the master marks the curve, so a later run refuses it.
                    curv.Master.SetColor(null, Settings.Default.ComboBoxColorCurves);
                    Window.ActiveWindow.ActiveContext.Selection = null;
                    Point p = circleTrajectory[0].StartPoint;
                    Point pEnd = circleTrajectory[0].EndPoint;
                    CurveEvaluation ce = null;
                    Direction dir = Direction.Zero;
                    // The type test reads the master's shape. A circle uses the point and tangent
                    // at the start of its bounds; a line uses its start point and its start-to-end
                    // direction.
                    if (curv.Master.Shape.Geometry.GetType().Name == "Circle")
                    {
                        ce = curv.Shape.Geometry.Evaluate(curv.Shape.Bounds.Start);
                        p = ce.Point;
                        dir = ce.Tangent;
                    }
                    if (curv.Master.Shape.Geometry.GetType().Name == "Line")
                    {
                        p = circleTrajectory[0].StartPoint;
                        pEnd = circleTrajectory[0].EndPoint;
                        Line ln = Line.CreateThroughPoints(p, pEnd);
                        dir = ln.Direction;
                    }

                    Frame frame = Frame.Create(p, dir);

                    Part thePart = Part.Create(doc, type);
                    Component myComp = Component.Create(mainpart, thePart);

                    CustomPartProperty property = CustomPartProperty.Create(myComp.Content.Master, "classification", "tube");
                    CustomPartProperty property2 = CustomPartProperty.Create(myComp.Content.Master, "ProfilName", ProfilXmlName);
                    CustomPartProperty property3 = CustomPartProperty.Create(myComp.Content.Master, "ProfilSection", type);

                    Matrix matrix = Matrix.CreateMapping(frame);
                    List<ITrimmedCurve> circleTrajectoryMapped = new List<ITrimmedCurve>();
                    foreach (DesignCurve de in circleShape)
                    {
                        de.Transform(matrix);
                        circleTrajectoryMapped.Add(de.Shape);
                    }

                    Plane pl = Plane.Create(frame);
                    Profile prof = new Profile(pl, circleTrajectoryMapped);

                    SpaceClaim.Api.V22.Modeler.Body body = SpaceClaim.Api.V22.Modeler.Body.SweepProfile(prof, circleTrajectory);

                    db = DesignBody.Create(thePart, "solid", body);
                    db.Layer = myLayer;

                    // Returning the outline to the origin lets the next curve's mapping start from
                    // the same untransformed outline; without this, the transforms would add up.
                    foreach (DesignCurve de in circleShape)
                    {
                        de.Transform(matrix.Inverse);
                    }
                    // Planarity is tested by comparing the geometry's ToString with the Plane
                    // type's full name. Only planar faces bounded by exactly 16 edges, the same
                    // number as the outline's segments, get the three text attributes. The flat
                    // side faces of a straight sweep have four edges.
                    var myFaces = db.Faces;
                    foreach (IDesignFace myf in myFaces)
                    {
                        if (myf.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                            continue;
                        int lines = myf.Edges.Count;
                        if (lines == 16)
                        {
                            myf.Master.SetTextAttribute("facetoconnect", "oui");
                            myf.Master.SetTextAttribute("profil", "HEA");
                            myf.Master.SetTextAttribute("coupe", "null");

                        }
                    }
                    listeMetal.Add(myComp);
                }
            }
            // Reached on normal completion of either branch, or when neither branch ran.
            foreach (DesignCurve de in circleShape)
            {
                de.Delete();
            }

            // The new components become the primary selection and the originally selected curves
            // the secondary one.
            Window.ActiveWindow.ActiveContext.Selection = listeMetal;
            Window.ActiveWindow.ActiveContext.SecondarySelection = selection;
        }
        /// <summary>
        /// Returns the whole active selection, or an empty array when no window is open.
        /// </summary>
        static ICollection<IDocObject> SelectedDesignCurve
        {
            get
            {
                Window activeWindow = Window.ActiveWindow;
                if (activeWindow != null)
                    return activeWindow.ActiveContext.Selection;
                return new IDesignCurve[0];
            }
        }
        /// <summary>
        /// Returns only the selected components, or an empty array when no window is open.
        /// </summary>
        static ICollection<IComponent> SelectedComp
        {
            get
            {
                Window activeWindow = Window.ActiveWindow;
                if (activeWindow != null)
                    return activeWindow.ActiveContext.GetSelection<IComponent>();
                return new IComponent[0];
            }
        }
    }
}
