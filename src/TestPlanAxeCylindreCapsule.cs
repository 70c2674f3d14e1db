/*
 * A SpaceClaim command, enabled only while LexActivator reports a genuine license or trial, takes
 * two selected cylindrical faces and adds six datum planes to the part owning the first face's
 * master body. Every datum plane is normal to the second cylinder's axis direction, taken as is,
 * from master geometry, or mapped through one of the faces' transforms. Each plane passes through
 * the pick point on the first face, the first cylinder's frame origin, or the foot of the pick
 * point on the second axis. OnUpdate decides enablement, and OnExecute validates the selection,
 * computes the planes through CreatePlane and writes them to the model.
 */
namespace SpaceClaim.Api.V22.Examples
{
    using System.Drawing;
    using SpaceClaim.Api.V22.Geometry;
    using SpaceClaim.Api.V22.Modeler;
    using SpaceClaim.Api.V22.Extensibility;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Cryptlex;
    using Point = SpaceClaim.Api.V22.Geometry.Point;

    internal class TestPlanAxeCylindreCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.TestPlanAxeCylindre";
        /// <summary>
        /// Registers the command under CommandName, with its button text and with the image and
        /// hint taken from the project resources.
        /// </summary>
        public TestPlanAxeCylindreCapsule()
            : base(CommandName, "TestPlanAxeCylindre", Properties.Resources.JunctionPiquage, Properties.Resources.ProfilConnectHint)
        {
        }


        protected override void OnInitialize(Command command)
        {
            // Starts disabled, and only OnUpdate's licensing check can enable it.
            command.IsEnabled = false;
        }

        //Detection du bouton:
        protected override void OnUpdate(Command command)
        {
            // Reset to disabled first, so the exception path and any failed check leave the button
            // off.
            command.IsEnabled = false;

            try
            {

                // The product data and ID are set before the two genuine checks, which validate
                // against them.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                var signVal = LexActivator.IsLicenseGenuine();
                var trialVal = LexActivator.IsTrialGenuine();


                // Either source is enough: an invalid license with a genuine trial still enables
                // the command.
                if (signVal == LexStatusCodes.LA_OK || trialVal == LexStatusCodes.LA_OK)
                {
                    string licenseTxtTest = "License is activated: " + signVal.ToString();
                    command.IsEnabled = true;
                }
                else
                {
                    string licenseTxtTest2 = "License is not activated: " + signVal.ToString();
                    command.IsEnabled = false;

                }
            }

            catch (LexActivatorException ex)
            {
                // The command stays disabled from the reset above, and the error code and message
                // are shown in a message box.
                string errorMessage = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(errorMessage);
            }
        }

        //Methode a executer lorsque le bouton est activé:
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;
            Part part = window.Document.MainPart;
            double p, l, l1, l2;
            p = 0.015;
            l = 2;
            l1 = 1.0 / 1000;
            l2 = 1.0 / 1000;

            //Recuperation de la Selectionpoint
            ICollection<IDocObject> Selcollection = window.ActiveContext.Selection;
            List<IDocObject> Selcollection2 = new List<IDocObject>();

            // Copied into a list so the first two selected objects can be read by index.
            foreach (IDocObject Selcollection2_item in Selcollection)
            {
                Selcollection2.Add(Selcollection2_item);
            }

            // Fewer than two selected objects ends the command silently, and objects after the
            // second are ignored.
            if (Selcollection2.Count < 2) return;
            IDesignFace cylindre1 = Selcollection2[0] as IDesignFace;
            IDesignFace cylindre2 = Selcollection2[1] as IDesignFace;
            // Only the first selection is checked here; the second is checked for being a cylinder
            // further down.
            if (cylindre1 == null) return;


            IDesignBody body = cylindre1.Parent;
            Body shape = body.Master.Shape;
            IComponent comp = body.GetAncestor<IComponent>();
            // The datum planes go into the part owning the master body, so for a face inside a
            // component they land in that component's part rather than the window's main part.
            Part thePartMaster = body.Master.Parent;
            Matrix m_comp1 = comp != null ? comp.TransformToMaster : Matrix.Identity;

            ICollection<Edge> edgess = cylindre1.Master.Shape.Edges;
            ICollection<Vertex> verticess = shape.Vertices;
            // Without a pick point this yields a default point, but the HasValue check below
            // returns before that value reaches any plane.
            Point selected_pt = Window.ActiveWindow.ActiveContext.GetSelectionPoint(cylindre1).GetValueOrDefault();

            double val = 0;
            //Si le selection est une face Cylindrique :
            if (cylindre1.Shape.Geometry.GetType().Name == "Cylinder")
            {
                // One frame comes from the occurrence geometry and one from the master geometry,
                // and the planes below mix both spaces.
                Frame cyl1_frame = cylindre1.Shape.GetGeometry<Cylinder>().Frame;
                Frame cyl1_frame2 = cylindre1.Master.Shape.GetGeometry<Cylinder>().Frame;

                Point origine_1 = cyl1_frame.Origin;
                Plane cyl_axe_1 = Plane.Create(cyl1_frame);
                Plane cyl_axe_2 = Plane.Create(cyl1_frame2);

                InteractionContext currentContext = window.ActiveContext;
                Point? clickedPt = currentContext.GetSelectionPoint(cylindre1);
                if (!clickedPt.HasValue) return;
                // Maps the pick point into master space through the face's own transform.
                Point clickedPtInMasterSpace = cylindre1.TransformToMaster * clickedPt.Value;

                // The null-conditional covers a second selection that is not a face as well as a
                // face that is not cylindrical.
                if (!(cylindre2?.Shape.Geometry is Cylinder))
                {
                    System.Windows.Forms.MessageBox.Show("La sélection 2 doit être une face cylindrique");
                    return;
                }

                //Creation de certains des plans
                Plane pl21 = CreatePlane(selected_pt, cylindre1.TransformToMaster * cylindre2.Shape.GetGeometry<Cylinder>().Axis.Direction); //Plan par le point selectionné
                // pl21 passes through the raw pick point and pl23 through the same point in master
                // space; both take the second cylinder's axis direction mapped by the first face's
                // transform.
                Plane pl23 = CreatePlane(clickedPtInMasterSpace, cylindre1.TransformToMaster * cylindre2.Shape.GetGeometry<Cylinder>().Axis.Direction); //Plan par le point clické en transformé inverse

                // Three planes pass through the first cylinder's occurrence-frame origin,
                // differing only in whether the second axis direction comes from master geometry,
                // is mapped by the second face's transform, or is taken as is.
                Plane pl24 = CreatePlane(origine_1, cylindre2.Master.Shape.GetGeometry<Cylinder>().Axis.Direction);
                Plane pl25 = CreatePlane(origine_1, cylindre2.TransformToMaster * cylindre2.Shape.GetGeometry<Cylinder>().Axis.Direction); //Plan Parallèle
                Plane pl26 = CreatePlane(origine_1, cylindre2.Shape.GetGeometry<Cylinder>().Axis.Direction); //Plan Translaté

                Line axe_cyl = cylindre1.TransformToMaster * cylindre2.Shape.GetGeometry<Cylinder>().Axis;
                Point point_inter = Point.Origin;
                // axe_cyl is mapped with the same transform as pl23's normal, so the line runs
                // perpendicular to pl23 and meets it where the master-space pick point projects
                // onto the second axis.
                pl23.TryIntersectLine(axe_cyl, out point_inter);

                // Plane through that foot point, normal to the second axis as mapped by the second
                // face's own transform.
                Plane pl27 = CreatePlane(point_inter, cylindre2.TransformToMaster * cylindre2.Shape.GetGeometry<Cylinder>().Axis.Direction);
                // Two planes normal to the raw second axis direction: one through the first
                // cylinder's master-frame origin, the other through its occurrence origin mapped
                // into master space.
                Plane pl26_transform_1 = CreatePlane(cylindre1.Master.Shape.GetGeometry<Cylinder>().Frame.Origin, cylindre2.Shape.GetGeometry<Cylinder>().Axis.Direction);
                Plane pl26_transform_2 = CreatePlane(cylindre1.TransformToMaster * cylindre1.Shape.GetGeometry<Cylinder>().Frame.Origin, cylindre2.Shape.GetGeometry<Cylinder>().Axis.Direction);
                //Creation des plans sur l'arborescence de projet
                DatumPlane monplan1 = DatumPlane.Create(thePartMaster, "monplan1", pl21);
                // Six of the computed planes become named datum planes in the master part.
                DatumPlane monplan2 = DatumPlane.Create(thePartMaster, "monplan2", pl23);
                DatumPlane monplan5 = DatumPlane.Create(thePartMaster, "monplan5", pl26);
                DatumPlane monplan6 = DatumPlane.Create(thePartMaster, "monplan6", pl27);
                DatumPlane monplan7 = DatumPlane.Create(thePartMaster, "monplan7", pl26_transform_1);
                DatumPlane monplan8 = DatumPlane.Create(thePartMaster, "monplan8", pl26_transform_2);
            }
            else
            {
                // Reached when the first selection is a face but not a cylinder.
                System.Windows.Forms.MessageBox.Show("La sélection 1 doit être une face cylindrique");
            }
        }

        /// <summary>
        /// Builds a plane through origin whose normal is the given direction, by making a frame
        /// with that direction as its Z axis and taking the plane of that frame.
        /// </summary>
        private static Plane CreatePlane(Point origin, Direction normal)
        {
            return Plane.Create(Frame.Create(origin, normal));
        }
        /// <summary>
        /// Returns the faces currently selected in the active window, or an empty array when no
        /// window is open.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[] { };
            }
        }
    }

}
