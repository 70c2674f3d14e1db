/*
 * Builds a hollow rectangular tube, with rounded corners, along each selected line or circle
 * curve. The section text from the rectangle combo box, such as "100x50x4" in millimetres, is
 * turned into a closed outline of four lines and four arcs in the XY plane. An inner outline is
 * then made by offsetting it by the wall thickness. For each path curve, these sketch curves are
 * mapped into a frame at the curve start and swept into a body in a new component. The sketch is
 * then mapped back, and the component is shifted according to the placement combo box. At the end
 * the sketch curves are deleted, the new components become the selection, and the path curves
 * become the secondary selection.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Examples.Properties;

namespace SpaceClaim.Api.V22.Examples
{
    internal class InsertRectangleDrawValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertRectangleDrawValidate";
        public InsertRectangleDrawValidateCapsule()
            : base(CommandName, Resources.ValidateText, Resources.InsertSquareProfilValidateImage, Resources.InsertSquareProfilValidateHint)
        {
        }

        #region Capsule methods

        protected override void OnUpdate(Command command)
        {
            // Enabled only when something is selected and none of it is a component, so selecting
            // a tube component disables validation.
            command.IsEnabled = (SelectedDesignCurve.Count != 0 && SelectedComp.Count == 0);
        }

        #region OnExecute
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            InsertRectangleDrawValidate();
        }
        #endregion
        #endregion


        /// <summary>
        /// Checks the whole selection first, then builds the section sketch once and reuses it for
        /// every selected path curve.
        /// </summary>
        private static void InsertRectangleDrawValidate()
        {
            // 1. Create geometry.
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part mainpart = window.Document.MainPart;
            // The separator goes between the profile name and the section text in each new part
            // name.
            var separateur = Settings.Default.comboBoxSeparateur;
            string filePath = Settings.Default.textBoxSpecificProfilPath + @"\profil_rectangle.txt";
            string nom = Settings.Default.profilname_rectangletube;

            // This selection is iterated twice: once to check it, then to sweep each curve, and it
            // is restored as the secondary selection at the end.
            var selectedProfileIds = window.ActiveContext.Selection;
            // Holds only the single path curve of the current sweep; it is cleared at the start of
            // each loop pass.
            var curves = new List<ITrimmedCurve>();


            foreach (var obj in selectedProfileIds)
            {
                var selCurve = obj as IDesignCurve;
                // Geometry is checked by runtime type name, so only Line and Circle curves pass; a
                // single failing object aborts before any geometry is created.
                if (selCurve == null || (selCurve.Shape.Geometry.GetType().Name != "Line" && selCurve.Shape.Geometry.GetType().Name != "Circle"))
                {
                    MessageBox.Show(Resources.MessageSelectionCourbeTrajectoire);
                    return;
                }
            }
            string Rect = InsertRectangleProfilComboBox.Command.Text;
            // The same combo text serves as both the dimensions source and the section label
            // stored in part names and properties.
            string RectStyle = InsertRectangleProfilComboBox.Command.Text;
            char[] separators = new char[] { 'x' };
            // The text must hold at least three 'x'-separated numbers, width, height and
            // thickness; fewer parts throw when the missing index is read.
            string[] dimCoord = Rect.Split(separators);
            // Millimetres are scaled to metres: "100x50x4" gives Larg 0.1, Haut 0.05 and ep 0.004.
            double Larg = double.Parse(dimCoord[0]) * 0.001;
            double Haut = double.Parse(dimCoord[1]) * 0.001;
            double ep = double.Parse(dimCoord[2]) * 0.001;
            // The outer corner radius is twice the wall thickness: a thickness of 4 mm gives rayon
            // 0.008.
            double rayon = double.Parse(dimCoord[2]) * 0.001 * 2;

            //Création des 12 points
            Point p1 = Point.Create(Larg / 2 - rayon, Haut / 2 - rayon, 0);
            // p1 to p4 are the corner arc centres, inset by rayon from each corner of the
            // rectangle centred on the origin; with 100x50x4, p1 is (0.042, 0.017, 0).
            Point p2 = Point.Create(-Larg / 2 + rayon, Haut / 2 - rayon, 0);
            Point p3 = Point.Create(-Larg / 2 + rayon, -Haut / 2 + rayon, 0);
            Point p4 = Point.Create(Larg / 2 - rayon, -Haut / 2 + rayon, 0);
            // Each px/py pair is a corner's tangent points on its vertical and horizontal sides;
            // with 100x50x4, p1x is (0.05, 0.017) and p1y is (0.042, 0.025).
            Point p1x = Point.Create(Larg / 2, Haut / 2 - rayon, 0);
            Point p1y = Point.Create(Larg / 2 - rayon, Haut / 2, 0);
            Point p2x = Point.Create(-Larg / 2 + rayon, Haut / 2, 0);
            Point p2y = Point.Create(-Larg / 2, Haut / 2 - rayon, 0);
            Point p3y = Point.Create(-Larg / 2, -Haut / 2 + rayon, 0);
            Point p3x = Point.Create(-Larg / 2 + rayon, -Haut / 2, 0);
            Point p4x = Point.Create(Larg / 2 - rayon, -Haut / 2, 0);
            Point p4y = Point.Create(Larg / 2, -Haut / 2 + rayon, 0);

            //Création des 4 lignes et 4 arcs
            ITrimmedCurve line1 = CurveSegment.CreateArc(p1, p1x, p1y, Direction.DirZ); //Coin 1
            // The straight segments join the tangent points of neighbouring corners, so the eight
            // segments form one closed loop going around the rectangle.
            ITrimmedCurve line2 = CurveSegment.Create(p1y, p2x);
            ITrimmedCurve line3 = CurveSegment.CreateArc(p2, p2x, p2y, Direction.DirZ);
            ITrimmedCurve line4 = CurveSegment.Create(p2y, p3y);
            ITrimmedCurve line5 = CurveSegment.CreateArc(p3, p3y, p3x, Direction.DirZ);
            ITrimmedCurve line6 = CurveSegment.Create(p3x, p4x);
            ITrimmedCurve line7 = CurveSegment.CreateArc(p4, p4x, p4y, Direction.DirZ);
            ITrimmedCurve line8 = CurveSegment.Create(p4y, p1x);

            //Création d'une List des courbes
            List<ITrimmedCurve> curves2 = new List<ITrimmedCurve>();
            // Order follows the loop: arc, top edge, arc, left edge, arc, bottom edge, arc, right
            // edge.
            curves2.Add(line1);
            curves2.Add(line2);
            curves2.Add(line3);
            curves2.Add(line4);
            curves2.Add(line5);
            curves2.Add(line6);
            curves2.Add(line7);
            curves2.Add(line8);

            // dcurve holds every temporary sketch curve in the main part; each is deleted at the
            // end, or on early abort.
            List<DesignCurve> dcurve = new List<DesignCurve>();
            foreach (var curve in curves2)
            {
               dcurve.Add(DesignCurve.Create(mainpart, curve));
            }
            // Each segment is offset by the wall thickness in the XY plane to give the inner wall,
            // and the results are added to dcurve next to the outer curves.
            ICollection<ITrimmedCurve> curves4 = new List<ITrimmedCurve>();
            foreach (var curve in curves2)
            {
                //Création d'un profil creux
                curves4 = curve.Offset(Plane.PlaneXY, -ep);
                foreach (var curve2 in curves4)
                {
                    dcurve.Add(DesignCurve.Create(mainpart, curve2));
                }
            }

            //toutes les courbes sont à présent prêtes à être balayées pour créer des tubes.
            // creating a tube for each curve
            Layer layer = doc.GetLayer("tube");
            // The "tube" layer is reused if it exists; otherwise it is created with the colour
            // from the settings.
            var color2 = Settings.Default.CB_colorText;
            if (layer == null)
            {
                layer = Layer.Create(doc, "tube", color2);
            }
            
            List<IDocObject> profilImport = new List<IDocObject>();
            DesignBody body2 = null;
            // The cast assumes every selected object is a design curve, which the check above has
            // already required.
            foreach (IDesignCurve design in selectedProfileIds)
            {

                // Only this one curve is swept, so each selected curve gets its own body and
                // component.
                curves.Clear();
                curves.Add(design.Shape);

                // Stop if a profil is already applied on this curve
                if (design.Master.GetColor(null) == Settings.Default.ComboBoxColorCurves)
                {
                    // The earlier test compares the curve colour with the "profile applied"
                    // colour; on a match, the temporary sketch is removed and the method stops.
                    // Components made in earlier passes of this loop are kept.
                    MessageBox.Show(Resources.MessageProfilAppliqueText);
                    foreach (var profilCurve in dcurve)
                    {
                        profilCurve.Delete();
                    }
                    return;
                }
                // Colouring the path curve marks it as carrying a profile, so running again on the
                // same curve is caught by the check above.
                design.Master.SetColor(null, Settings.Default.ComboBoxColorCurves);
                Window.ActiveWindow.ActiveContext.Selection = null;

                // Check disconnected curves
                var p1c = curves[0].StartPoint;
                var p2c = curves[0].EndPoint;
                // For an open curve, p1c is reset to the point at parameter 0 of the line through
                // its two ends; a closed curve keeps its start point.
                if (p1c != p2c)
                {
                    var dist = Line.CreateThroughPoints(p1c, p2c);
                    var ev = dist.Evaluate(0);
                    p1c = ev.Point;
                }

                // Building one Profil frame per curve
                var dir1 = (design.Shape.Geometry.Evaluate(design.Shape.Bounds.Start)).Tangent;
                var profilFrame = Frame.Create(p1c, dir1);

                // Each sweep gets its own part named profile name, separator and section text,
                // placed as a component in the main part.
                Part profilContainer = Part.Create(doc, nom + separateur + RectStyle);
                var component = Component.Create(mainpart, profilContainer);
                // These custom properties tag the component with its classification, profile name
                // and section text.
                var classificationproperty = CustomPartProperty.Create(component.Content.Master, "classification", "tube");

                var profilnameproperty = CustomPartProperty.Create(component.Content.Master, "ProfilName", nom);
                var profilsectionproperty = CustomPartProperty.Create(component.Content.Master, "ProfilSection", RectStyle);

                // The mapping moves the sketch from the world XY plane into the profile frame.
                var mapping = Matrix.CreateMapping(profilFrame);

                List<ITrimmedCurve> transformed = new List<ITrimmedCurve>();
                foreach (var profilCurve in dcurve)
                {
                    // The same DesignCurves are moved in place, so they must be mapped back after
                    // the sweep before the next path curve reuses them.
                    profilCurve.Transform(mapping);
                    transformed.Add(profilCurve.Shape);
                }

                var plane = Plane.Create(profilFrame);

                // Outer and inner loops together give a profile with a hole, so the sweep yields a
                // hollow tube.
                var profil = new Profile(plane, transformed);
                var profileBody = Body.SweepProfile(profil, curves);
                var beam = DesignBody.Create(profilContainer, "solid", profileBody);

                beam.Layer = layer;
                // The sketch is mapped back to the world XY plane, ready to be mapped again for
                // the next selected curve.
                foreach (var profilCurve in dcurve)
                {
                    //revert the transform (so that the client file can be consistent)
                    profilCurve.Transform(mapping.Inverse);
                }
                var faces = beam.Faces;
                foreach (var beamface in faces)
                {
                    // Only planar faces are examined; all other faces are left unchanged.
                    if (((IDesignFace)beamface).Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                    {

                    }
                    else
                    {
                        // A planar face with 16 edges is taken to be an end cap of the section: 8
                        // outer plus 8 inner boundary edges. Only these get the attributes.
                        if (beamface.Edges.Count == 16)
                        {
                            beamface.Master.SetTextAttribute("facetoconnect", "oui");
                            beamface.Master.SetTextAttribute("profil", "rectangle");
                            beamface.Master.SetTextAttribute("coupe", "null");
                        }
                    }
                }
                // The component is collected before it is moved, so it ends up in the final
                // selection whatever placement is chosen.
                profilImport.Add(component);
                // Each placement option first applies the inverse of the component's current
                // placement, then translates it along the profile frame axes; text that matches no
                // option leaves the component where it is.
                if (ProfilPlacementComboBox.Command.Text == "Centre bas")
                {
                    var matrixActuelle = component.Master.Placement;
                    Direction dirX = profilFrame.DirX;
                    Direction dirY = profilFrame.DirY;
                    Vector uvY = dirY.UnitVector;
                    // Moves the tube by half its height against frame DirY: with 100x50x4, 0.025
                    // m.
                    double Dist1 = -(Haut / 2);
                    ((ITransformable)component).Transform(matrixActuelle.Inverse);
                    ((ITransformable)component).Transform((Matrix.CreateTranslation(Vector.Create(uvY.X * Dist1, uvY.Y * Dist1, uvY.Z * Dist1))));
                }
                if (ProfilPlacementComboBox.Command.Text == "Centre haut")
                {
                    var matrixActuelle = component.Master.Placement;
                    Direction dirX = profilFrame.DirX;
                    Direction dirY = profilFrame.DirY;
                    Vector uvY = dirY.UnitVector;
                    double Dist1 = (Haut / 2);
                    ((ITransformable)component).Transform(matrixActuelle.Inverse);
                    ((ITransformable)component).Transform((Matrix.CreateTranslation(Vector.Create(uvY.X * Dist1, uvY.Y * Dist1, uvY.Z * Dist1))));
                }
                // Shifts by half the width against DirX and half the height against DirY: with
                // 100x50x4, (-0.05, -0.025) in frame axes.
                if (ProfilPlacementComboBox.Command.Text == "Gauche bas")
                {
                    var matrixActuelle = component.Master.Placement;
                    Direction dirX = profilFrame.DirX;
                    Direction dirY = profilFrame.DirY;
                    Vector uvX = dirX.UnitVector;
                    Vector uvY = dirY.UnitVector;
                    double Dist1 = -(Larg / 2);
                    double Dist2 = -(Haut / 2);
                    ((ITransformable)component).Transform(matrixActuelle.Inverse);
                    ((ITransformable)component).Transform((Matrix.CreateTranslation(Vector.Create(uvX.X * Dist1, uvX.Y * Dist1, uvX.Z * Dist1))));
                    ((ITransformable)component).Transform((Matrix.CreateTranslation(Vector.Create(uvY.X * Dist2, uvY.Y * Dist2, uvY.Z * Dist2))));
                }
                if (ProfilPlacementComboBox.Command.Text == "Gauche centre")
                {
                    var matrixActuelle = component.Master.Placement;
                    Direction dirX = profilFrame.DirX;
                    Vector uvX = dirX.UnitVector;
                    double Dist1 = -(Larg / 2);
                    ((ITransformable)component).Transform(matrixActuelle.Inverse);
                    ((ITransformable)component).Transform((Matrix.CreateTranslation(Vector.Create(uvX.X * Dist1, uvX.Y * Dist1, uvX.Z * Dist1))));
                }
                if (ProfilPlacementComboBox.Command.Text == "Gauche haut")
                {
                    var matrixActuelle = component.Master.Placement;
                    Direction dirX = profilFrame.DirX;
                    Direction dirY = profilFrame.DirY;
                    Vector uvX = dirX.UnitVector;
                    Vector uvY = dirY.UnitVector;
                    double Dist1 = -(Larg / 2);
                    double Dist2 = (Haut / 2);
                    ((ITransformable)component).Transform(matrixActuelle.Inverse);
                    ((ITransformable)component).Transform((Matrix.CreateTranslation(Vector.Create(uvX.X * Dist1, uvX.Y * Dist1, uvX.Z * Dist1))));
                    ((ITransformable)component).Transform((Matrix.CreateTranslation(Vector.Create(uvY.X * Dist2, uvY.Y * Dist2, uvY.Z * Dist2))));
                }
                // Right side uses +Larg/2 along DirX; with 100x50x4 and the bottom case, the
                // offset is (+0.05, -0.025).
                if (ProfilPlacementComboBox.Command.Text == "Droit bas")
                {
                    var matrixActuelle = component.Master.Placement;
                    Direction dirX = profilFrame.DirX;
                    Direction dirY = profilFrame.DirY;
                    Vector uvX = dirX.UnitVector;
                    Vector uvY = dirY.UnitVector;
                    double Dist1 = (Larg / 2);
                    double Dist2 = -(Haut / 2);
                    ((ITransformable)component).Transform(matrixActuelle.Inverse);
                    ((ITransformable)component).Transform((Matrix.CreateTranslation(Vector.Create(uvX.X * Dist1, uvX.Y * Dist1, uvX.Z * Dist1))));
                    ((ITransformable)component).Transform((Matrix.CreateTranslation(Vector.Create(uvY.X * Dist2, uvY.Y * Dist2, uvY.Z * Dist2))));
                }
                if (ProfilPlacementComboBox.Command.Text == "Droit centre")
                {
                    var matrixActuelle = component.Master.Placement;
                    Direction dirX = profilFrame.DirX;
                    Vector uvX = dirX.UnitVector;
                    double Dist1 = (Larg / 2);
                    ((ITransformable)component).Transform(matrixActuelle.Inverse);
                    ((ITransformable)component).Transform((Matrix.CreateTranslation(Vector.Create(uvX.X * Dist1, uvX.Y * Dist1, uvX.Z * Dist1))));
                }
                // Both half sizes are positive here: with 100x50x4, (+0.05, +0.025) along DirX and
                // DirY.
                if (ProfilPlacementComboBox.Command.Text == "Droit haut")
                {
                    var matrixActuelle = component.Master.Placement;
                    Direction dirX = profilFrame.DirX;
                    Direction dirY = profilFrame.DirY;
                    Vector uvX = dirX.UnitVector;
                    Vector uvY = dirY.UnitVector;
                    double Dist1 = (Larg / 2);
                    double Dist2 = (Haut / 2);
                    ((ITransformable)component).Transform(matrixActuelle.Inverse);
                    ((ITransformable)component).Transform((Matrix.CreateTranslation(Vector.Create(uvX.X * Dist1, uvX.Y * Dist1, uvX.Z * Dist1))));
                    ((ITransformable)component).Transform((Matrix.CreateTranslation(Vector.Create(uvY.X * Dist2, uvY.Y * Dist2, uvY.Z * Dist2))));
                }
            }

            // All temporary section curves, outer and inner, are removed once every path has been
            // swept; only the swept bodies remain.
            foreach (var curve in dcurve)
            {
                curve.Delete();
            }

            // New tube components become the primary selection and the path curves the secondary
            // selection.
            Window.ActiveWindow.ActiveContext.Selection = profilImport;
            Window.ActiveWindow.ActiveContext.SecondarySelection = selectedProfileIds;
        }

        #region Private accessors

        /// <summary>
        /// Returns the whole active selection, of any type, or an empty array when no window is
        /// active; OnUpdate uses only its count.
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
        /// Components in the active selection; any entry disables the validate command.
        /// </summary>
        static ICollection<IComponent> SelectedComp
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IComponent>();
                return new IComponent[0];
            }
        }
        #endregion
    }

}
