/*
 * Builds swept solids of a section from a semicolon-separated text file along the selected line or
 * circle curves. The section named by the combo box is looked up in the file, and its five
 * dimensions are turned into a closed outline of 16 curves drawn at the origin. Depending on the
 * sweep combo box, either all selected curves form one path for a single body, or each curve gets
 * its own body and component. For each body the outline is moved onto the path's start frame,
 * swept, then moved back, so the same outline can be reused. The outline curves are deleted at the
 * end, and the new components become the selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertHEBDrawValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertHEBDrawValidate";

        public InsertHEBDrawValidateCapsule()
            : base(
                CommandName, 
                Resources.InsertSquareProfilValidateText,
                Resources.InsertSquareProfilValidateImage,
                Resources.InsertSquareProfilValidateHint
                )
        {
        }


        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;

            // Enabled only when something is selected, no component is selected, and every
            // selected object is a design curve: the count of IDesignCurve in the selection must
            // equal the total count.
            command.IsEnabled = SelectedDesignCurve.Count != 0 && SelectedComp.Count == 0
                && window.ActiveContext.GetSelection<IDesignCurve>().Count == SelectedDesignCurve.Count;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            InsertHEBProfilValidate();
        }


        private static void InsertHEBProfilValidate()
        {
             Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part mainPart = window.Document.MainPart;
            string separateur = Settings.Default.comboBoxSeparateur;
            // The section table is a fixed file name inside the folder stored in settings.
            string cheminFichier = Settings.Default.textBoxSpecificProfilPath + @"\profil_HEB.txt";
            string profilname_HEB = Settings.Default.profilname_HEB;
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            List<ITrimmedCurve> trajectoire = new List<ITrimmedCurve>();


           
            // Si on ne sélectionne pas une mesure on rentre dans la boucle et un message d'erreur apparait
            foreach (IDocObject selObj in selection)
            {
                // The check runs over the whole selection before anything is created, so one arc,
                // spline or non-curve aborts the command with no side effects.
                IDesignCurve dc = selObj as IDesignCurve;
                if (dc == null || (dc.Shape.Geometry.GetType().Name != "Line" && dc.Shape.Geometry.GetType().Name != "Circle"))
                {
                    MessageBox.Show(Resources.MessageSelectionCourbeTrajectoire);
                    return;
                }
            }

            string type = InsertHEBProfilComboBox.Command.Text;
            // All five dimensions start at 0 and stay 0 when the file is missing or no line
            // matches the selected section.
            double hauteur = 0;
            double largeur = 0;
            double ameparallele = 0;
            double aenglobe = 0;
            double rayonligne = 0;
             cheminFichier = Settings.Default.textBoxSpecificProfilPath + @"\profil_HEB.txt";

            if (File.Exists(cheminFichier))
            {
                using (StreamReader sr = new StreamReader(cheminFichier))
                {
                    while (!sr.EndOfStream)
                    {
                        string ligne = sr.ReadLine();
                        // Field 0 is the section name and fields 1 to 5 are dimensions. When
                        // several lines match, the last one wins because the loop does not stop.
                        string[] valeurs = ligne.Split(';');
                        if (valeurs[0].Equals(type))
                        {
                            // Values are parsed with the invariant culture, so a dot is the
                            // decimal mark, and each is scaled by 0.001; for example 120 becomes
                            // 0.12.
                            hauteur = double.Parse(valeurs[2], System.Globalization.CultureInfo.InvariantCulture)*0.001;
                            largeur = double.Parse(valeurs[3], System.Globalization.CultureInfo.InvariantCulture)*0.001;
                            aenglobe = double.Parse(valeurs[4], System.Globalization.CultureInfo.InvariantCulture)*0.001;
                            rayonligne = double.Parse(valeurs[5], System.Globalization.CultureInfo.InvariantCulture)*0.001;
                            ameparallele = double.Parse(valeurs[1], System.Globalization.CultureInfo.InvariantCulture)*0.001;
                        }
                    }
                }
            }

            // Only when both hauteur and largeur are 0 is the section treated as not found. Other
            // zero fields pass through to the geometry.
            if (hauteur == 0 && largeur == 0)
            {
                MessageBox.Show("Section introuvable : " + type);
                return;
            }

            //Ajout des points à la section

            Point point1 = Point.Create(largeur / 2+rayonligne, hauteur / 2-aenglobe - rayonligne, 0);
            // point1 to point4 are arc centres. Each lies rayonligne beyond x = ±largeur/2 and
            // rayonligne inside y = ±(hauteur/2 − aenglobe), so each arc, such as point5 to point6
            // around point1, has radius rayonligne.
            Point point2 = Point.Create(-largeur / 2-rayonligne, hauteur / 2 - aenglobe - rayonligne, 0);
            Point point3 = Point.Create(-largeur / 2 - rayonligne, -hauteur / 2+aenglobe + rayonligne, 0);
            Point point4 = Point.Create(largeur / 2 + rayonligne, -hauteur / 2+aenglobe + rayonligne, 0);
            Point point5 = Point.Create(largeur / 2, hauteur / 2 - aenglobe - rayonligne, 0);
            Point point6 = Point.Create(largeur / 2 + rayonligne, hauteur / 2 - aenglobe, 0);
            // The top and bottom outer edges span x = ±ameparallele/2, while the middle part
            // between the arcs spans x = ±largeur/2. For example, largeur 0.02 and rayonligne
            // 0.027 put point6 at x = 0.037.
            Point point7 = Point.Create(ameparallele / 2, hauteur / 2-aenglobe, 0);
            Point point8 = Point.Create(ameparallele / 2, hauteur / 2, 0);
            Point point9 = Point.Create(-ameparallele / 2, hauteur / 2, 0);
            Point point10 = Point.Create(-ameparallele / 2, hauteur / 2-aenglobe, 0);
            Point point11 = Point.Create(-largeur / 2 - rayonligne, hauteur / 2-aenglobe, 0);
            Point point12 = Point.Create(-largeur / 2, hauteur / 2-aenglobe - rayonligne, 0);
            Point point13 = Point.Create(-largeur / 2, -hauteur / 2+aenglobe + rayonligne, 0);
            Point point14 = Point.Create(-largeur / 2 - rayonligne, -hauteur / 2+aenglobe, 0);
            Point point15 = Point.Create(-ameparallele / 2, -hauteur / 2+aenglobe, 0);
            Point point16 = Point.Create(-ameparallele / 2, -hauteur / 2, 0);
            Point point17 = Point.Create(ameparallele / 2, -hauteur / 2, 0);
            Point point18 = Point.Create(ameparallele / 2, -hauteur / 2+aenglobe, 0);
            Point point19 = Point.Create(largeur / 2 + rayonligne, -hauteur / 2+aenglobe, 0);
            Point point20 = Point.Create(largeur / 2, -hauteur / 2+aenglobe + rayonligne, 0);
 

            // The 16 segments run point5→6→7→…→20 and back to 5, closing a single loop. The four
            // arcs turn about −Z. The count of 16 is what later picks out the planar end faces.
            ITrimmedCurve li1 = CurveSegment.CreateArc(point1, point5, point6, -Direction.DirZ);
            ITrimmedCurve li2 = CurveSegment.Create(point6, point7);
            ITrimmedCurve li3 = CurveSegment.Create(point7, point8);
            ITrimmedCurve li4 = CurveSegment.Create(point8, point9);
            ITrimmedCurve li5 = CurveSegment.Create(point9, point10);
            ITrimmedCurve li6 = CurveSegment.Create(point10, point11);
            ITrimmedCurve li7 = CurveSegment.CreateArc(point2, point11, point12, -Direction.DirZ);
            ITrimmedCurve li8 = CurveSegment.Create(point12, point13);
            ITrimmedCurve li9 = CurveSegment.CreateArc(point3, point13, point14, -Direction.DirZ);
            ITrimmedCurve li10 = CurveSegment.Create(point14, point15);
            ITrimmedCurve li11 = CurveSegment.Create(point15, point16);
            ITrimmedCurve li12 = CurveSegment.Create(point16, point17);
            ITrimmedCurve li13 = CurveSegment.Create(point17, point18);
            ITrimmedCurve li14 = CurveSegment.Create(point18, point19);
            ITrimmedCurve li15 = CurveSegment.CreateArc(point4, point19, point20, -Direction.DirZ);
            ITrimmedCurve li16 = CurveSegment.Create(point20, point5);

            List<ITrimmedCurve> Liste_lignes = new List<ITrimmedCurve>();

            Liste_lignes.Add(li1);
            Liste_lignes.Add(li2);
            Liste_lignes.Add(li3);
            Liste_lignes.Add(li4);
            Liste_lignes.Add(li5);
            Liste_lignes.Add(li6);
            Liste_lignes.Add(li7);
            Liste_lignes.Add(li8);
            Liste_lignes.Add(li9);
            Liste_lignes.Add(li10);
            Liste_lignes.Add(li11);
            Liste_lignes.Add(li12);
            Liste_lignes.Add(li13);
            Liste_lignes.Add(li14);
            Liste_lignes.Add(li15);
            Liste_lignes.Add(li16);

            List<DesignCurve> lignes = new List<DesignCurve>();

            foreach (ITrimmedCurve li in Liste_lignes)
            {
                // The outline curves live in the main part at the origin in the XY plane. They are
                // moved onto each path and back, and are deleted only at the end.
                lignes.Add(DesignCurve.Create(mainPart, li));
            }
           
            //On importe un layer déjà existant

            Layer coloredlayer = doc.GetLayer("tube");
            Color colortext = Settings.Default.CB_colorText;

            // The layer is created with the settings colour only when it does not exist, so an
            // existing layer keeps its own colour.
            if (coloredlayer == null)
            {
                coloredlayer = Layer.Create(doc, "tube", colortext);
            }

            List<IDocObject> tubes = new List<IDocObject>();
            DesignBody tube = null;

            // Sweep mode: every selected curve is added to one path, in selection order, and a
            // single body is built along it.
            if (InsertHEBBalayageComboBox.Command.Text == "Oui" || InsertHEBBalayageComboBox.Command.Text == "Yes")
            {
                foreach (IDesignCurve dc in selection)
                {
                    trajectoire.Add(dc.Shape);
                }

                Window.ActiveWindow.ActiveContext.Selection = null;

                Point startPoint = trajectoire[0].StartPoint;
                Point endPoint = trajectoire[0].EndPoint;
                // A curve whose start equals its end, such as a full circle, has no chord, so the
                // tangent at the projected start point is used. Otherwise the direction runs from
                // start to end.
                Direction xdirection = startPoint == endPoint
                    ? trajectoire[0].Geometry.ProjectPoint(startPoint).Tangent
                    : Line.CreateThroughPoints(startPoint, endPoint).Direction;
                Frame baseFrame = Frame.Create(startPoint, xdirection);

                // A new part named after the section type is placed as a component in the main
                // part and tagged with three custom properties.
                Part guidePart = Part.Create(doc, type);
                Component comptube = Component.Create(mainPart, guidePart);
                CustomPartProperty.Create(comptube.Content.Master, "classification", "tube");
                CustomPartProperty.Create(comptube.Content.Master, "ProfilName", profilname_HEB);
                CustomPartProperty.Create(comptube.Content.Master, "ProfilSection", type);
                tubes.Add(comptube);

                Matrix trans_mat = Matrix.CreateMapping(baseFrame);

                List<ITrimmedCurve> lignestransformed = new List<ITrimmedCurve>();


                foreach (DesignCurve line2 in lignes)
                {
                    // The mapping matrix carries the origin outline onto the frame at the path
                    // start. The transformed shapes form the profile in the frame's plane.
                    line2.Transform(trans_mat);
                    lignestransformed.Add(line2.Shape);
                }

                Plane plane = Plane.Create(baseFrame);

                Profile crossSection = new Profile(plane, lignestransformed);
                Body guideBody = Body.SweepProfile(crossSection, trajectoire);
                tube = DesignBody.Create(guidePart, "solid", guideBody);
                tube.Layer = coloredlayer;
               
                foreach (DesignCurve line2 in lignes)
                {
                    // The inverse moves the outline back to the origin so later code works from
                    // the same starting position.
                    line2.Transform(trans_mat.Inverse);
                }
            }
            
            // Per-curve mode: each selected curve gets its own part, component and body.
            if (InsertHEBBalayageComboBox.Command.Text == "Non" || InsertHEBBalayageComboBox.Command.Text == "No")
            {
                // This first pass rejects the whole run before anything is built when any curve
                // already carries the marking colour. The outline is deleted so nothing is left
                // behind.
                foreach (IDesignCurve dc in selection)
                {
                    if (dc.Master.GetColor(null) == Settings.Default.ComboBoxColorCurves)
                    {
                        MessageBox.Show(Resources.MessageProfilAppliqueText);
                        foreach (DesignCurve ligne in lignes)
                        {
                            ligne.Delete();
                        }
                        return;
                    }
                }
                foreach (IDesignCurve dc in selection)
                {
                    
                    // The path is reset so each body follows only its own curve.
                    trajectoire.Clear();
                    trajectoire.Add(dc.Shape);
                    Color? color = dc.Master.GetColor(null);
                    // Within the same run this repeats the first pass's check. It only triggers if
                    // an earlier iteration has already recoloured this same curve.
                    if (color == Settings.Default.ComboBoxColorCurves)
                    {
                        MessageBox.Show(Resources.MessageProfilAppliqueText);
                        foreach (DesignCurve ligne in lignes)
                        {
                            ligne.Delete();
                        }
                        return;
                    }
                    // Recolouring marks the curve as used. A later run that includes it stops at
                    // the checks above.
                    dc.Master.SetColor(null, Settings.Default.ComboBoxColorCurves);
                    Window.ActiveWindow.ActiveContext.Selection = null;

                    Point startPoint = trajectoire[0].StartPoint;
                    Point endPoint = trajectoire[0].EndPoint;
                    CurveEvaluation arc = null;
                    Direction xdirection = Direction.Zero;
                    // For a circle, the start point is snapped onto the curve and its tangent
                    // gives the direction. For a line, the direction runs from start to end.
                    if (dc.Master.Shape.Geometry.GetType().Name == "Circle")
                    {
                        arc = dc.Shape.Geometry.ProjectPoint(startPoint);
                        startPoint = arc.Point;
                        xdirection = arc.Tangent;
                    }
                    if (dc.Master.Shape.Geometry.GetType().Name == "Line")
                    {
                        startPoint = trajectoire[0].StartPoint;
                        endPoint = trajectoire[0].EndPoint;
                        Line line = Line.CreateThroughPoints(startPoint, endPoint);
                        xdirection = line.Direction;
                    }

                    Frame baseFrame = Frame.Create(startPoint, xdirection);

                   
                    Part guidePart = Part.Create(doc, type);
                    IComponent comptube = Component.Create(mainPart, guidePart);

                    CustomPartProperty classification = CustomPartProperty.Create(comptube.Content.Master, "classification", "tube");
                    CustomPartProperty name = CustomPartProperty.Create(comptube.Content.Master, "ProfilName", profilname_HEB);
                    CustomPartProperty prop_type = CustomPartProperty.Create(comptube.Content.Master, "ProfilSection", type);

                    Matrix trans_mat = Matrix.CreateMapping(baseFrame);

                    List<ITrimmedCurve> lignestransformed = new List<ITrimmedCurve>();


                    foreach (DesignCurve line in lignes)
                    {
                        line.Transform(trans_mat);
                        lignestransformed.Add(line.Shape);
                    }

                    Plane plane = Plane.Create(baseFrame);

                    Profile crossSection = new Profile(plane, lignestransformed);
                    Body guideBody = Body.SweepProfile(crossSection, trajectoire);
                    tube = DesignBody.Create(guidePart, "solid", guideBody);
                    tube.Layer = coloredlayer;
                  
                    foreach (DesignCurve line in lignes)
                    {
                        line.Transform(trans_mat.Inverse);
                    }

                    ICollection<DesignFace> IDesignFaceList = tube.Faces;

                    foreach (IDesignFace IDF in IDesignFaceList)
                    {
                        if (IDF.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                        {
                            continue;
                        }
                        // Planar faces with exactly 16 edges are the two end caps bounded by the
                        // 16-curve outline. Only those receive the three text attributes.
                        if (IDF.Edges.Count == 16)
                        {
                            DesignFace df = IDF.Master;
                            df.SetTextAttribute("facetoconnect", "oui");
                            df.SetTextAttribute("profil", "HEB");
                            df.SetTextAttribute("coupe", "null");
                        }
                    }
                    tubes.Add(comptube);
                }
            }
            // The outline curves are removed in both modes, and also when the sweep combo box
            // shows a value outside the four that are handled.
            foreach (DesignCurve ligne in lignes)
            {
                ligne.Delete();
            }

            // The new components become the selection, and the original path curves become the
            // secondary selection.
            Window.ActiveWindow.ActiveContext.Selection = tubes;
            Window.ActiveWindow.ActiveContext.SecondarySelection = selection;

        }

        /// <summary>
        /// This returns the whole active selection, not only curves, or an empty array when there
        /// is no window. OnUpdate compares its count with the count of design curves.
        /// </summary>
        private static ICollection<IDocObject> SelectedDesignCurve
        {

            get
            {
                Window window = Window.ActiveWindow;
                return window != null
                    ? window.ActiveContext.Selection
                    : new IDesignCurve[0];

            }
        }

        /// <summary>
        /// Selected components, or an empty array without a window. Any selected component disables
        /// the validate command.
        /// </summary>
        private static ICollection<IComponent> SelectedComp
        {

            get
            {
                Window window = Window.ActiveWindow;
                return window != null
                    ? window.ActiveContext.GetSelection<IComponent>()
                    : new IComponent[0];

            }
        }
    }
}
