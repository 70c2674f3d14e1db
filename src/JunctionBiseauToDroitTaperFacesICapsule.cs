/*
 * Same two-face junction command as the H variant, but with a deeper offset and visible feedback.
 * It checks a Cryptlex license or trial in OnUpdate and enables the command only for exactly two
 * selected objects. OnExecute finds, on each face's body, the smallest planar face along the
 * longest edge. It colors those two bordering faces green and tapers each selected face against
 * its plane. It then offsets the second face by the third-largest gap measured on the first body,
 * shows that gap in a message box, and tags both faces with a "coupe" attribute.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Cryptlex;
using System.Windows;
using MessageBox = System.Windows.Forms.MessageBox;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule gated by a licence check and a two-item selection, with the geometry work in
    /// OnExecute.
    /// </summary>
    class JunctionBiseauToDroitTaperFacesICapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.JunctionBiseauToDroitTaperFacesI";

        /// <summary>
        /// Registers under this capsule's own CommandName, using the display text, image and hint
        /// shown here.
        /// </summary>
        public JunctionBiseauToDroitTaperFacesICapsule() :
            base(
                CommandName, "JunctionBiseauToDroitTaperFacesH",
                Properties.Resources.ProfilConnectBiseau,
                Properties.Resources.ProfilConnectBiseauHint)
        { }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Disabled by default, so only a successful check below can enable it.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                // Both identifiers must be set before asking Cryptlex whether the licence or trial
                // is genuine.
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                var licenseIsGenuine = LexActivator.IsLicenseGenuine();
                var trialIsGenuine = LexActivator.IsTrialGenuine();
                if (licenseIsGenuine == LexActivator.LA_OK || trialIsGenuine == LexActivator.LA_OK)
                {
                    var textMain = "License is activated: " + licenseIsGenuine;
                    // Requires exactly two selected objects, because OnExecute indexes selection
                    // items 0 and 1.
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;

                }
                else
                {
                    var textMain = "License is not activated: " + licenseIsGenuine;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                var text = "Error code: " + ex.Code + " Error message: " + ex.Message;

                // Error code and message are shown in a dialog; the command remains disabled.
                var result2 = MessageBox.Show(text);
            }



        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            Debug.Assert(part != null, "part != null");

            ICollection<IDocObject> selection = window.ActiveContext.Selection;

            List<IDocObject> selectionTab = new List<IDocObject>();
            List<IDocObject> selectionTab2 = new List<IDocObject>();


            // The selection collection is copied to a list for indexed access.
            foreach (var selectionObj in selection)
            {
                selectionTab.Add(selectionObj);
            }




            IDesignFace page1 = selectionTab[0] as IDesignFace;
            IDesignFace page2 = selectionTab[1] as IDesignFace;
            // If either pick is not a face, nothing is modified.
            if (page1 == null || page2 == null)
                return;

            IDesignBody body = page1.Parent;
            IDesignBody body2 = page2.Parent;

            IComponent component = selectionTab[0].GetAncestor<IComponent>();
            IComponent component2 = selectionTab[1].GetAncestor<IComponent>();

            Matrix pMat = component != null ? component.Master.Placement : Matrix.Identity;
            Matrix pMat2 = component2 != null ? component2.Master.Placement : Matrix.Identity;



            ICollection<IDesignEdge> page1Edges = body.Edges;
            double edgelMax = 0.0;
            IDesignEdge selectedEdge = null;
            // Longest edge of the first body by shape length; a body without edges leaves it null.
            foreach (var page1Edge in page1Edges)
            {
                if (page1Edge.Shape.Length > edgelMax)
                {
                    edgelMax = page1Edge.Shape.Length;
                    selectedEdge = page1Edge;
                }
            }

            ICollection<IDesignEdge> page2Edges = body2.Edges;


            edgelMax = 0.0;
            IDesignEdge selectedEdge2 = null;

            foreach (var page2Edge in page2Edges)
            {
                if (page2Edge.Shape.Length > edgelMax)
                {
                    edgelMax = page2Edge.Shape.Length;
                    selectedEdge2 = page2Edge;
                }

            }


            ICollection<IDesignFace> page1Faces = selectedEdge.Faces;
            ICollection<IDesignFace> page2Faces = selectedEdge2.Faces;
            double areaMin = double.PositiveInfinity;
            IDesignFace selectedFaceBord1 = null;
            IDesignFace selectedFaceBord2 = null;
            // Among faces on that edge, only planes (matched by type name string) count, and the
            // smallest area is kept.
            foreach (var page1Face in page1Faces)

            {
                if (page1Face.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    continue;
                }

                if (page1Face.Shape.Area < areaMin)
                {
                    areaMin = page1Face.Shape.Area;
                    selectedFaceBord1 = page1Face;
                }
            }

            if (selectedFaceBord1 == null)
                return;
            // Any UV point on a plane yields the same normal, used next as the reference
            // direction.
            SurfaceEvaluation bord1Evaluation = selectedFaceBord1.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
            Direction bord1Normal = bord1Evaluation.Normal.UnitVector.Direction;

            areaMin = double.PositiveInfinity;
            foreach (var page2Face in page2Faces)
            {
                if (page2Face.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    continue;
                }

                if (page2Face.Shape.Area < areaMin)
                {
                    areaMin = page2Face.Shape.Area;
                    selectedFaceBord2 = page2Face;

                }

            }
            if (selectedFaceBord2 == null)
                return;


            double distance = 0.0;
            double distanceTotale = 0.0;
            ICollection<IDesignFace> page2Faces1 = body.Faces;

            List<double> distances = new List<double>();

            // Collects positive separations between the bordering face and each parallel planar
            // face of the first body; the bordering face itself gives zero and is skipped.
            foreach (var page1Face in page2Faces1)
            {
                if (page1Face.Shape.Geometry.GetType().Name != "Plane")
                    continue;

                SurfaceEvaluation page1Evaluation = page1Face.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                Direction normalFace2 = page1Evaluation.Normal.UnitVector.Direction;

                if (!normalFace2.IsParallel( bord1Normal))
                    continue;

                distance = page1Face.Shape.GetClosestSeparation(selectedFaceBord1.Shape).Distance;
                if (distance <= 0)
                {
                    continue;
                }
                distances.Add(distance);

            }
            // After the descending sort, gaps 2, 5, 10 and 40 become 40, 10, 5, 2.
            distances.Sort();
            distances.Reverse();

            // At least three gaps are needed; index 2 is the third largest, 5 in the example
            // above.
            if (distances.Count < 3)
                return;
            distanceTotale = distances[2];
            // Shows the chosen offset before any geometry changes.
            MessageBox.Show(distanceTotale.ToString());

            List<Face> selectionTab3 = new List<Face>();
            List<Face> selectionTab4 = new List<Face>();

            selectionTab3.Add(page1.Master.Shape);
            selectionTab4.Add(page2.Master.Shape);

            // Marks both bordering faces green on their master faces.
            selectedFaceBord1.Master.SetColor(null, Color.Green);
            selectedFaceBord2.Master.SetColor(null, Color.Green);


            // Zero-angle taper of each selected face about its bordering plane, applied through
            // the master shapes.
            body.Original.Master.Shape.TaperFaces(selectionTab3, selectedFaceBord1.Master.Shape.GetGeometry<Plane>(), 0);
            body2.Original.Master.Shape.TaperFaces(selectionTab4, selectedFaceBord2.Master.Shape.GetGeometry<Plane>(), 0);
            // Offsets only the second face, by the negated third-largest gap.
            body2.Master.Shape.OffsetFaces(selectionTab4, -distanceTotale);

            // The first face is tagged "DroiteLong" and the second "DroiteCourt" under the "coupe"
            // key.
            page1.Master.SetTextAttribute("coupe", "DroiteLong");
            page2.Master.SetTextAttribute("coupe", "DroiteCourt");

            // Clearing the selection makes OnUpdate disable the command until two faces are
            // selected again.
            Window.ActiveWindow.ActiveContext.Selection = null;

        }

        /// <summary>
        /// Returns the active window's selected faces, or an empty array when no window is open.
        /// </summary>
        static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }
        }

    }
}
