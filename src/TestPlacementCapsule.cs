/*
 * Builds test geometry showing how placement matrices move a body. OnUpdate enables the command
 * when a LexActivator license or trial check returns LA_OK and at least one face is selected.
 * Execution needs two selected items, where the second is a planar face and the first lies inside
 * a component. It adds a datum plane from the second face, then creates six copies of the first
 * body's master shape. Two copies are left untransformed, and four are moved by TransformToMaster,
 * the component placement, or the inverse of either, so the results can be compared in the model.
 */
using System.Collections.Generic;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System.Windows.Forms;
using System.Drawing;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Body = SpaceClaim.Api.V22.Modeler.Body;

namespace SpaceClaim.Api.V22.Examples
{
    class TestPlacementCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.TestPlacement";

        public TestPlacementCapsule()
            : base(
            "Weldments_v25r1.TestPlacement",
            Properties.Resources.TestPlacementText,
            Properties.Resources.ProfilDecoupeImage,
            Properties.Resources.ProfilDecoupeHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // The command is disabled first so that a failed check or an exception leaves it off.
            command.IsEnabled = false;

            try
            {

                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int isTrialGenuine = Cryptlex.LexActivator.IsTrialGenuine();

                if (isLicenseGenuine == Cryptlex.LexStatusCodes.LA_OK || isTrialGenuine == Cryptlex.LexStatusCodes.LA_OK)
                {
                    string message = "License is activated: " + isLicenseGenuine;
                    // A single selected face enables the button, but ProfilCut still returns early
                    // unless at least two items are selected.
                    command.IsEnabled = SelectedFace.Count >= 1;
                }
                else
                {
                    string message = "License is not activated: " + isLicenseGenuine;
                    command.IsEnabled = false;
                }

            }
            catch (Cryptlex.LexActivatorException exception)
            {
                // A licensing error shows its code and message, and the command stays disabled.
                string messageExceotion = "Error code: " + exception.Code + " Error message: " + exception.Message;
                System.Windows.Forms.MessageBox.Show(messageExceotion);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            ProfilCut();
        }

        /// <summary>
        /// Creates test geometry only; nothing is split or deleted.
        /// </summary>
        static void ProfilCut()
        {
            Window win = Window.ActiveWindow;
            if (win == null)
                return;

            Part part = win.Document.MainPart;
            var listSelection = win.ActiveContext.Selection;
            var listAlterSelection = win.ActiveContext.SecondarySelection;
            List<IDocObject> listSel = new List<IDocObject>();

            foreach (IDocObject docSelection in listSelection)
            {
                listSel.Add(docSelection);
            }

            // The method ends before creating anything in any of these cases: fewer than two
            // selected items, a second item that is not a face, a first item outside any
            // component, or a non-planar second face.
            if (listSel.Count < 2)
                return;

            var face1 = listSel[0] as IDesignFace;
            var face2 = listSel[1] as IDesignFace;
            if (face2 == null)
                return;

            foreach (var item in listSelection)
            {
                var compTest = item.GetAncestor<IComponent>();
            }
            var comp = listSel[0].GetAncestor<IComponent>();
            if (comp == null)
                return;

            var bodyTest = listSel[0].GetAncestor<IDesignBody>();
            var plan = face2.Shape.GetGeometry<Plane>();
            if (plan == null)
                return;
            // The second face's plane is added to the main part as a datum named plan1, so it can
            // be seen next to the test bodies.
            DatumPlane planDatum = DatumPlane.Create(part, "plan1", plan);

            // Both untransformed copies hold master-space coordinates; one goes into the main part
            // and one into the component's master, which shows where the same coordinates land in
            // each.
            var bodyToCut1 = bodyTest.Master.Shape.Copy();
            var bodyToCut2 = bodyTest.Master.Shape.Copy();

            // TransformToMaster and its inverse convert between the selected occurrence's space
            // and master space, while Placement is the component master's own placement matrix.
            var matrix_transform_master = bodyTest.TransformToMaster;
            var matrix_transform_master_inv = bodyTest.TransformToMaster.Inverse;
            var matrix_placement = comp.Master.Placement;
            var matrix_placement_inv = comp.Master.Placement.Inverse;

            // Each of these four copies receives one matrix and is named after that matrix when it
            // is added to the main part.
            var bodyTest2 = bodyTest.Master.Shape.Copy();
            bodyTest2.Transform(matrix_transform_master);

            var bodyTest3 = bodyTest.Master.Shape.Copy();
            bodyTest3.Transform(matrix_transform_master_inv);

            var bodyTest4 = bodyTest.Master.Shape.Copy();
            bodyTest4.Transform(matrix_placement);

            var bodyTest5 = bodyTest.Master.Shape.Copy();
            bodyTest5.Transform(matrix_placement_inv);

            DesignBody.Create(part, "test", bodyToCut1);
            DesignBody.Create(comp.Content.Master, "test", bodyToCut2);

            DesignBody.Create(part, "matrixTransformToMaster", bodyTest2);
            DesignBody.Create(part, "matrixTransformToMasterInverse", bodyTest3);
            DesignBody.Create(part, "matrixPlacement", bodyTest4);
            DesignBody.Create(part, "matrixPlacementInverse", bodyTest5);
        }


        static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window win = Window.ActiveWindow;
                if (win != null)
                    return win.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }
        }

        static ICollection<IDocObject> SelectedAltFace
        {
            get
            {
                Window win = Window.ActiveWindow;
                if (win != null)
                    return win.ActiveContext.SecondarySelection;
                return new IDesignFace[0];
            }
        }
    }
}
