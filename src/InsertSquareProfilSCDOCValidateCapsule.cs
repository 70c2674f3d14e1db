/*
 * Sweeps a square tube profile, loaded from a stored .scdoc, along each selected design curve and
 * creates a new part and component for each curve in the main part. The profile file is chosen by
 * the InsertSquareProfilComboBox text. Its curves come from its single datum plane or, when there
 * is none, from the part itself. For each curve the profile is moved to a plane at the curve's
 * start, swept, put on the "tube" layer and moved back before the next curve; the profile document
 * is closed at the end.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Geometry;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Body = SpaceClaim.Api.V22.Modeler.Body;


namespace SpaceClaim.Api.V22.Examples
{
    internal class InsertSquareProfilSCDOCValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertSquareProfilSCDOCValidate";
        public InsertSquareProfilSCDOCValidateCapsule() :
            base(
                CommandName,
                Properties.Resources.InsertSquareProfilValidateText,
                global::SpaceClaim.Api.V22.Examples.Properties.Resources.InsertSquareProfilValidateImage,
                Properties.Resources.InsertSquareProfilValidateHint)
        {}



        protected override void OnUpdate(Command command)
        {
            // Leaves the command's enabled state as it is.
            Window activeWnd = Window.ActiveWindow;
           

        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            InsertSquareProfilSCDOCValidate();

        }


        private static void InsertSquareProfilSCDOCValidate()
        {
            Document globalDoc = Window.ActiveWindow.Document;
            Window activeWnd = Window.ActiveWindow;
            Part mainActivePart = activeWnd.Document.MainPart;
            ICollection<IDocObject> AllSelectedLines0 = activeWnd.ActiveContext.Selection;

            //gestion de layer
            Layer layer0 = globalDoc.GetLayer("tube");
            // The "tube" layer is created only when missing, using the color from settings. The
            // identify command selects tube bodies by this layer name.
            Color defaultColor = Properties.Settings.Default.CB_colorText;
            if (layer0 == null)
            {
                layer0 = Layer.Create(globalDoc, "tube", defaultColor);
            }

            //Ouverture de document scdoc et gestion des sketchs et curves
            String path_g = Properties.Settings.Default.folderPerso;
            // Path.Combine receives one concatenated string, so the file is folderPerso +
            // /profil_standard/tube_carre/<combo text>.scdoc.
            String path_selected = Path.Combine(path_g + "/profil_standard/tube_carre/" + InsertSquareProfilComboBox.Command.Text + ".scdoc");
            Document docprofil = Document.Load(@path_selected);
            Part mainpartprofil = docprofil.MainPart;
            ICollection<DatumPlane> dppprofil = mainpartprofil.DatumPlanes;
            ICollection<DesignCurve> AllCurvesSelected = null;
            DatumPlane[] dpp = dppprofil.ToArray();
            // With one datum plane its curves form the profile and the plane is moved with them;
            // with none, the part's own curves are used and moved one by one.
            if (dppprofil.Count == 1)
            {
                AllCurvesSelected = dpp[0].Curves;


            }
            if (dppprofil.Count == 0)
            {
                AllCurvesSelected = mainpartprofil.Curves;
                

            }

            //initialize
            List<ITrimmedCurve> AllSelectedLines = new List<ITrimmedCurve>();
            // Each selected curve becomes its own sweep path. AllSelectedLines is cleared so it
            // holds just this curve, and the selection is cleared while the loop continues over
            // the collection read earlier.
            foreach (IDesignCurve line in AllSelectedLines0.OfType<IDesignCurve>())
            {
                AllSelectedLines.Clear();
                AllSelectedLines.Add(line.Shape);
                Window.ActiveWindow.ActiveContext.Selection = null;
                Point point_depart = AllSelectedLines[0].StartPoint;
                Point point_fin = AllSelectedLines[0].EndPoint;
                // Profile frame: origin at the start point and normal along the start-to-end
                // chord. For example, a path from (0,0,0) to (0,0,1) gives direction +Z and a
                // profile plane parallel to XY through the origin.
                Line Axis = Line.CreateThroughPoints(point_depart, point_fin);
                Direction direction = Axis.Direction;
                Frame profil_initial = Frame.Create(point_depart, direction);

                // A new part named after the profile, with an instance in the main part, is
                // created for every selected curve.
                Part profilTube = Part.Create(globalDoc, InsertSquareProfilComboBox.Command.Text);
                IComponent instanceComp = Component.Create(mainActivePart, profilTube);


                // Maps the profile curves from world coordinates onto the start-point frame.
                Matrix rotMatrix02 = Matrix.CreateMapping(profil_initial);
                if (dppprofil.Count == 1)
                {

                    dpp[0].Transform(rotMatrix02);
                }
                if (dppprofil.Count == 0)
                {


                    foreach (IDesignCurve currentcurve in AllCurvesSelected)
                    {
                        currentcurve.Transform(rotMatrix02);

                    }


                }
                List<ITrimmedCurve> curvepath = new List<ITrimmedCurve>();

                Plane sketchsupport = Plane.Create(profil_initial);
                List<ITrimmedCurve> curvesketch = new List<ITrimmedCurve>();
                foreach (DesignCurve currentcurve in AllCurvesSelected)
                {
                    curvesketch.Add(currentcurve.Shape);
                }
                // The profile lies on sketchsupport, built from the same frame the curves were
                // moved to, and is swept along the single path curve.
                Profile sketchprofil = new Profile(sketchsupport, curvesketch);
                Body pipe2 = Body.SweepProfile(sketchprofil, AllSelectedLines);
                DesignBody.Create(instanceComp.Content.Master, "solid", pipe2).Layer = layer0;
                // Undoing the mapping puts the loaded profile back, so the next curve's mapping
                // starts from the original position instead of compounding.
                if (dppprofil.Count == 1)
                {
                    dpp[0].Transform(rotMatrix02.Inverse);

                }
                if (dppprofil.Count == 0)
                {
                    foreach (IDesignCurve currentcurve in AllCurvesSelected)
                    {
                        currentcurve.Transform(rotMatrix02.Inverse);

                    }


                }







            }
            // Closed once after all curves are swept, because every pass reuses the same loaded
            // curves.
            docprofil.Close();

        }
    }

}
