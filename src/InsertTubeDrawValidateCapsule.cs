/*
 * Builds round tube bodies by sweeping a ring section along each selected design curve. The
 * InsertTubeProfilComboBox text is read as outer diameter x wall thickness in millimetres, using
 * the invariant culture. A circle of that diameter at the world origin and its offset by the
 * thickness become temporary design curves in the main part. Each selected design curve is
 * processed as in the square tube command: the section is mapped to a frame at the curve's start,
 * swept into a body in a new child part and component, then mapped back. The temporary curves are
 * removed at the end or when the run is stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    class InsertTubeDrawValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertTubeDrawValidate"; // DO NOT CHANGE! (Non-localizable)

        public InsertTubeDrawValidateCapsule()
            : base(
                CommandName,
                Properties.Resources.InsertSquareProfilValidateText,
                Properties.Resources.InsertSquareProfilValidateImage,
                Properties.Resources.InsertSquareProfilValidateHint)
        {
        }

        /// <summary>
        /// Enablement and check state are left as they are; this update only reads the active
        /// window.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            // Called when command needs to update state; you can also update
            // other aspects of the command, such as Text and ToolTip
            Window activeWindow = Window.ActiveWindow;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            InsertTubeDrawValidate();
        }



        private static void InsertTubeDrawValidate()
        {
            Document doc = Window.ActiveWindow.Document;
            Window Window1 = Window.ActiveWindow;
            Part MainPart = Window1.Document.MainPart;
            string separateur;
            separateur = Properties.Settings.Default.comboBoxSeparateur;
            string filePath = Properties.Settings.Default.textBoxSpecificProfilPath + @"\profil_round.txt";

            string attributeTubeName; // round
            attributeTubeName = Properties.Settings.Default.profilname_roundtube;


            var profilCurve = new List<ITrimmedCurve>();
            ICollection<IDocObject> selection = Window1.ActiveContext.Selection;

            string profilSection;
            profilSection = InsertTubeProfilComboBox.Command.Text;
            double profilExt = 0;
            double profilLong = 0;
            char[] charSeparators = new char[] { 'x' };
            // The text must split on 'x' into at least two numbers. Example: "60x3" gives
            // profilExt 0.06 and profilLong 0.003, so the template circle has radius 0.03.
            string[] profilExtLong = profilSection.Split(charSeparators);
            profilExt = double.Parse(profilExtLong[0], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
            profilLong = double.Parse(profilExtLong[1], System.Globalization.CultureInfo.InvariantCulture) * 0.001;

            Circle templateCircle = Circle.Create(Frame.World, profilExt / 2);
            ITrimmedCurve templateTrimCurve = CurveSegment.Create(templateCircle);
            // Offsetting the full circle by minus the wall thickness in the XY plane gives the
            // second boundary of the ring.
            ICollection<ITrimmedCurve> trimOffset = templateTrimCurve.Offset(Plane.PlaneXY, -profilLong);


            ICollection<ITrimmedCurve> profilTrimedcurves = new List<ITrimmedCurve>();
            profilTrimedcurves.Add(templateTrimCurve);

            var curves = new List<DesignCurve>();
            foreach (ITrimmedCurve trimcurve in trimOffset)
            {
                profilTrimedcurves.Add(trimcurve);
            }

            // Design curves are created so the section can be moved with DesignCurve.Transform;
            // they are deleted before returning.
            foreach (ITrimmedCurve trimcurve in profilTrimedcurves)
            {
                curves.Add(DesignCurve.Create(MainPart, trimcurve));
            }


            // The "tube" layer is created on first use with the configured colour and reused after
            // that.
            Layer tubelayer = doc.GetLayer("tube");
            Color colorLayer = Properties.Settings.Default.CB_colorText;
            if (tubelayer == null)
            {
                tubelayer = Layer.Create(doc, "tube", colorLayer);
            }


            foreach (IDesignCurve curve in selection.OfType<IDesignCurve>())
            {
                profilCurve.Add(curve.Shape);
            }

            foreach (IDesignCurve designCurve in selection.OfType<IDesignCurve>())
            {
                // profilCurve is reset to hold only the current curve, so each sweep follows one
                // path.
                profilCurve.Clear();
                profilCurve.Add(designCurve.Shape);

                Color? curveColor = designCurve.Master.GetColor(null);
                Color appliedColor = Properties.Settings.Default.ComboBoxColorCurves;
                // A curve already painted with the applied colour stops the whole run after the
                // temporary curves are deleted. Tubes built for earlier curves remain.
                if (curveColor == appliedColor)
                {
                    MessageBox.Show(Properties.Resources.MessageProfilAppliqueText);
                    foreach (var cur in curves)
                    {
                        cur.Delete();
                    }
                    return;
                }
                designCurve.Master.SetColor(null, Properties.Settings.Default.ComboBoxColorCurves);

                Direction normal = Direction.DirX;
                Point point = Point.Origin;
                Frame frame = Frame.World;
                Window1.ActiveContext.Selection = null;
                Point point1 = Point.Origin;
                CurveEvaluation evaluation = null;
                Direction dir = Direction.Zero;
                // Circles are evaluated at the start of their bounds, and lines use their start
                // point and the direction to their end. Any other type leaves the origin and a
                // zero direction.
                if (designCurve.Master.Shape.Geometry.GetType().Name == "Circle")
                {
                    evaluation = designCurve.Shape.Geometry.Evaluate(designCurve.Shape.Bounds.Start);
                    point = evaluation.Point;
                    dir = evaluation.Tangent;
                }

                if (designCurve.Master.Shape.Geometry.GetType().Name == "Line")
                {
                    point = profilCurve[0].StartPoint;
                    point1 = profilCurve[0].EndPoint;
                    Line lin0 = Line.CreateThroughPoints(point, point1);
                    dir = lin0.Direction;
                }

                if (designCurve.Master.Shape.Geometry.GetType().Name == "NurbsCurve")
                {
                    // NURBS curves are evaluated at parameter 0 rather than at the start of their
                    // bounds.
                    evaluation = designCurve.Shape.Geometry.Evaluate(0);
                    point = evaluation.Point;
                    dir = evaluation.Tangent;
                }

                frame = Frame.Create(point, dir);

                Part childProfilPart;
                // Each selected curve gets its own part named from the profile name setting, the
                // separator and the section text, plus a component in the main part.
                childProfilPart = Part.Create(doc, attributeTubeName + separateur + profilSection);
                IComponent component0 = Component.Create(MainPart, childProfilPart);

                CustomPartProperty.Create(component0.Content.Master, "classification", "tube");
                CustomPartProperty.Create(component0.Content.Master, "ProfilName", attributeTubeName);
                CustomPartProperty.Create(component0.Content.Master, "ProfilSection", profilSection);

                // The template is mapped from world XY onto the frame, swept along the path, and
                // then mapped back with the inverse for the next curve.
                Matrix matrixTransform = SpaceClaim.Api.V22.Geometry.Matrix.CreateMapping(frame);
                var profilToWeld = new List<ITrimmedCurve>();
                foreach (var cur in curves)
                {
                    cur.Transform(matrixTransform);
                    profilToWeld.Add(cur.Shape);
                }

                Plane toWeldPlane = SpaceClaim.Api.V22.Geometry.Plane.Create(frame);
                Profile toWeldProfil = new Profile(toWeldPlane, profilToWeld);
                Body solbody = SpaceClaim.Api.V22.Modeler.Body.SweepProfile(toWeldProfil, profilCurve);

                DesignBody body = DesignBody.Create(childProfilPart, "solid", solbody);
                body.Layer = tubelayer;


                foreach (var cur in curves)
                {
                    cur.Transform(matrixTransform.Inverse);
                }

                ICollection<DesignFace> bodyfaces = body.Faces;
                foreach (DesignFace face in bodyfaces)
                {
                    if (face.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                        continue;
                    // Planar faces with exactly two edges, the two circles of an end cap, are
                    // tagged as connectable round-profile faces.
                    if (face.Edges.Count == 2)
                    {
                        face.Master.SetTextAttribute("facetoconnect", "oui");
                        face.Master.SetTextAttribute("profil", "round");
                        face.Master.SetTextAttribute("coupe", "null");
                    }
                }
            }

            // Temporary template curves are removed after every selected curve is processed.
            foreach (var cur in curves)
            {
                cur.Delete();
            }
        }
    }
}
