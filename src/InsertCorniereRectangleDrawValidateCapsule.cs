/*
 * Builds L-shaped section solids along the selected line and circle curves. It checks the
 * selection, takes the row of profil_Lrectangle.txt whose name matches the profile combo box, and
 * draws the nine-segment outline at the origin of the XY plane as temporary design curves in the
 * main part. Depending on the sweep combo box text, it sweeps that outline once along all the
 * selected curves ("Oui"/"Yes") or once per curve into separate components ("Non"/"No"). Each time
 * it maps the outline to the start of the path and back. At the end it deletes the outline,
 * selects the new components and keeps the source curves as the secondary selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;


namespace SpaceClaim.Api.V22.Examples
{
    class InsertCorniereRectangleDrawValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertCorniereRectangleDrawValidate";

        public InsertCorniereRectangleDrawValidateCapsule()
          : base(CommandName, Properties.Resources.InsertSquareProfilValidateText, Properties.Resources.InsertSquareProfilValidateImage, Properties.Resources.InsertSquareProfilValidateHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // Enabled only when at least one design curve and no component is selected.
            command.IsEnabled = (SelectedDesignCurve.Count != 0 & SelectedComp.Count == 0);
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            InsertCorniereRectangleDrawValidate();
        }

        static private void InsertCorniereRectangleDrawValidate()
        {
            Document document = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;

            // This text is placed between the profile name and the section name in each per-curve
            // part name.
            String separateur = Properties.Settings.Default.comboBoxSeparateur;

            String componentSpecificProfilPath = Properties.Settings.Default.textBoxSpecificProfilPath + "\\" + "profil_Lrectangle" + ".txt";

            // Stored as the ProfilName property of every component made here, and used in the
            // per-curve part names.
            String profilcompoName_L = Properties.Settings.Default.profilname_Lrectangle;


            //Ajout der l'ensemble des edges dans une liste
            ICollection<IDocObject> selectedcurves = window.ActiveContext.Selection;

            //Creation d'une liste designcurve
            var designCurveParentMaster = new List<DesignCurve>();
            // Holds the path curves for the sweep; in the per-curve branch it holds one curve at a
            // time.
            List<ITrimmedCurve> curvesToConvert = new List<ITrimmedCurve>();

            //verification de si le choix est bien une line ou un cercle

            foreach (IDocObject selectedObject in selectedcurves)
            {
                // Every selected object must be a design curve whose geometry type is named Line
                // or Circle; one bad item shows the message and stops the command before anything
                // is created.
                IDesignCurve designCurvetest = selectedObject as IDesignCurve;
                if (designCurvetest == null ||
                    (designCurvetest.Shape.Geometry.GetType().Name != "Line" &
                    designCurvetest.Shape.Geometry.GetType().Name != "Circle"))
                {
                    MessageBox.Show(Properties.Resources.MessageSelectionCourbeTrajectoire);
                    return;
                }
            }

            // This name is the key for the file lookup and becomes the ProfilSection property.
            String comboboxSelectedType = InsertCorniereRectangleProfilComboBox.Command.Text;

            double compcfAH = 0;
            double compbfR = 0;
            double comptf = 0;
            double compcfBH = 0;
            double comptw = 0;
            // Stays false unless a row matches, which also covers a missing file.
            bool sectionTrouvee = false;

            //recuperation des donnees CSV(txt)
            if (System.IO.File.Exists(componentSpecificProfilPath))
            {
                using (System.IO.StreamReader tuyauTXTReader = new System.IO.StreamReader(componentSpecificProfilPath))
                {
                    // Every line is read with no early exit, so if several rows share the name,
                    // the last one wins; rows that do not match only need a first field.
                    while (!tuyauTXTReader.EndOfStream)
                    {
                        String ligne;
                        ligne = tuyauTXTReader.ReadLine();

                        String[] cvsTab = ligne.Split(';');

                        // A matching row needs at least six semicolon-separated fields with
                        // dot-decimal numbers, or the indexing or Parse throws.
                        if (cvsTab[0].Equals(comboboxSelectedType))
                        {
                            // Each dimension is scaled by 0.001, so a file value of 50 becomes
                            // 0.05.
                            compcfAH = double.Parse(cvsTab[1], System.Globalization.CultureInfo.InvariantCulture) * 0.001; //cfAH = x;
                            compbfR = double.Parse(cvsTab[2], System.Globalization.CultureInfo.InvariantCulture) * 0.001; // bfR = y;

                            comptf = double.Parse(cvsTab[3], System.Globalization.CultureInfo.InvariantCulture) * 0.001;

                            compcfBH = double.Parse(cvsTab[4], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            comptw = double.Parse(cvsTab[5], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            sectionTrouvee = true;
                        }
                    }
                }
            }

            // Nothing has been created yet, so this return leaves the document unchanged.
            if (!sectionTrouvee)
            {
                MessageBox.Show("Section introuvable : " + comboboxSelectedType);
                return;
            }

            // pt0, pt1 and pt2 are arc centres. The outline has one leg of length compcfAH along X
            // and one of length compbfR along Y, both tf thick. The tip corner on the inner side
            // of each leg is rounded with radius compcfBH, and the corner between the legs with
            // radius comptw. With 50;30;5;2;4 in the file: pt5 (0.05, 0.003), pt6 (0.048, 0.005),
            // pt7 (0.009, 0.005), pt8 (0.005, 0.009), pt9 (0.005, 0.028), pt10 (0.003, 0.03).
            Point pt0 = Point.Create((compcfAH - compcfBH), (comptf - compcfBH), 0);

            Point pt1 = Point.Create((comptf + comptw), (comptf + comptw), 0);

            Point pt2 = Point.Create((comptf - compcfBH), (compbfR - compcfBH), 0);


            Point pt3 = Point.Create(0, 0, 0);

            Point pt4 = Point.Create(compcfAH, 0, 0);

            Point pt5 = Point.Create(compcfAH, (comptf - compcfBH), 0);

            Point pt6 = Point.Create((compcfAH - compcfBH), (comptf), 0);

            Point pt7 = Point.Create((comptf + comptw), (comptf), 0);

            Point pt8 = Point.Create((comptf), (comptf + comptw), 0);

            Point pt9 = Point.Create((comptf), (compbfR - compcfBH), 0);

            Point pt10 = Point.Create((comptf - compcfBH), (compbfR), 0);

            Point pt11 = Point.Create(0, compbfR, 0);

            // The segments run counterclockwise from pt3 back to pt3 as one closed loop; the arc
            // about pt1 uses -Z because that corner is concave.
            ITrimmedCurve curve0 = CurveSegment.Create(pt3, pt4);

            ITrimmedCurve curve1 = CurveSegment.Create(pt4, pt5);

            ITrimmedCurve curve2 = CurveSegment.CreateArc(pt0, pt5, pt6, Direction.DirZ);

            ITrimmedCurve curve3 = CurveSegment.Create(pt6, pt7);

            ITrimmedCurve curve4 = CurveSegment.CreateArc(pt1, pt7, pt8, -Direction.DirZ);

            ITrimmedCurve curve5 = CurveSegment.Create(pt8, pt9);

            ITrimmedCurve curve6 = CurveSegment.CreateArc(pt2, pt9, pt10, Direction.DirZ);

            ITrimmedCurve curve7 = CurveSegment.Create(pt10, pt11);

            ITrimmedCurve curve8 = CurveSegment.Create(pt11, pt3);

            List<ITrimmedCurve> curveProfil = new List<ITrimmedCurve>();
            curveProfil.Add(curve0);
            curveProfil.Add(curve1);
            curveProfil.Add(curve2);
            curveProfil.Add(curve3);
            curveProfil.Add(curve4);
            curveProfil.Add(curve5);
            curveProfil.Add(curve6);
            curveProfil.Add(curve7);
            curveProfil.Add(curve8);

            // The outline becomes temporary design curves in the main part so that Transform can
            // move it; each return after this point deletes them.
            foreach (ITrimmedCurve curve in curveProfil)
            {
                designCurveParentMaster.Add(DesignCurve.Create(part, curve));
            }

            //creation d une layout color si elle existe pas
            Layer layer = document.GetLayer("tube");
            // The "tube" layer is looked up by name and created with the configured color only if
            // it is missing, before either branch runs.
            Color layercolor = Properties.Settings.Default.CB_colorText;
            if (layer == null)
            {
                layer = Layer.Create(document, "tube", layercolor);
            }

            List<IDocObject> validatedBodies = new List<IDocObject>();

            DesignBody bodies;

            // Only the exact texts "Oui"/"Yes" and "Non"/"No" are acted on; any other text creates
            // nothing, and the method just removes the outline and selects an empty list.
            if (InsertCorniereRectangleBalayageComboBox.Command.Text == "Oui" || InsertCorniereRectangleBalayageComboBox.Command.Text == "Yes")
            {

                // All selected curves together form one sweep path for a single body.
                foreach (IDesignCurve designCurve in selectedcurves)
                {
                    curvesToConvert.Add(designCurve.Shape);
                }

                // The selection is cleared before the new objects are added; selectedcurves is
                // still used afterwards for the secondary selection.
                Window.ActiveWindow.ActiveContext.Selection = null;


                SpaceClaim.Api.V22.Geometry.Point startpoint = curvesToConvert[0].StartPoint;
                SpaceClaim.Api.V22.Geometry.Point endpoint = curvesToConvert[0].EndPoint;
                SpaceClaim.Api.V22.Geometry.Direction vectorDir;
                // For a closed curve such as a full circle, start and end coincide, so the
                // direction falls back to the tangent at the start of the curve's bounds;
                // otherwise it is the chord from start to end.
                if ((endpoint - startpoint).Magnitude < Accuracy.LinearResolution)
                {
                    vectorDir = curvesToConvert[0].Geometry.Evaluate(curvesToConvert[0].Bounds.Start).Tangent;
                }
                else
                {
                    SpaceClaim.Api.V22.Geometry.Line vectorline = SpaceClaim.Api.V22.Geometry.Line.CreateThroughPoints(startpoint, endpoint);
                    vectorDir = vectorline.Direction;
                }
                // The frame's Z axis follows the path direction, so the plane built from it is
                // perpendicular to the path at its start.
                Frame vectoraxis = Frame.Create(startpoint, vectorDir);

                // In this branch the part is named after the section alone.
                Part ProfilParent = Part.Create(document, comboboxSelectedType);
                SpaceClaim.Api.V22.IComponent newCompProfil = Component.Create(part/*to get the position of the component*/,
                ProfilParent);
                CustomPartProperty.Create(newCompProfil.Content.Master, "classification", "tube");
                CustomPartProperty.Create(newCompProfil.Content.Master, "ProfilName", profilcompoName_L);
                CustomPartProperty.Create(newCompProfil.Content.Master, "ProfilSection", comboboxSelectedType);
                validatedBodies.Add(newCompProfil);

                //
                // A-Create geom
                //

                //create design bodies with plan
                Matrix matrix = Matrix.CreateMapping(vectoraxis);
                // Transforming the design curves moves the outline from the world origin onto the
                // frame, and their shapes are collected after the move to form the profile.
                List<ITrimmedCurve> curvesToConvertTemp = new List<ITrimmedCurve>();

                foreach (DesignCurve dc in designCurveParentMaster)
                {
                    dc.Transform(matrix);
                    curvesToConvertTemp.Add(dc.Shape);
                }

                //create plane of the profil
                var plane = SpaceClaim.Api.V22.Geometry.Plane.Create(vectoraxis);

                //creation of the sketchprofil

                var profil = new SpaceClaim.Api.V22.Geometry.Profile(plane, (IList<ITrimmedCurve>)curvesToConvertTemp);

                //Creation of the balayage
                Body bodyResult = SpaceClaim.Api.V22.Modeler.Body.SweepProfile(profil, curvesToConvert);

                //creation design body
                bodies = DesignBody.Create(ProfilParent, "solid", bodyResult);

                //assignation du laayer
                bodies.Layer = layer;

                //
                //C- Prepare return
                //

                foreach (DesignCurve dc in designCurveParentMaster)
                {
                    // Mapping back returns the outline to the origin so the same curves can be
                    // reused or deleted.
                    dc.Transform(matrix.Inverse);
                }
            }

            if (InsertCorniereRectangleBalayageComboBox.Command.Text == "Non" || InsertCorniereRectangleBalayageComboBox.Command.Text == "No")
            {

                // All curves are checked before any is changed; one that already has the
                // applied-profile color ends the command after the outline is removed.
                foreach (IDesignCurve designCurve in selectedcurves)
                {
                    if (designCurve.Master.GetColor(null) == Properties.Settings.Default.ComboBoxColorCurves)
                    {
                        MessageBox.Show(Properties.Resources.MessageProfilAppliqueText);

                        foreach (DesignCurve dc in designCurveParentMaster)
                        {
                            dc.Delete();
                        }

                        return;
                    }
                }

                foreach (IDesignCurve designCurve in selectedcurves)
                {
                    // Each curve is swept on its own, so the path list is reset on each pass.
                    curvesToConvert.Clear();


                    curvesToConvert.Add(designCurve.Shape);

                    //check if the source selection is already an applied profil
                    if (designCurve.Master.GetColor(null) == Properties.Settings.Default.ComboBoxColorCurves)
                    {
                        MessageBox.Show(Properties.Resources.MessageProfilAppliqueText);

                        foreach (DesignCurve dc in designCurveParentMaster)
                        {
                            dc.Delete();
                        }

                        return;
                    }

                    // The color marks the master, so later runs refuse this curve; a second
                    // selected occurrence of the same master reaches the check above and returns,
                    // and the components already made in this loop remain.
                    designCurve.Master.SetColor(null, Properties.Settings.Default.ComboBoxColorCurves);

                    Window.ActiveWindow.ActiveContext.Selection = null;


                    SpaceClaim.Api.V22.Geometry.Point startpoint = curvesToConvert[0].StartPoint;
                    SpaceClaim.Api.V22.Geometry.Point endpoint = curvesToConvert[0].EndPoint;
                    SpaceClaim.Api.V22.Geometry.Direction vectorDir = Direction.Zero;
                    SpaceClaim.Api.V22.Geometry.Line vectorline;
                    CurveEvaluation eval = null;
                    // A circle takes the point and tangent at its bounds start, and a line takes
                    // its chord direction; both tests read the master's geometry type.
                    if (designCurve.Master.Shape.Geometry.GetType().Name == "Circle")
                    {
                        //get the startpoint from the circle
                        eval = designCurve.Shape.Geometry.Evaluate(designCurve.Shape.Bounds.Start);
                        startpoint = eval.Point;
                        vectorDir = eval.Tangent;
                    }
                    if (designCurve.Master.Shape.Geometry.GetType().Name == "Line")
                    {
                        startpoint = curvesToConvert[0].StartPoint;
                        endpoint = curvesToConvert[0].EndPoint;
                        vectorline = Line.CreateThroughPoints(startpoint, endpoint);
                        vectorDir = vectorline.Direction;
                    }


                    //get the rotation of the curve source for the component
                    Frame vectoraxis = Frame.Create(startpoint, vectorDir);

                    //create component profil
                    Part partProfil = Part.Create(document, profilcompoName_L + separateur + comboboxSelectedType);

                    // Each curve gets its own part, named from the profile name, the separator and
                    // the section, placed as a component of the main part.
                    IComponent componentProfil = Component.Create(part/*to get the position of the component*/,
                    partProfil);


                    //ajout des attributs au component
                    CustomPartProperty.Create(componentProfil.Content.Master, "classification", "tube");
                    CustomPartProperty.Create(componentProfil.Content.Master, "ProfilName", profilcompoName_L);
                    CustomPartProperty.Create(componentProfil.Content.Master, "ProfilSection", comboboxSelectedType);

                    //
                    // A-Create geom
                    //

                    //create design bodies with plan
                    Matrix matrix = Matrix.CreateMapping(vectoraxis);
                    List<ITrimmedCurve> curvesToConvertTemp = new List<ITrimmedCurve>();

                    foreach (DesignCurve dc in designCurveParentMaster)
                    {
                        dc.Transform(matrix);
                        curvesToConvertTemp.Add(dc.Shape);
                    }

                    //create plane of the profil
                    var plane = SpaceClaim.Api.V22.Geometry.Plane.Create(vectoraxis);

                    //creation of the sketchprofil

                    var profil = new SpaceClaim.Api.V22.Geometry.Profile(plane, (IList<ITrimmedCurve>)curvesToConvertTemp);

                    //Creation of the balayage
                    Body bodyResult = SpaceClaim.Api.V22.Modeler.Body.SweepProfile(profil, curvesToConvert);

                    //creation design body
                    bodies = DesignBody.Create(partProfil, "solid", bodyResult);

                    //assignation du laayer
                    bodies.Layer = layer;

                    //
                    //C- Prepare return
                    //

                    foreach (DesignCurve dc in designCurveParentMaster)
                    {
                        dc.Transform(matrix.Inverse);
                    }

                    var designfaces = bodies.Faces;

                    foreach (IDesignFace face in designfaces)
                    {
                        // Only planar faces are considered; the outline has nine segments, so the
                        // sweep's end faces are the planar faces with nine edges, and their
                        // masters get the facetoconnect, profil and coupe text attributes.
                        if (face.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                            continue;

                        if (face.Edges.Count == 9)
                        {
                            ((DocObject)face.Master).SetTextAttribute("facetoconnect", "oui");
                            ((DocObject)face.Master).SetTextAttribute("profil", "Lrectangle");
                            ((DocObject)face.Master).SetTextAttribute("coupe", "null");
                        }
                    }

                    // Only components are added to this list, and it becomes the selection at the
                    // end.
                    validatedBodies.Add(componentProfil);
                }

            }

            // Removes the temporary outline whichever branch ran.
            foreach (DesignCurve dc in designCurveParentMaster)
            {
                dc.Delete();
            }

            // The new components become the selection and the source curves the secondary
            // selection.
            Window.ActiveWindow.ActiveContext.Selection = (ICollection<IDocObject>)validatedBodies;
            Window.ActiveWindow.ActiveContext.SecondarySelection = selectedcurves;
        }


        /// <summary>
        /// Returns the selected design curves, or an empty array when there is no active window.
        /// </summary>
        static ICollection<IDocObject> SelectedDesignCurve
        {
            get
            {
                Window window = Window.ActiveWindow;
                ICollection<IDocObject> curves = window?.ActiveContext.GetSelection<IDesignCurve>().Cast<IDocObject>().ToList();
                return curves ?? new IDesignCurve[0];
            }
        }

        /// <summary>
        /// Returns the selected components, or an empty array when there is no active window;
        /// OnUpdate needs this to be empty.
        /// </summary>
        static ICollection<IComponent> SelectedComp
        {
            get
            {
                Window window = Window.ActiveWindow;
                return window?.ActiveContext.GetSelection<IComponent>() ?? new IComponent[0];
            }
        }
    }

}
