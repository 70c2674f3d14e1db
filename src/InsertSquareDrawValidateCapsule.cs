/*
 * Builds square or rectangular tube bodies by sweeping a hollow rounded-rectangle section along
 * each selected design curve. The section comes from the profile combo box text, read as height x
 * width x thickness in millimetres. Eight outer segments and their offsets by the thickness become
 * temporary design curves in the main part, placed in the world XY plane. For each selected curve,
 * the temporary curves are mapped to a frame at the curve's start and swept into a body in a new
 * child part and component. They are then mapped back, so the next curve starts from the same
 * template. The temporary curves are deleted at the end, or as soon as an already-coloured curve
 * stops the run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.AddInLibrary;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Matrix = SpaceClaim.Api.V22.Geometry.Matrix;
using Window = SpaceClaim.Api.V22.Window;
using Cryptlex;


namespace SpaceClaim.Api.V22.Examples
{
    class InsertSquareDrawValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertSquareDrawValidate"; // DO NOT CHANGE! (Non-localizable)

        public InsertSquareDrawValidateCapsule()
            : base(
                CommandName,
                Properties.Resources.InsertSquareProfilValidateText,
                Properties.Resources.InsertSquareProfilValidateImage,
                Properties.Resources.InsertSquareProfilValidateHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            // Called when command needs to update state; you can also update
            // other aspects of the command, such as Text and ToolTip
            Window activeWindow = Window.ActiveWindow;
            // Never shown as checked. The command is enabled whenever the selection holds
            // anything, since SelectedDesignCurve returns the whole selection and not only curves.
            command.IsChecked = false;
            command.IsEnabled = SelectedDesignCurve.Count != 0;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            InsertSquareProfilValidate();
        }



        /// <summary>
        /// Runs the whole build in one pass over the selection captured at the start; no active
        /// window means this method has nothing to work on.
        /// </summary>
        private static void InsertSquareProfilValidate()
        {
            Document doc = Window.ActiveWindow.Document;
            Window Window1 = Window.ActiveWindow;
            Part MainPart = Window1.Document.MainPart;
            string separateur;
            separateur = Properties.Settings.Default.comboBoxSeparateur;
            string filePath = Properties.Settings.Default.textBoxSpecificProfilPath + @"\profil_square.txt";

            string attributeTubeName; // square
            attributeTubeName= Properties.Settings.Default.profilname_squaretube;
            

            var profilCurve = new List<ITrimmedCurve>();
            ICollection<IDocObject> selection = Window1.ActiveContext.Selection;

            string profilSection;
            profilSection = InsertSquareProfilComboBox.Command.Text;
            string childProfilName = InsertSquareProfilComboBox.Command.Text;
            double profilSectionHeight = 0;
            double profilSectionWidth = 0;
            double profilSectionThick = 0;
            char[] charSeparators = new char[] { 'x' };
            // The text must split on 'x' into at least three numbers, or the indexing or parsing
            // below throws. The numbers are parsed with the current culture and scaled from
            // millimetres to metres.
            string[] profilDimensions = profilSection.Split(charSeparators);
            profilSectionHeight = double.Parse(profilDimensions[0])*0.001;
            profilSectionWidth = double.Parse(profilDimensions[1])*0.001;
            profilSectionThick = double.Parse(profilDimensions[2])*0.001;

            // The corner radius is twice the wall thickness. Example: "40x20x2" gives height 0.04,
            // width 0.02, thickness 0.002 and r 0.004.
            double r = double.Parse(profilDimensions[2]) * 0.001 * 2; // calcul du rayon du profil en inchangeant le nom de la variable

            // singularity to add a edge on the flat face to allow step connection
            Point ptSing1 = Point.Create(profilSectionHeight / 2 - r, profilSectionWidth / 2 - r, 0);
            // The four points are the arc centres, inset by r from each corner of the
            // height-by-width rectangle centred on the origin, with height along X and width along
            // Y.
            Point ptSing2 = Point.Create(-profilSectionHeight / 2 + r, profilSectionWidth / 2 - r, 0);
            Point ptSing3 = Point.Create(-profilSectionHeight / 2 + r, -profilSectionWidth / 2 + r, 0);
            Point ptSing4 = Point.Create(profilSectionHeight / 2 - r, -profilSectionWidth / 2 + r, 0);

            // Arc endpoints where each straight side meets a corner. For the 40x20x2 example,
            // ptDebPlac1 is (0.02, 0.006) and ptDebPlac2 is (0.016, 0.01), while centre ptSing1 is
            // (0.016, 0.006).
            Point ptDebPlac1 = Point.Create(profilSectionHeight / 2, profilSectionWidth / 2 - r, 0);
            Point ptDebPlac2 = Point.Create(profilSectionHeight / 2 - r, profilSectionWidth / 2, 0);
            Point ptDebPlac3 = Point.Create(-profilSectionHeight / 2 + r, profilSectionWidth / 2, 0);
            Point ptDebPlac4 = Point.Create(-profilSectionHeight / 2, profilSectionWidth / 2 - r, 0);
            Point ptDebPlac5 = Point.Create(-profilSectionHeight / 2, -profilSectionWidth / 2 + r, 0);
            Point ptDebPlac6 = Point.Create(-profilSectionHeight / 2 + r, -profilSectionWidth / 2, 0);
            Point ptDebPlac7 = Point.Create(profilSectionHeight / 2 - r, -profilSectionWidth / 2, 0);
            Point ptDebPlac8 = Point.Create(profilSectionHeight / 2, -profilSectionWidth / 2 + r, 0);

            // The segments run arc, line, arc, line around the rectangle, each starting where the
            // previous one ended, so the eight pieces close into one loop.
            ITrimmedCurve arcProfil1 = CurveSegment.CreateArc(ptSing1, ptDebPlac1, ptDebPlac2, Direction.DirZ);
            ITrimmedCurve lineProfil1 = CurveSegment.Create(ptDebPlac2, ptDebPlac3);
            
            ITrimmedCurve arcProfil2 = CurveSegment.CreateArc(ptSing2, ptDebPlac3, ptDebPlac4, Direction.DirZ);
            ITrimmedCurve lineProfil2 = CurveSegment.Create(ptDebPlac4, ptDebPlac5);
            
            ITrimmedCurve arcProfil3 = CurveSegment.CreateArc(ptSing3, ptDebPlac5, ptDebPlac6, Direction.DirZ);
            ITrimmedCurve lineProfil3 = CurveSegment.Create(ptDebPlac6, ptDebPlac7);
            
            ITrimmedCurve arcProfil4 = CurveSegment.CreateArc(ptSing4, ptDebPlac7, ptDebPlac8, Direction.DirZ);
            ITrimmedCurve lineProfil4 = CurveSegment.Create(ptDebPlac8, ptDebPlac1);

            ICollection<ITrimmedCurve> profilTrimedcurves = new List<ITrimmedCurve>();
            profilTrimedcurves.Add(arcProfil1);
            profilTrimedcurves.Add(lineProfil1);
            profilTrimedcurves.Add(arcProfil2);
            profilTrimedcurves.Add(lineProfil2);
            profilTrimedcurves.Add(arcProfil3);
            profilTrimedcurves.Add(lineProfil3);
            profilTrimedcurves.Add(arcProfil4);
            profilTrimedcurves.Add(lineProfil4);
            var curves = new List<DesignCurve>();
            // Design curves are needed because the section is later moved with
            // DesignCurve.Transform; these are temporary and are deleted before returning.
            foreach (var trimcurve in profilTrimedcurves)
            {
                curves.Add(DesignCurve.Create(MainPart, trimcurve));
            }
            ICollection<ITrimmedCurve> trimOffset = new List<ITrimmedCurve>();
            foreach (var trimcurve in profilTrimedcurves)
            {
                // Each outer segment is offset by minus the thickness in the XY plane, giving the
                // second loop of the hollow section; its pieces are added after the outer ones.
                trimOffset = trimcurve.Offset(Plane.PlaneXY, -profilSectionThick);
                foreach (var trimcurveoffset in trimOffset)
                {
                    curves.Add(DesignCurve.Create(MainPart, trimcurveoffset));
                }
            }

            // The "tube" layer is created on first use with the configured colour and reused after
            // that.
            Layer tubelayer = doc.GetLayer("tube");
            Color colorLayer = Properties.Settings.Default.CB_colorText;
            if (tubelayer == null)
            {
                tubelayer = Layer.Create(doc, "tube", colorLayer);
            }

            DesignBody body = null;

            foreach (IDocObject selectedObject in selection)
            {
                IDesignCurve profile = selectedObject as IDesignCurve;
                // Non-curve objects in the selection are skipped.
                if (profile == null)
                    continue;
                profilCurve.Clear();
                // profilCurve holds only the current curve, so each sweep follows a single path.
                profilCurve.Add(profile.Shape);

                Color? curveColor = profile.Master.GetColor(null);
                Color appliedColor = Properties.Settings.Default.ComboBoxColorCurves;
                // A curve already painted with the applied colour counts as already processed. The
                // run then stops after deleting the temporary curves, and tubes built for earlier
                // curves in the same selection remain.
                if (curveColor == appliedColor)
                {
                    MessageBox.Show(Properties.Resources.MessageProfilAppliqueText);
                    foreach (var curve in curves)
                    {
                        curve.Delete();
                    }
                    return;
                }
                // The path is painted with the applied colour, which is what the check above uses
                // to detect it on a later run.
                profile.Master.SetColor(null, Properties.Settings.Default.ComboBoxColorCurves);
                Window1.ActiveContext.Selection = null;
               
                Point point0 = Point.Origin;
                Point point1 = Point.Origin;
                CurveEvaluation evaluation1 = null;
                Direction dir1 = Direction.Zero;
                // The sweep start and tangent depend on the geometry type name. Circles and NURBS
                // curves are evaluated at the start of their bounds, and lines use their start
                // point and the direction to their end point. Any other type keeps the origin and
                // a zero direction.
                if (profile.Master.Shape.Geometry.GetType().Name == "Circle")
                {
                    evaluation1 = profile.Shape.Geometry.Evaluate(profile.Shape.Bounds.Start);
                    point0 = evaluation1.Point;
                    dir1 = evaluation1.Tangent;
            }

                if (profile.Master.Shape.Geometry.GetType().Name == "Line")
                {
                    point0 = profilCurve[0].StartPoint;
                    point1 = profilCurve[0].EndPoint;
                    Line lin0 = Line.CreateThroughPoints(point0, point1);
                    dir1 = lin0.Direction;
                }

                if (profile.Master.Shape.Geometry.GetType().Name == "NurbsCurve")
                {
                    evaluation1 = profile.Shape.Geometry.Evaluate(profile.Shape.Bounds.Start);
                    point0 = evaluation1.Point;
                    dir1 = evaluation1.Tangent;
                }

               
                // The frame sits at the path start and is oriented by the path tangent.
                Frame frame = Frame.Create(point0, dir1);

                
                Part childProfilPart;
                // Each selected curve gets its own part, named from the profile name setting, the
                // separator setting and the section text, plus its own component in the main part.
                childProfilPart = Part.Create(doc, attributeTubeName + separateur + childProfilName);
                IComponent component0 = Component.Create(MainPart, childProfilPart);

                CustomPartProperty.Create(component0.Content.Master, "classification", "tube");
                CustomPartProperty.Create(component0.Content.Master, "ProfilName", attributeTubeName);
                CustomPartProperty.Create(component0.Content.Master, "ProfilSection", childProfilName);
                    
                // CreateMapping moves the template from the world XY plane into the frame, so the
                // section lies at the start of the path.
                Matrix matrixTransform = SpaceClaim.Api.V22.Geometry.Matrix.CreateMapping(frame);
                var profilToWeld = new List<ITrimmedCurve>();
                foreach (var cur in curves)
                {
                    cur.Transform(matrixTransform);
                    profilToWeld.Add(cur.Shape);
                }

                Plane toWeldPlane = SpaceClaim.Api.V22.Geometry.Plane.Create(frame);
                Profile toWeldProfil = new Profile(toWeldPlane, profilToWeld);
                // The section is built from both loops on the frame's plane and swept along the
                // single path curve.
                Body solbody = SpaceClaim.Api.V22.Modeler.Body.SweepProfile(toWeldProfil, profilCurve);
                        
               body = DesignBody.Create(childProfilPart, "solid", solbody);
               body.Layer = tubelayer;
                
                foreach (var cur in curves)
                {
                    // Moving the curves back with the inverse restores the template at the origin
                    // for the next selected curve.
                    cur.Transform(matrixTransform.Inverse);
                }

                ICollection<DesignFace> bodyfaces = body.Faces;
                foreach (DesignFace face in bodyfaces)
                {
                    if (face.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                        continue;
                    // Planar faces with exactly 16 edges are the end caps: 8 outer plus 8 offset
                    // segments. They are tagged as connectable square-profile faces.
                    if (face.Edges.Count == 16)
                    {
                        face.Master.SetTextAttribute("facetoconnect", "oui");
                        face.Master.SetTextAttribute("profil", "square");
                        face.Master.SetTextAttribute("coupe", "null");
                    }
                }
            }
            
            // Temporary template curves are removed once every selected curve is processed.
            foreach (var curve in curves)
            {
                curve.Delete();
            }
        }

        private static ICollection<IDocObject> SelectedDesignCurve
        {
            get
            {
                // Returns the active context selection unfiltered, or an empty array when no
                // window is open.
                Window activeWindow = Window.ActiveWindow;
                if (activeWindow != null)
                    return activeWindow.ActiveContext.Selection;
                return new IDesignCurve[0];
            }

        }

    }
}
