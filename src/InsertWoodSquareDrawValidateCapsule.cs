/*
 * Sweeps a rectangular cross-section along each selected design curve, sizing it from the profile
 * combo text such as "40x60". Each curve gets its own new part, added as a component of the main
 * part, holding one swept solid placed on the "tube" layer. The command is run by the draw tool's
 * click or tool guide button and reads the active window's selection at that moment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using TrimmedCurve = SpaceClaim.Api.V22.Geometry.ITrimmedCurve;
using PointUV = SpaceClaim.Api.V22.Geometry.PointUV;


namespace SpaceClaim.Api.V22.Examples
{
    class InsertWoodSquareDrawValidateCapsule : CommandCapsule
    {
        /// <summary>
        /// Must match the string the draw tool passes to Command.Execute and Command.GetCommand.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.InsertWoodSquareDrawValidate";

        public InsertWoodSquareDrawValidateCapsule() : base(CommandName, Examples.Properties.Resources.InsertSquareProfilValidateText, Examples.Properties.Resources.InsertSquareProfilValidateImage, Examples.Properties.Resources.InsertSquareProfilValidateHint) { }
        /// <summary>
        /// Only clears the checked state; the command's enabled state is left unchanged here.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            command.IsChecked = false;
        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            InsertWoodSquareProfilValidate();
        }

        private static void InsertWoodSquareProfilValidate()
        {
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part mainPart = window.Document.MainPart;
            string profilSize = InsertWoodSquareProfilComboBox.Command.Text;
            string profilName = "Section carre_" + InsertWoodSquareProfilComboBox.Command.Text;
            // "40x60" splits into "40" and "60", which become 0.04 and 0.06 after the 0.001
            // factor, turning millimetres into the API's metres; text without an 'x' throws
            // IndexOutOfRange, and non-numeric parts make double.Parse throw.
            string[] sizeSquareProfil = profilSize.Split('x');
            double xSquare = double.Parse(sizeSquareProfil[0]) * 0.001;
            double ySquare = double.Parse(sizeSquareProfil[1]) * 0.001;
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            // Reuses an existing "tube" layer; the settings colour is applied only when the layer
            // has to be created.
            Layer layer = doc.GetLayer("tube");
            Color layerColor = Properties.Settings.Default.CB_colorText;
            if (layer == null)
            {
                layer = Layer.Create(doc, "tube", layerColor);
            }
            List<TrimmedCurve> trimmedCurves = new List<TrimmedCurve> { };
            foreach (IDesignCurve iplines in selection.OfType<IDesignCurve>())
            {
                // The list is reused, and clearing it ensures each sweep follows only the current
                // curve.
                trimmedCurves.Clear();
                trimmedCurves.Add(iplines.Shape);
                Window.ActiveWindow.ActiveContext.Selection = null;
                Point point1 = trimmedCurves[0].StartPoint;
                Point point2 = trimmedCurves[0].EndPoint;
                // The tangent at the start of the curve's bounds becomes the frame's Z direction,
                // so the rectangle's plane is perpendicular to the curve where the sweep begins.
                Line line = Line.Create(point1, trimmedCurves[0].Geometry.Evaluate(trimmedCurves[0].Bounds.Start).Tangent);
                Direction dir1 = line.Direction;
                Frame frame = Frame.Create(point1, dir1);
                // A new part is created for every curve, all named after the profile, so several
                // parts can share the same name.
                Part tubePart = Part.Create(doc, profilName);
                IComponent component = Component.Create(mainPart, tubePart);
                List<TrimmedCurve> profileList = new List<TrimmedCurve> { };
                Plane rectPlane = Plane.Create(frame);
                // xSquare and ySquare give the two side lengths of the rectangle on the plane.
                RectangleProfile profile = new RectangleProfile(rectPlane, xSquare, ySquare);
                foreach (TrimmedCurve curve in profile.Boundary)
                {
                    profileList.Add(curve);
                }
                Profile docProfile = new Profile(rectPlane, profileList);
                // Sweeps the closed rectangle along the single trimmed curve in the list.
                Body body = Body.SweepProfile(docProfile, trimmedCurves);
                DesignBody designBody = DesignBody.Create(tubePart, "solid", body);
                designBody.Layer = layer;
            }
        }
    }
}
