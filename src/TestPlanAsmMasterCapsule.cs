/*
 * Creates datum planes from a selected planar face in the root part and in the face's master part,
 * one from the face's occurrence plane and one from its master plane. It then shows the names of
 * the related component and part objects. After the message it adds a new component beside the
 * master of the face's component, built from the same template and given the same placement.
 * OnUpdate enables the command only when the Cryptlex license or trial check returns LA_OK, and
 * OnExecute needs two selected design faces, the first inside a component.
 */
using Cryptlex;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class TestPlanAsmMasterCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.TestPlanAsmMaster";

        /// <summary>
        /// Registers the command with the button text "PlanMaster" and the same icon and hint
        /// resources as the junction command.
        /// </summary>
        public TestPlanAsmMasterCapsule()
            : base(CommandName, "PlanMaster", Resources.JunctionPiquage, Resources.ProfilConnectHint)
        {
        }

        /// <summary>
        /// Disabled until OnUpdate confirms a license.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            // Resets to disabled first, so an exception or any status other than LA_OK leaves the
            // command off.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData(
                "YOUR_PRODUCT_DATA");

                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int activatedRes = LexActivator.IsLicenseGenuine();
                int trialRes = LexActivator.IsTrialGenuine();


                if (activatedRes == (int)LexStatusCodes.LA_OK || trialRes == (int)LexStatusCodes.LA_OK)
                {
                    string message = "License is activated: " + activatedRes;
                    command.IsEnabled = true;
                }
                else
                {
                    string message = "License is not activated: " + activatedRes;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                string codeError = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(codeError);
            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // this test add datumplane in main part and each master part of a Part instance occurrence

            Window window = Window.ActiveWindow;

            // Each guard below ends the command silently: no window, fewer than two selected
            // objects, a first or second object that is not a design face, or a first face outside
            // any component.
            if (window == null)
                return;
            Part rootPart = window.Document.MainPart;

            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            List<IDocObject> faces = new List<IDocObject>();

            foreach (IDocObject face in selection)
            {
                faces.Add(face);
            }
            if (faces.Count < 2)
                return;
            IDesignFace myIdesignFaceMaster1 = faces[0] as IDesignFace;
            IDesignFace myIdesignFaceMaster2 = faces[1] as IDesignFace;
            if (myIdesignFaceMaster1 == null || myIdesignFaceMaster2 == null)
                return;


            IDesignBody myDesignBodyMaster1 = myIdesignFaceMaster1.Parent;
            IDesignBody myDesignBodyMaster2 = myIdesignFaceMaster2.Parent;


            Component myComponent = myIdesignFaceMaster1.GetAncestor<Component>();
            IComponent myIComponent = myIdesignFaceMaster1.GetAncestor<IComponent>();


            if (myComponent == null)
                return;
            // Content is the part shown by the component occurrence. Its Master, together with the
            // master body's Parent, gives the part where master-space geometry lives.
            IPart myIpartMaster1 = myComponent.Content;
            IPart myIpartMaster2 = myComponent.Content.Master;

            Part myPartFromIdesignFace1 = myDesignBodyMaster1.Master.Parent;

            IPart myPartFromIdesignface2 = myDesignBodyMaster1.Parent;
            Instance myInstance1 = myComponent;


            // myPlaneMaster1 is the plane as seen in the current context and myPlaneMaster2 is the
            // same face's plane in master coordinates. Only the first is null-checked, so a
            // non-planar face ends the command here.
            Plane myPlaneMaster1 = myIdesignFaceMaster1.Shape.GetGeometry<Plane>();
            Plane myPlaneMaster2 = myIdesignFaceMaster1.Master.Shape.GetGeometry<Plane>();
            if (myPlaneMaster1 == null)
                return;

            Matrix myMatrix1 = myIdesignFaceMaster1.TransformToMaster;

            Matrix myMatrix5 = window.ActiveContext.TransformToScene;
            Matrix myMatrix6 = window.ActiveContext.TransformToContext;

            // Writing both planes into the root part and into the master part shows the offset
            // between occurrence and master coordinates in each of them.
            DatumPlane.Create(rootPart, "plan", myPlaneMaster1);
            DatumPlane.Create(rootPart, "planMaster", myPlaneMaster2);

            DatumPlane.Create(myPartFromIdesignFace1, "plan", myPlaneMaster1);
            DatumPlane.Create(myPartFromIdesignFace1, "planMaster", myPlaneMaster2);


            // Collects one name per line for the component, the occurrence part and the master
            // parts, then shows them in a dialog owned by the main window.
            var builder = new StringBuilder();
            builder.AppendFormat("{0}\n", "Component : " + myComponent.Name);
            builder.AppendFormat("{0}\n", "IComponent : " + myIComponent.Name);
            builder.AppendFormat("{0}\n", "IPart : " + myIpartMaster1.Master.Name);
            builder.AppendFormat("{0}\n", "IPart2 : " + myPartFromIdesignface2.Master.Name);
            builder.AppendFormat("{0}\n", "myIpartMaster1 : " + myIpartMaster2.Master.Name);
            builder.AppendFormat("{0}\n", "Part : " + myPartFromIdesignFace1.Name);



            MessageBox.Show(Application.MainWindow, builder.ToString(),
                        "Infos");
            // Works from the master of the selected occurrence component. A new component with the
            // same parent and template gets the original placement, so it sits on top of the
            // original; GetOccurrence then maps it into the selected occurrence's context.
            IComponent thisComponent = myIComponent;
            if (thisComponent == null)
                return;
            Component copyComponent = (Component)thisComponent.Master;
            Component component = Component.Create(copyComponent.Parent, copyComponent.Template);
            component.Placement = copyComponent.Placement;
            IComponent myBodyDuplicate = (IComponent)component.GetOccurrence(myIComponent);


        }


        /// <summary>
        /// Builds a plane whose frame has the given origin and uses normal as its Z direction.
        /// </summary>
        private static Plane CreatePlane(Point origin, Direction normal)
        {
            return Plane.Create(Frame.Create(origin, normal));
        }

        /// <summary>
        /// Returns the design faces selected in the active window, or an empty array when no window
        /// is open.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                else
                    return new IDesignFace[0];
            }
        }
    }
}
