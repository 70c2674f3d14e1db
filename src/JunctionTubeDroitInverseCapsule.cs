/*
 * Exchanges the DroiteLong and DroiteCourt roles of two selected faces at a junction by moving
 * them the same distance in opposite directions. The first face is measured in a frame built from
 * its normal and its longest edge. The middle of the three bounding-box sizes becomes the offset
 * distance. The first face's coupe attribute picks the offset signs, and the two faces' coupe tags
 * are then exchanged. For null and Biseau cuts the command only shows a message.
 */
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Windows;
using System.Windows.Forms;
using IConnection = SpaceClaim.Api.V22.IConnection;
using Matrix = SpaceClaim.Api.V22.Geometry.Matrix;
using Box = SpaceClaim.Api.V22.Geometry.Box;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    internal class JunctionTubeDroitInverseCapsule : CommandCapsule
    {
        // a unique name as a string
        public const string CommandName = "Weldments_v25r1.JunctionTubeDroitInverse";

        // a constructor
        public JunctionTubeDroitInverseCapsule() : base(
        "Weldments_v25r1.JunctionTubeDroitInverse",
        Resources.ProfilConnectDroitBodyText,
        Properties.Resources.JunctionInverse,
        Resources.ProfilConnectDroitBodyHint)
        { }
        protected override void OnInitialize(Command command)
        {
            // set up command
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            // Disabled first, so a failed license check or an exception leaves the command off.
            // Otherwise it needs an active window and exactly two selected objects.
            command.IsEnabled = false;
            try
            {
                // Set Product Data
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                // Set Product Id
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                // Check if license is genuine or in grace period.
                int isLicense = Cryptlex.LexActivator.IsLicenseGenuine();
                int isTrial = Cryptlex.LexActivator.IsTrialGenuine();
                if (isLicense == LexActivator.LA_OK || isTrial == LexActivator.LA_OK)
                {
                    //Weldments Command
                    string text = "License is activated: " + isLicense;
                    // set up command
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;
                }
                else
                {
                    string text = "License is not activated: " + isLicense;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                string text = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(text);
            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            Debug.Assert(part != null, "part != null");

            // Copied into a list so the two selected items can be taken by position.
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            List<IDocObject> selection2 = new List<IDocObject>();
            foreach (IDocObject item in selection)
            {
                selection2.Add(item);
            }
            IComponent occ1 = selection2[0].GetAncestor<IComponent>();
            IComponent occ2 = selection2[1].GetAncestor<IComponent>();
            Matrix m1 = occ1 != null ? occ1.Master.Placement : Matrix.Identity;
            Matrix m2 = occ2 != null ? occ2.Master.Placement : Matrix.Identity;
            IDesignFace selectedface1 = (selection2[0] as IDesignFace);
            IDesignFace selectedface2 = (selection2[1] as IDesignFace);
            // Both selected items must be design faces. Anything else shows a message asking to
            // check the selection and stops.
            if (selectedface1 == null || selectedface2 == null)
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la sélection");
                return;
            }
            // The offsets below are applied to the master shapes of these parent bodies.
            IDesignBody sb1 = selectedface1.Parent;
            IDesignBody sb2 = selectedface2.Parent;

            // find the longest edge and have his direction
            Direction uDir = Direction.DirX;
            // The defaults DirX and DirY are perpendicular, so a non-planar face keeps them and
            // still passes the perpendicularity check further down.
            Direction vDir = Direction.DirY;
            Frame nframe1 = Frame.World;
            ICollection<IDesignEdge> edges = selectedface1.Edges;
            double tempLenght = 0.0;
            IDesignEdge longEdge = null;
            // Keeps the strictly longest edge; on ties, the first one found wins.
            foreach (IDesignEdge edge in edges)
            {
                double x = edge.Shape.Length;
                if (x > tempLenght)
                {
                    tempLenght = x;
                    longEdge = edge;
                }
            }
            // The surface type is tested by comparing the geometry's string form to the Plane
            // class's full name. Only a plane gets a frame built from the face itself.
            if (selectedface1.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
            {
                // A plane has the same normal at every parameter, so evaluating at (0,0) gives the
                // face normal, which becomes the frame's first axis.
                SurfaceEvaluation y = selectedface1.Shape.Geometry.Evaluate(PointUV.Create(0,0));
                uDir = y.Normal.
                    UnitVector.Direction;
                // A straight longest edge supplies the second axis. A curved one falls back to
                // some direction perpendicular to the normal.
                if (longEdge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                {
                    vDir = longEdge.Shape.GetGeometry<Line>().Direction;
                }
                if (longEdge.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                {
                    vDir = uDir.ArbitraryPerpendicular;
                }
            }
            // The frame is built from these two axes, so the command stops with a message when the
            // longest edge is not perpendicular to the normal.
            if (!vDir.IsPerpendicular(uDir))
            {
                System.Windows.Forms.MessageBox.Show("Vérifier la sélection");
                return;
            }

            nframe1 = Frame.Create(Point.Origin, uDir,vDir);
            // Measuring with the inverse mapping expresses the face's box in the frame's axes: X
            // along the normal and Y along the longest edge.
            Matrix planeMat = Matrix.CreateMapping(nframe1);

            Box b1 = selectedface1.Shape.GetBoundingBox(planeMat.Inverse, true);
            List<double> values = new List<double>();
            // Sizes are converted to millimetres and rounded to two decimals, then the middle one
            // is converted back to model units. Example: a flat 40 × 100 mm face gives 0, 100 and
            // 40, sorted to 0, 40, 100, so the offset is 40 × 0.001 = 0.04.
            values.Add(Math.Round(b1.Size.X * 1000, 2));
            values.Add(Math.Round(b1.Size.Y * 1000, 2));
            values.Add(Math.Round(b1.Size.Z * 1000, 2));
            values.Sort();
            double offset = values[1]*0.001;

            ICollection<IDocObject> docs2 = new List<IDocObject>();
            ICollection<IDocObject> docs3 = new List<IDocObject>();
            // Each OffsetFaces call gets a one-item list holding just the selected face's master
            // shape.
            List<SpaceClaim.Api.V22.Modeler.Face> allface = new List<SpaceClaim.Api.V22.Modeler.Face>();
            List<SpaceClaim.Api.V22.Modeler.Face> allface2 = new List<SpaceClaim.Api.V22.Modeler.Face>();
            allface.Add(selectedface1.Master.Shape);
            allface2.Add(selectedface2.Master.Shape);
            string coupeT;
            // Without a coupe attribute on the first face, nothing happens. Only the first face's
            // tag chooses the branch.
            if (selectedface1.Master.TryGetTextAttribute("coupe",out coupeT))
            {
                if (coupeT == "null")
                {
                    System.Windows.Forms.MessageBox.Show("Please apply a junction before switch");
                }
                // For DroiteLong, the first face is offset by -offset and the second by +offset.
                // Then the first is tagged DroiteCourt and the second DroiteLong.
                if (coupeT == "DroiteLong")
                {
                    sb1.Master.Shape.OffsetFaces(allface, -offset);
                    sb2.Master.Shape.OffsetFaces(allface2, offset);
                    selectedface1.Master.SetTextAttribute("coupe", "DroiteCourt");
                    selectedface2.Master.SetTextAttribute("coupe", "DroiteLong");
                }
                // DroiteCourt is the mirror case, with both signs and both tags reversed.
                if (coupeT == "DroiteCourt")
                {
                    sb1.Master.Shape.OffsetFaces(allface, offset);
                    sb2.Master.Shape.OffsetFaces(allface2, -offset);
                    selectedface1.Master.SetTextAttribute("coupe", "DroiteLong");
                    selectedface2.Master.SetTextAttribute("coupe", "DroiteCourt");
                }
                // Biseau cuts are refused with a message and left unchanged.
                if (coupeT == "Biseau")
                {
                    System.Windows.Forms.MessageBox.Show("Not for angle cut");
                }
            }
        }

        /// <summary>
        /// Returns the active window's selected design faces, or an empty array when no window is
        /// active.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null) { return window.ActiveContext.GetSelection<IDesignFace>(); }
                return new IDesignFace[0];
            }
        }

        
        
    }
}
