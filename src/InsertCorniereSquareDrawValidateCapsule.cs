/*
 * Builds an L-section profile from a size table and sweeps it along the selected line or circle
 * curves to create profile components. The validate command is enabled while something is selected
 * and no component is. On execution it checks that every selected item is a line or circle design
 * curve, then looks up the size chosen in the profile combo box in a semicolon-separated text file
 * and draws the nine-curve section in the XY plane. Depending on the sweep combo box, it makes
 * either one swept body along all curves or one component per curve, with each curve recoloured as
 * a marker and the end faces tagged. Finally the temporary section curves are deleted and the new
 * components are selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Application = SpaceClaim.Api.V22.Extensibility.Application;
using Document = SpaceClaim.Api.V22.Document;
using File = System.IO.File;
using Path = System.IO.Path;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using SpaceClaim.Api.V22;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertCorniereSquareDrawValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertCorniereSquareDrawValidate";

        public InsertCorniereSquareDrawValidateCapsule()
            : base(CommandName,
            Properties.Resources.InsertSquareProfilValidateText, Properties.Resources.Validate,
            Properties.Resources.InsertSquareProfilValidateHint)
        { }
        protected override void OnUpdate(Command command)
        {
            // Counts the whole selection, not just curves, so any selected object enables the
            // command unless a component is also selected.
            command.IsEnabled = SelectedDesignCurve.Count != 0 && SelectedComp.Count ==0;
        }
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            InsertCorniereSquareDrawValidate();
        }
        /// <summary>
        /// Reads window, settings and combo boxes at call time; the selection is captured once and
        /// reused after the context selection is cleared.
        /// </summary>
        private static void InsertCorniereSquareDrawValidate()
        {
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            string separateur = Properties.Settings.Default.comboBoxSeparateur;
            // The table path is the configured folder plus the fixed name profil_L.txt, joined
            // with a backslash.
            string path = Properties.Settings.Default.textBoxSpecificProfilPath + "\\" + Path.GetFileName("profil_L" + ".txt");
            string profilname = Properties.Settings.Default.profilname_L;
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            List<ITrimmedCurve> path3D = new List<ITrimmedCurve>();


            // Stops before any geometry is made if any selected item is not a design curve or its
            // geometry type name is neither Line nor Circle.
            foreach (IDocObject selectedItem in selection)
            {
                IDesignCurve designcurve = selectedItem as IDesignCurve;
                if (designcurve == null || (designcurve.Shape.Geometry.GetType().Name != "Line" && designcurve.Shape.Geometry.GetType().Name != "Circle"))
                {
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.MessageSelectionCourbeTrajectoire);
                    return;
                }
            }


            // The selected size text is the key matched against the first field of each table row.
            string type = InsertCorniereProfilComboBox.Command.Text;
            double a = 0;
            double b = 0;
            double thi = 0;
            double w = 0;
            double wi = 0;
            bool found = false;

            // A missing table file leaves found false, so the size lookup below reports the
            // section as not found.
            if (File.Exists(path))
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(path))
                {
                    while (!reader.EndOfStream)
                    {
                        string line = reader.ReadLine();
                        string[] tab = line.Split(';');
                        // Every row is scanned with no break, so if several rows share the key the
                        // last one wins. Fields 1 to 5 are the two leg lengths, thickness, outer
                        // rounding radius and root radius.
                        if (tab[0].Equals(type))
                        {
                            // Each value is parsed with the invariant culture, so the file must
                            // use a dot decimal point, and is scaled by 0.001; for example 50
                            // becomes 0.05.
                            a = double.Parse(tab[1], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            b = double.Parse(tab[2], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            thi = double.Parse(tab[3], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            w = double.Parse(tab[4], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            wi = double.Parse(tab[5], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            found = true;
                        }
                    }
                }
            }

            if (!found)
            {
                System.Windows.Forms.MessageBox.Show("Section introuvable : " + type);
                return;
            }

            // p0, p1 and p2 are arc centres. For a=b=0.05, thi=0.005, w=0.0025: p0=(0.0475,
            // 0.0025), p5=(0.05, 0.0025), p6=(0.0475, 0.005), so p5 and p6 both lie w from p0.
            Point p0 = Point.Create(a - w, thi - w, 0);
            Point p1 = Point.Create(thi + wi, thi + wi, 0);
            Point p2 = Point.Create(thi - w, b - w, 0);
            Point p3 = Point.Create(0, 0, 0);
            Point p4 = Point.Create(a, 0, 0);
            Point p5 = Point.Create(a, thi - w, 0);
            Point p6 = Point.Create(a - w, thi, 0);
            Point p7 = Point.Create(thi + wi, thi, 0);
            Point p8 = Point.Create(thi, thi + wi, 0);
            Point p9 = Point.Create(thi, b - w, 0);
            Point p10 = Point.Create(thi - w, b, 0);
            Point p11 = Point.Create(0, b, 0);

            // The nine segments run head to tail from the origin along leg a, round the toe, into
            // the root fillet, up leg b and back, forming one closed loop.
            ITrimmedCurve curve0 = CurveSegment.Create(p3, p4);
            ITrimmedCurve curve1 = CurveSegment.Create(p4, p5);
            // Toe arcs turn about +Z; the root arc at p1 turns about -Z, so it bends the other way
            // and forms the inner concave fillet of radius wi.
            ITrimmedCurve curve2 = CurveSegment.CreateArc(p0, p5, p6, Direction.DirZ);
            ITrimmedCurve curve3 = CurveSegment.Create(p6, p7);
            ITrimmedCurve curve4 = CurveSegment.CreateArc(p1, p7, p8, -Direction.DirZ);
            ITrimmedCurve curve5 = CurveSegment.Create(p8, p9);
            ITrimmedCurve curve6 = CurveSegment.CreateArc(p2, p9, p10, Direction.DirZ);
            ITrimmedCurve curve7 = CurveSegment.Create(p10, p11);
            ITrimmedCurve curve8 = CurveSegment.Create(p11, p3);

            List<ITrimmedCurve> totalCurves = new List<ITrimmedCurve>();
            totalCurves.Add(curve0);
            totalCurves.Add(curve1);
            totalCurves.Add(curve2);
            totalCurves.Add(curve3);
            totalCurves.Add(curve4);
            totalCurves.Add(curve5);
            totalCurves.Add(curve6);
            totalCurves.Add(curve7);
            totalCurves.Add(curve8);

            // The section is made as real design curves in the main part so it can be moved with
            // Transform and read back as shapes for each sweep.
            List<DesignCurve> curves = new List<DesignCurve>();
            foreach (ITrimmedCurve curve in totalCurves)
            {
                curves.Add(DesignCurve.Create(part, curve));
            }

            // Reuses an existing layer named tube; only when none exists is one created with the
            // configured colour.
            Layer layerTube = doc.GetLayer("tube");
            Color selectedColor = Properties.Settings.Default.CB_colorText;
            if (layerTube == null)
            {
                layerTube = Layer.Create(doc, "tube", selectedColor);
            }

            List<IDocObject> list_test = new List<IDocObject>();

            DesignBody path_body = null;
            // Sweep mode "Oui"/"Yes": all selected curves become one path and one body. If the
            // text is none of the four handled values, neither branch runs and only the cleanup at
            // the end happens.
            if (InsertCorniereBalayageComboBox.Command.Text == "Oui" || InsertCorniereBalayageComboBox.Command.Text == "Yes")
            {

                foreach (IDesignCurve designcurve in selection)
                {

                    path3D.Add(designcurve.Shape);
                }
                // The selected shapes were copied into path3D above, so clearing the selection
                // here does not affect the sweep.
                Window.ActiveWindow.ActiveContext.Selection = null;


                Point p1f = path3D[0].StartPoint;
                Point p2f = path3D[0].EndPoint;
                // A curve whose start equals its end, such as a full circle, gives no chord, so
                // the tangent at its start is used; otherwise the start-to-end direction is used.
                Direction dir = p1f == p2f ? path3D[0].Geometry.Evaluate(path3D[0].Bounds.Start).Tangent : Line.CreateThroughPoints(p1f, p2f).Direction;
                Frame frame1 = Frame.Create(p1f, dir);
                // In this mode the part is named by the size text only; the per-curve mode also
                // prefixes the profile name and separator.
                Part pathBody = Part.Create(doc, type);
                IComponent c1 = Component.Create(part, pathBody);
                CustomPartProperty.Create(c1.Content.Master, "classification", "tube");
                CustomPartProperty.Create(c1.Content.Master, "ProfilName", profilname);
                CustomPartProperty.Create(c1.Content.Master, "ProfilSection", type);
                list_test.Add(c1);

                // Maps the section from the world XY plane onto a plane through the path start
                // whose normal follows the path.
                Matrix map = Matrix.CreateMapping(frame1);
                List<ITrimmedCurve> path_projection = new List<ITrimmedCurve>();

                foreach (DesignCurve curve in curves)
                {
                    curve.Transform(map);
                    path_projection.Add(curve.Shape);
                }

                Plane plane = Plane.Create(frame1);
                Profile profile = new Profile(plane, path_projection);
                // The sweep needs the profile on the plane at the start of the path, which is why
                // the curves were transformed first.
                Body body1 = Body.SweepProfile(profile, path3D);
                path_body = DesignBody.Create(pathBody, "solid", body1);
                path_body.Layer = layerTube;

                // The inverse map puts the section back at the world origin, so later code starts
                // from the same placement.
                foreach (DesignCurve curve in curves)
                {
                    curve.Transform(map.Inverse);
                }
            }
            // Per-curve mode: each curve gets its own component and body.
            if (InsertCorniereBalayageComboBox.Command.Text == "Non" || InsertCorniereBalayageComboBox.Command.Text == "No")
            {

                // Checks every curve before creating anything: if one already carries the marker
                // colour, the temporary section curves are deleted and nothing is built.
                foreach (IDesignCurve designcurve in selection)
                {
                    if (designcurve.Master.GetColor(null) == Properties.Settings.Default.ComboBoxColorCurves)
                    {
                        System.Windows.Forms.MessageBox.Show(Properties.Resources.MessageProfilAppliqueText);
                        foreach (DesignCurve curve in curves)
                        {
                            curve.Delete();
                        }
                        return;
                    }
                }

                foreach (IDesignCurve designcurve in selection)
                {
                    path3D.Clear();
                    path3D.Add(designcurve.Shape);

                    // Repeats the marker check per curve, then marks the curve with the marker
                    // colour so a later run in this mode refuses it.
                    Color? couleurChoisie = designcurve.Master.GetColor(null);
                    Color couleurCourbes = Properties.Settings.Default.ComboBoxColorCurves;
                    if (couleurChoisie == couleurCourbes)
                    {
                        System.Windows.Forms.MessageBox.Show(Properties.Resources.MessageProfilAppliqueText);
                        foreach (DesignCurve curve in curves)
                        {
                            curve.Delete();
                        }
                        return;
                    }
                    else if (couleurChoisie != couleurCourbes)
                    {
                        designcurve.Master.SetColor(null, Properties.Settings.Default.ComboBoxColorCurves);
                    }

                    // World defaults are replaced by the branches below; only Line or Circle
                    // geometry reaches here after the earlier check.
                    Direction dir = Direction.DirX;
                    p0 = Point.Origin;
                    Frame frame1 = Frame.World;

                    Window.ActiveWindow.ActiveContext.Selection = null;

                    // For a circle, the frame sits at the curve start with its normal along the
                    // tangent there.
                    if (designcurve.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Circle")
                    {
                        p0 = path3D[0].StartPoint;
                        dir = designcurve.Shape.Geometry.Evaluate(designcurve.Shape.Bounds.Start).Tangent;
                        frame1 = Frame.Create(p0, dir);
                    }

                    // For a line, the normal is the start-to-end direction.
                    if (designcurve.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                    {
                        p0 = path3D[0].StartPoint;
                        p1 = path3D[0].EndPoint;
                        Line line1 = Line.CreateThroughPoints(p0, p1);
                        dir = line1.Direction;
                        frame1 = Frame.Create(p0, dir);
                    }
                    // Create the individual pipe component that will build the block for each segment of
                    // the pipe.
                    Part pathBody = Part.Create(doc, profilname + separateur + type);
                    IComponent c1 = Component.Create(part, pathBody);

                    CustomPartProperty.Create(c1.Content.Master, "classification", "tube");
                    CustomPartProperty.Create(c1.Content.Master, "ProfilName", profilname);
                    CustomPartProperty.Create(c1.Content.Master, "ProfilSection", type);
                    // Same map, sweep and inverse sequence as the single-path mode, applied once
                    // per curve; the inverse keeps successive iterations from stacking transforms.
                    Matrix map = Matrix.CreateMapping(frame1);
                    List<ITrimmedCurve> path_projection = new List<ITrimmedCurve>();
                    foreach (DesignCurve curve in curves)
                    {
                        curve.Transform(map);
                        path_projection.Add(curve.Shape);
                    }
                    Plane plane = Plane.Create(frame1);
                    Profile profile = new Profile(plane, path_projection);
                    Body body1 = Body.SweepProfile(profile, path3D);
                    path_body = DesignBody.Create(pathBody, "solid", body1);
                    path_body.Layer = layerTube;

                    foreach (DesignCurve curve in curves)
                    {
                        curve.Transform(map.Inverse);
                    }


                    // Tags faces on the new body's master so other commands can find the profile
                    // ends.
                    var facesofBody = path_body.Faces;
                    foreach (IDesignFace facebody in facesofBody)
                    {
                        if (facebody.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                        {
                            continue;
                        }

                        // Only planar faces bounded by nine edges, one per section curve, are
                        // tagged; these are the sweep's end faces.
                        if (facebody.Edges.Count == 9)
                        {
                            ((DocObject)facebody.Master).SetTextAttribute("facetoconnect", "oui");
                            ((DocObject)facebody.Master).SetTextAttribute("profil", "Lsquare");
                            ((DocObject)facebody.Master).SetTextAttribute("coupe", "null");
                        }
                    }
                    list_test.Add(c1);
                }
            }

            // The temporary section curves are removed in both modes; only the swept bodies
            // remain.
            foreach (DesignCurve curve in curves)
            {
                curve.Delete();
            }
            // The new components become the primary selection and the original curves the
            // secondary one.
            Window.ActiveWindow.ActiveContext.Selection = list_test;
            Window.ActiveWindow.ActiveContext.SecondarySelection = selection;
        }
        /// <summary>
        /// Returns the whole selection of the active window, of any type, or an empty array when no
        /// window is open.
        /// </summary>
        private static ICollection<IDocObject> SelectedDesignCurve
        {
            get
            {
                Window window = SpaceClaim.Api.V22.Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.Selection;
                return new IDesignCurve[0];
            }
        }
        /// <summary>
        /// Returns only the selected components, or an empty array when no window is open.
        /// </summary>
        private static ICollection<IComponent> SelectedComp
        {
            get
            {
                Window window = SpaceClaim.Api.V22.Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IComponent>();
                return new IComponent[0];
            }
        }
    }
}
