using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.AddInLibrary;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Image = System.Drawing.Image;
using SpaceClaim.Api.V22.Display;
using System.Windows.Forms;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertWoodRectangleDrawValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertWoodRectangleDrawValidate";
        public InsertWoodRectangleDrawValidateCapsule() : base(CommandName, Resources.InsertSquareProfilValidateText, Resources.InsertSquareProfilValidateImage, Resources.InsertSquareProfilValidateHint)
        { }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            InsertWoodSquareProfilValidate();
        }


        static void InsertWoodSquareProfilValidate()
        {
            // Get the currently active document and window
            var document = Window.ActiveWindow.Document;
            var window = Window.ActiveWindow;


            // MainPart of the document
            var mainPart = window.Document.MainPart;

            // Get the size of the profile from the combobox
            var size = InsertWoodRectangleProfilComboBox.Command.Text;

            // crétation du nom du profil
            var profil = "Section rectangle_" + InsertWoodRectangleProfilComboBox.Command.Text;

            // Split the size string into an array of dimensions
            string[] dims = size.Split('x');

            // Parse as millimeters and convert to meters
            double height = double.Parse(dims[0]) * 0.001;    // Dim Y in millimeters
            double width = double.Parse(dims[1]) * 0.001;    // Dim Z in millimeters


            // on fonctionne avec le bouton sur les courbes pour le moment
            var selection = window.ActiveContext.Selection;
            var square1 = document.GetLayer("tube");
            var colortext = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_colorText;

            // on controle si un layer existe deja avec le nom tube
            if (square1 == null)
            {
                square1 = Layer.Create(document, "tube", colortext);
            }

            var selectedCurves = new List<ITrimmedCurve>();

            // single curve shape from database
            foreach (IDesignCurve docObject in selection.OfType<IDesignCurve>())
            {
                selectedCurves.Clear();
                selectedCurves.Add(docObject.Shape);

                // on enleve la selection originale
                Window.ActiveWindow.ActiveContext.Selection = null;


                // repère au début de la courbe

                var start = selectedCurves[0].StartPoint;
                var end = selectedCurves[0].EndPoint;
                var line = Line.Create(start, selectedCurves[0].Geometry.Evaluate(selectedCurves[0].Bounds.Start).Tangent);

                var direction = line.Direction;

                var frame = Frame.Create(start, direction);

                // Create profile


                var curveBody = Part.Create(document, profil);
                var curveComponent = Component.Create(mainPart, curveBody);
                var listPoints = new List<ITrimmedCurve>();

                var owPlane = Plane.Create(frame);
                var owRectangle = new RectangleProfile(owPlane, height, width);
                foreach (ITrimmedCurve boundaryCurve in owRectangle.Boundary)
                {
                    listPoints.Add(boundaryCurve);
                }
                var owProfile = new Profile(owPlane, listPoints);
                var SweepOw = Body.SweepProfile(owProfile, selectedCurves);
                var back2Done = DesignBody.Create(curveBody, "solid", SweepOw);
                back2Done.Layer = square1;


            }
        }
    }
}
