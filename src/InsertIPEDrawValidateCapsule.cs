/*
 * Sweeps an IPE I-section along the selected line or circle design curves. Section dimensions come
 * from the row of profil_IPE.txt whose name matches the size combobox text. The 16-segment outline
 * is drawn as design curves centred on the origin in the XY plane, mapped onto a frame at the
 * start of a path for the sweep, mapped back, and deleted at the end. The sweep combobox chooses
 * either one component swept along all curves together or one component per curve, which also
 * recolours each curve and tags end faces. The new components end up selected, with the path
 * curves as secondary selection.
 */
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Geometry;
using Point = SpaceClaim.Api.V22.Geometry.Point;


//Script pour insérer un profilé IPE

namespace SpaceClaim.Api.V22.Examples
{

    internal class InsertIPEDrawValidateCapsule : Extensibility.CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertIPEDrawValidate";

        public InsertIPEDrawValidateCapsule() : base(CommandName, Properties.Resources.InsertSquareProfilValidateText, Properties.Resources.InsertSquareProfilValidateImage, Properties.Resources.InsertSquareProfilValidateHint) { }

        protected override void OnUpdate(Command command)
        {
            // The button is enabled only when the selection is non-empty, holds only design curves
            // (SelectedDesignCurve returns an empty array otherwise) and contains no components.
            // The single & evaluates both properties.
            Window window = Window.ActiveWindow;

            //Il faut avoir une courbe en selection pour que le bouton soit actif
            command.IsEnabled = SelectedDesignCurve.Count != 0 & SelectedComp.Count==0;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            InsertIPEProfilValidate();
        }






        private static void InsertIPEProfilValidate()
        {
            Document doc = Window.ActiveWindow.Document;
            Window mastercompcoupe = Window.ActiveWindow;
            Part master_comp_coupe = mastercompcoupe.Document.MainPart;

            string comboBoxSeparateur = Properties.Settings.Default.comboBoxSeparateur;

            //Lecture du nom du profil dans le fichier txt
            string filePath = Properties.Settings.Default.textBoxSpecificProfilPath + @"\profil_IPE.txt";
            StreamReader sr = new StreamReader(filePath);
            // Only the first line is read here, and its first field becomes the profile name
            // stored in the settings and on every new component. The size combobox skips this same
            // line, so it never appears as a section.
            string sortie = sr.ReadLine();
            sr.Dispose();
            string[] outputnomprofil = sortie.Split(';');
            string nomprofil = outputnomprofil[0];
            Properties.Settings.Default.profilname_IPE = nomprofil;

            //Sélection des courbes de trajectoire
            ICollection<IDocObject> selection = mastercompcoupe.ActiveContext.Selection;
            //Selection List for SweepProfile
            List<ITrimmedCurve> contourselection = new List<ITrimmedCurve>();

            //Check Selection for balayage
            foreach (IDocObject selObj in selection)
            {
                //Check if selection is a DesignCurve Line or circle for profil beam
                IDesignCurve element = selObj as IDesignCurve;
                // Every selected object must be a design curve whose geometry type name is Line or
                // Circle. One failure aborts with a message before any geometry is created, and
                // the later casts to IDesignCurve rely on this check.
                if (element == null || (element.Shape.Geometry.GetType().Name != "Line" &
                    element.Shape.Geometry.GetType().Name != "Circle"))
                {
                    MessageBox.Show(Properties.Resources.MessageSelectionCourbeTrajectoire);
                    return;
                }
            }

            //Choix du profil
            string type = InsertIPEProfilComboBox.Command.Text;

            //Dimension du profil
            double h = 0;
            double w = 0;
            double e2 = 0;
            double e1 = 0;
            double r = 0;

            //Re-Verifie le chemin et génère un nouveau path vers les sections IPE
            filePath = Properties.Settings.Default.textBoxSpecificProfilPath + @"\profil_IPE.txt";

            if (File.Exists(filePath))
            {
                StreamReader reader = new StreamReader(filePath);
                try
                {
                    // Every line is scanned, and a later matching row overwrites an earlier one.
                    // Columns are name, h, w, e1, e2 and r in millimetres, scaled to metres. For
                    // example, "X;100;55;4.1;5.7;7" gives h = 0.1, w = 0.055, e1 = 0.0041, e2 =
                    // 0.0057 and r = 0.007. Parsing uses the invariant culture, so decimals need a
                    // dot.
                    while (!reader.EndOfStream)
                    {
                        sortie = reader.ReadLine();
                        string[] output = sortie.Split(';');
                        if (output[0].Equals(type))
                        {
                            h = double.Parse(output[1], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            w = double.Parse(output[2], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            e2 = double.Parse(output[4], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            e1 = double.Parse(output[3], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            r = double.Parse(output[5], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                        }
                    }
                }
                finally
                {
                    if (reader != null)
                        reader.Dispose();
                }
            }
            // A missing file or a type with no matching row leaves h and w at zero and aborts
            // here. A row where only one of them is zero still proceeds.
            if (h == 0 && w == 0)
            {
                MessageBox.Show("Section introuvable : " + type);
                return;
            }
            //On va prendre par convention le sens trigonométrique pour le sens orthohoraire
            Point PK01 = Point.Create(e1 / 2 + r, h / 2 - e2 - r, 0);
            Point PK02 = Point.Create(-e1 / 2 - r, h / 2 - e2 - r, 0);
            Point PK03 = Point.Create(-e1 / 2 - r, -h / 2 + e2 + r, 0);
            Point PK04 = Point.Create(e1 / 2 + r, -h / 2 + e2 + r, 0);
            Point PK05 = Point.Create(e1 / 2, h / 2 - e2 - r, 0);
            Point PK06 = Point.Create(e1 / 2 + r, h / 2 - e2, 0);
            Point PK07 = Point.Create(w / 2, h / 2 - e2, 0);
            Point PK08 = Point.Create(w / 2, h / 2, 0);
            Point PK09 = Point.Create(-w / 2, h / 2, 0);
            Point PK10 = Point.Create(-w / 2, h / 2 - e2, 0);
            Point PK11 = Point.Create(-e1 / 2 - r, h / 2 - e2, 0);
            Point PK12 = Point.Create(-e1 / 2, h / 2 - e2 - r, 0);
            Point PK13 = Point.Create(-e1 / 2, -h / 2 + e2 + r, 0);
            Point PK14 = Point.Create(-e1 / 2 - r, -h / 2 + e2, 0);
            Point PK15 = Point.Create(-w / 2, -h / 2 + e2, 0);
            Point PK16 = Point.Create(-w / 2, -h / 2, 0);
            Point PK17 = Point.Create(w / 2, -h / 2, 0);
            Point PK18 = Point.Create(w / 2, -h / 2 + e2, 0);
            Point PK19 = Point.Create(e1 / 2 + r, -h / 2 + e2, 0);
            Point PK20 = Point.Create(e1 / 2, -h / 2 + e2 + r, 0);


            //Creation de DesignCurve
            ITrimmedCurve curveA1 = CurveSegment.CreateArc(PK01, PK05, PK06, -Direction.DirZ);
            ITrimmedCurve curveA2 = CurveSegment.Create(PK06, PK07);
            ITrimmedCurve curveA3 = CurveSegment.Create(PK07, PK08);
            ITrimmedCurve curveA4 = CurveSegment.Create(PK08, PK09);
            ITrimmedCurve curveA5 = CurveSegment.Create(PK09, PK10);
            ITrimmedCurve curveA6 = CurveSegment.Create(PK10, PK11);
            ITrimmedCurve curveA7 = CurveSegment.CreateArc(PK02, PK11, PK12, -Direction.DirZ);
            ITrimmedCurve curveA8 = CurveSegment.Create(PK12, PK13);
            ITrimmedCurve curveA9 = CurveSegment.CreateArc(PK03, PK13, PK14, -Direction.DirZ);
            ITrimmedCurve curveA10 = CurveSegment.Create(PK14, PK15);
            ITrimmedCurve curveA11 = CurveSegment.Create(PK15, PK16);
            ITrimmedCurve curveA12 = CurveSegment.Create(PK16, PK17);
            ITrimmedCurve curveA13 = CurveSegment.Create(PK17, PK18);
            ITrimmedCurve curveA14 = CurveSegment.Create(PK18, PK19);
            ITrimmedCurve curveA15 = CurveSegment.CreateArc(PK04, PK19, PK20, -Direction.DirZ);
            ITrimmedCurve curveA16 = CurveSegment.Create(PK20, PK05);

            // The 16 segments (12 lines and 4 arcs) close into one loop. It runs from the arc PK05
            // to PK06, along the top flange through PK07 to PK11, by arc to PK12, down the web to
            // PK13, by arc to PK14, around the bottom flange through PK15 to PK19, by arc to PK20
            // and back up to PK05. Each arc about -Z is the 90° fillet between web and flange.
            List<ITrimmedCurve> curves = new List<ITrimmedCurve>();

            curves.Add(curveA1);
            curves.Add(curveA2);
            curves.Add(curveA3);
            curves.Add(curveA4);
            curves.Add(curveA5);
            curves.Add(curveA6);
            curves.Add(curveA7);
            curves.Add(curveA8);
            curves.Add(curveA9);
            curves.Add(curveA10);
            curves.Add(curveA11);
            curves.Add(curveA12);
            curves.Add(curveA13);
            curves.Add(curveA14);
            curves.Add(curveA15);
            curves.Add(curveA16);

            //Listing designcurve to delete at the end of the tool
            List<DesignCurve> designCurveToDelete = new List<DesignCurve>();
            foreach (ITrimmedCurve curve in curves)
            {
                // The outline becomes design curves in the main part because Transform moves them
                // for each sweep. Every path after this point, including the colour aborts,
                // deletes them again.
                designCurveToDelete.Add(DesignCurve.Create(master_comp_coupe, curve));
            }

            //select layer
            Layer layer = doc.GetLayer("tube");
            // The "tube" layer is reused when present and otherwise created with the configured
            // colour.
            Color color = Properties.Settings.Default.CB_colorText;
            if (layer == null)
            {
                layer = Layer.Create(doc, "tube", color);
            }
            List<IDocObject> returnData = new List<IDocObject>();

            //Balayage Combobox Operation
            DesignBody db = null;
            // "Oui" or "Yes" sweeps all selected curves together into one body and component,
            // while "Non" or "No" builds one component per curve. Any other text creates nothing:
            // the outline curves are deleted and an empty list becomes the selection.
            if (InsertIPEBalayageComboBox.Command.Text == "Oui" || InsertIPEBalayageComboBox.Command.Text == "Yes")
            {
                //Creation direct du composant Solid pour l'option Balayage 
                //Sélection des trajectoires pour le balayage
                foreach (IDesignCurve element in selection)
                {
                    contourselection.Add(element.Shape);
                }


                Window.ActiveWindow.ActiveContext.Selection = null;


                //Preparation Matrix Mapping
                Point basePoint = contourselection[0].StartPoint;
                // The frame sits at the start of the first selected curve. For a circle it uses
                // the point and tangent evaluated at the start of its bounds, and for a line its
                // start point and the direction towards its end. The mapping built from this frame
                // carries the section, drawn in the world XY plane, onto it.
                Point endPoint = contourselection[0].EndPoint;
                Geometry.Direction dir;
                if (contourselection[0].Geometry.GetType().Name == "Circle")
                {
                    Geometry.CurveEvaluation dataOrient = contourselection[0].Geometry.Evaluate(contourselection[0].Bounds.Start);
                    basePoint = dataOrient.Point;
                    dir = dataOrient.Tangent;
                }
                else
                {
                    Geometry.Line axis = Geometry.Line.CreateThroughPoints(basePoint, endPoint);
                    dir = axis.Direction;
                }
                Geometry.Frame frame = Geometry.Frame.Create(basePoint, dir);




                //Preparation profil direct comp
                Part masterCompDirect = Part.Create(doc, type);
                // Each swept solid gets its own new part, named after the section type, placed as
                // a component under the main part and tagged with three custom properties.
                IComponent compDirect = Component.Create(master_comp_coupe, masterCompDirect);
                CustomPartProperty.Create(compDirect.Content.Master, "classification", "tube");//***creation de la propriété sur le composant
                CustomPartProperty.Create(compDirect.Content.Master, "ProfilName", nomprofil);//***creation de la propriété sur le composant
                CustomPartProperty.Create(compDirect.Content.Master, "ProfilSection", type);//***creation de la propriété sur le composant
                returnData.Add(compDirect);



                //Apply Matrix mapping on profil
                Matrix m = Geometry.Matrix.CreateMapping(frame);
                List<Geometry.ITrimmedCurve> designcurveselection_direct = new List<ITrimmedCurve>();
                foreach (DesignCurve designcurve in designCurveToDelete)
                {
                    // The outline curves are moved in place onto the frame, and their shapes form
                    // the profile. They are moved back with the inverse afterwards, so the next
                    // curve in the per-curve loop starts again from the origin.
                    designcurve.Transform(m);
                    designcurveselection_direct.Add(designcurve.Shape);
                }

                //Creation face Profile
                Geometry.Plane plane = Geometry.Plane.Create(frame);
                Geometry.Profile profile = new Geometry.Profile(plane, designcurveselection_direct);

                //Creation balayage en dehors de design
                Modeler.Body bodySweep = Modeler.Body.SweepProfile(profile, contourselection);
                // The sweep is built as a modeler body first, then stored as a design body named
                // "solid" in the new part on the tube layer.
                db = DesignBody.Create(masterCompDirect, "solid", bodySweep);
                db.Layer = layer;

                //Remise en place des DesignCurve du profil
                foreach (DesignCurve designcurve in designCurveToDelete)
                {
                    designcurve.Transform(m.Inverse);
                }
            }











            else if (InsertIPEBalayageComboBox.Command.Text == "Non" || InsertIPEBalayageComboBox.Command.Text == "No")
            {
                // This first pass checks every selected curve before any solid exists. A curve
                // that already carries the configured profile colour, which the loop below
                // assigns, aborts the whole command after the outline curves are deleted.
                foreach (IDesignCurve desigcurve in selection)
                {
                    if (desigcurve.Master.GetColor(null) == Properties.Settings.Default.ComboBoxColorCurves)
                    {
                        MessageBox.Show(Properties.Resources.MessageProfilAppliqueText);
                        foreach (DesignCurve designcurvetodelete in designCurveToDelete)
                        {
                            designcurvetodelete.Delete();
                        }
                        return;
                    }
                }
                //Balayage dans Non
                foreach (IDesignCurve desigcurve in selection)
                {
                    //Sélection de la trajectoire
                    contourselection.Clear();
                    // The path list is cleared and refilled with just this curve, so each curve
                    // gets its own sweep and component.
                    contourselection.Add(desigcurve.Shape);



                    // Comparaison de la couleur selectionner et la couleurde l'appli
                    // si egale alors désactiver l'élément
                    // sinon changer couleur en celle par défaut de l'appli
                    Color? b = null;
                    b = (desigcurve.Master.GetColor(null));
                    // Curves with the profile colour were already rejected above. The else branch
                    // colours this curve, which marks it so that a later run refuses it.
                    if (b.HasValue && b.HasValue && b.GetValueOrDefault() ==
                        Properties.Settings.Default.ComboBoxColorCurves)
                    {
                        MessageBox.Show(Properties.Resources.MessageProfilAppliqueText);
                        foreach (DesignCurve designcurvetodelete in designCurveToDelete)
                        {
                            designcurvetodelete.Delete();
                        }
                        return;
                    }
                    else
                    {
                        desigcurve.Master.SetColor(null, Properties.Settings.Default.ComboBoxColorCurves);
                    }

                    Window.ActiveWindow.ActiveContext.Selection = null;



                    //Preparation Matrix Mapping a partir de la 2ème selection
                    Point basePoint = contourselection[0].StartPoint;
                    Point endPoint = contourselection[0].EndPoint;
                    Geometry.CurveEvaluation dataOrient = null;
                    // Zero is only a default: the validation above leaves every curve a Line or a
                    // Circle, so one of the two branches below sets the direction. The type test
                    // reads the master's shape, while the evaluation reads the occurrence's shape.
                    Geometry.Direction dir = Geometry.Direction.Zero;

                    //Si (Balayage) Non

                    if (desigcurve.Master.Shape.Geometry.GetType().Name == "Circle")
                    {
                        dataOrient = desigcurve.Shape.Geometry.Evaluate(desigcurve.Shape.Bounds.Start);
                        basePoint = dataOrient.Point;
                        dir = dataOrient.Tangent;
                    }
                    if (desigcurve.Master.Shape.Geometry.GetType().Name == "Line")
                    {
                        basePoint = contourselection[0].StartPoint;
                        endPoint = contourselection[0].EndPoint;
                        Geometry.Line axis = Geometry.Line.CreateThroughPoints(basePoint, endPoint);
                        dir = axis.Direction;
                    }


                    Geometry.Frame frame = Geometry.Frame.Create(basePoint, dir);


                    //Preparation profil Solid
                    Part masterCompDirect = Part.Create(doc, type);
                    IComponent compDirect = Component.Create(master_comp_coupe, masterCompDirect);
                    CustomPartProperty.Create(compDirect.Content.Master, "classification", "tube");//***creation de la propriété sur le composant
                    CustomPartProperty.Create(compDirect.Content.Master, "ProfilName", nomprofil);//***creation de la propriété sur le composant
                    CustomPartProperty.Create(compDirect.Content.Master, "ProfilSection", type);//***creation de la propriété sur le composant


                    //Apply Matrix mapping on profil
                    Matrix m = Geometry.Matrix.CreateMapping(frame);
                    List<Geometry.ITrimmedCurve> designcurveselection_direct = new List<ITrimmedCurve>();
                    foreach (DesignCurve designcurve in designCurveToDelete)
                    {
                        designcurve.Transform(m);
                        designcurveselection_direct.Add(designcurve.Shape);
                    }

                    //face du profil
                    Geometry.Plane plane = Geometry.Plane.Create(frame);
                    Geometry.Profile profile = new Geometry.Profile(plane, designcurveselection_direct);

                    //Creation balayage en dehors de design
                    Modeler.Body bodySweep = Modeler.Body.SweepProfile(profile, contourselection);
                    db = DesignBody.Create(masterCompDirect, "solid", bodySweep);
                    db.Layer = layer;

                    //Remise en place des DesignCurve du profil
                    foreach (DesignCurve designcurve in designCurveToDelete)
                    {
                        designcurve.Transform(m.Inverse);
                    }


                    //Clef connection Plat (ajout d'une clef pour la forme de la platine pour les connections à plates)
                    ICollection<DesignFace> designFaces = db.Faces;
                    // Planar faces with exactly 16 edges are taken as the section's end faces,
                    // since the outline has 12 lines and 4 arcs. They get the facetoconnect,
                    // profil and coupe text attributes. The plane test compares the geometry's
                    // ToString with the full type name.
                    foreach (IDesignFace df in designFaces)
                    {
                        if (df.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                        {
                            continue;
                        }
                        else
                        {
                            if (df.Edges.Count == 16)//pour le profil IPE = 16
                            {
                                df.Master.SetTextAttribute("facetoconnect", "oui");
                                df.Master.SetTextAttribute("profil", "IPE");
                                df.Master.SetTextAttribute("coupe", "null");//***Creationd'un attribut simple pour aider à la génération des coupes et platines 
                            }
                        }
                    }








                    //Affectation du profil à la liste de returndata
                    returnData.Add(compDirect);
                }

            }

            //Delete designcurve des profiles
            foreach (DesignCurve designcurvetodelate in designCurveToDelete)
            {
                // Both branches reach this deletion of the outline curves.
                designcurvetodelate.Delete();
            }

            //select profil for rotation
            Window.ActiveWindow.ActiveContext.Selection = returnData;
            // The new components become the primary selection and the original path curves the
            // secondary one. The per-curve branch puts one component per curve into that
            // selection.
            Window.ActiveWindow.ActiveContext.SecondarySelection = selection;
        }




        #region Selection Validate
        /// <summary>
        /// Returns the whole selection only when the count of IDesignCurve items equals the total,
        /// meaning every selected object is a design curve. Otherwise, or without a window, it
        /// returns an empty array. An empty selection passes through with a count of zero.
        /// </summary>
        private static ICollection<IDocObject> SelectedDesignCurve
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                {
                    ICollection<IDocObject> selection = window.ActiveContext.Selection;
                    if (window.ActiveContext.GetSelection<IDesignCurve>().Count == selection.Count)
                        return selection;
                }
                return new IDesignCurve[0];
            }
        }
        /// <summary>
        /// Returns the components in the active selection, or an empty array when there is no
        /// active window.
        /// </summary>
        private static ICollection<IComponent> SelectedComp
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IComponent>();
                return new IComponent[0];
            }
        }
        #endregion Selection
    }
}
