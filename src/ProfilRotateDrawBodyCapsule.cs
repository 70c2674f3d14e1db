/*
 * Turns the first design body of each selected component a quarter turn about a straight curve
 * taken from the secondary selection, then marks that body's master with a text attribute named
 * "rotate" set to "True". OnUpdate enables the command only when the license checks pass and
 * exactly one component is selected; OnExecute runs ProfilRotateDraw. If the first secondary
 * object is not a design curve, or that curve is not a line, nothing is rotated.
 */
#region Using directives

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Examples.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using SpaceClaim.Api.V22.Modeler;

using SpaceClaim.Api.V22.Geometry;
using Cryptlex;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// This capsule contains a command that rotates the first body of the selected component
    /// by a quarter turn about the secondarily selected curve.
    /// </summary>

    class ProfilRotateDrawBodyCapsule : CommandCapsule
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilRotateDrawBody";
        /// <summary>
        /// Constructs the capsule.
        /// </summary>
        /// 

        public ProfilRotateDrawBodyCapsule() : base(CommandName,
                                          Resources.ProfilRotateText,
                                          Resources.ProfilRotateImage,
                                          Resources.ProfilRotateHint)
        { }

        /// <summary>
        /// Sets the initial disabled state of the command.
        /// </summary>
        /// <param name="command">Command the disabled state will apply to.</param>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        /// <summary>
        /// Enables the command when the license is valid and exactly one component is selected.
        /// </summary>
        /// <param name="command">The <see cref="Command"/> being updated.</param>

        protected override void OnUpdate(Command command)
        {
            // Starts disabled so a LexActivatorException leaves the command off; the catch shows
            // the error in a message box.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                var isLicenseGenuine = LexActivator.IsLicenseGenuine();
                var isGeniune = LexActivator.IsTrialGenuine();

                // Either check returning zero counts as a pass.
                if (isLicenseGenuine == 0 || isGeniune == 0)
                {

                    string dw = "License is activated: " + isLicenseGenuine;
                    command.IsEnabled = SelectedComp.Count == 1;
                }

                else
                {
                    string dw = "License is not activated: " + isLicenseGenuine;
                    command.IsEnabled = false;
                }


            }
            catch (LexActivatorException ex)
            {
                string dw = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(dw);
            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            ProfilRotateDraw();
        }
        static void ProfilRotateDraw()
        {
            Window window = Window.ActiveWindow;
            if (window is null)
                return;
            string folderPerso = Settings.Default.folderPerso;
            ICollection<IDocObject> compSel = window.ActiveContext.Selection;
            IDesignEdge edgeSec = null;
            IDesignCurve curveSec = null;
            // Only the first secondary object is read, and only when one exists, so index 0 is
            // always in range; it is cast both ways and a cast that does not match leaves that
            // variable null.
            if (window.ActiveContext.SecondarySelection.Count() != 0)
            {
                ICollection<IDocObject> compSelSec = window.ActiveContext.SecondarySelection;
                edgeSec = compSelSec.ToArray()[0] as IDesignEdge;
                curveSec = compSelSec.ToArray()[0] as IDesignCurve;
            }
           
            Direction dirX = Direction.DirX;
            Matrix matr = Matrix.Identity;
            IDesignBody dbod = null;
            // The rotation axis comes from the curve alone; an edge as the secondary object also
            // ends here.
            if (curveSec is null)
                return;

            foreach (IComponent compo in SelectedComp)
            {
                SpaceClaim.Api.V22.Geometry.Matrix ma = compo.Master.Placement;
                // Only the first body under the component's content is turned; a component with no
                // body is skipped.
                dbod = compo.Content.GetChildren<IDesignBody>().FirstOrDefault();
                if (dbod is null)
                    continue;
                SpaceClaim.Api.V22.Geometry.Line line1 = curveSec.Master.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Line>();
                // The curve's geometry is read as a Line; a curved shape gives null and ends the
                // whole command, including components not yet visited.
                if (line1 is null)
                    return;
                // Math.PI / 2 radians is 90 degrees, so each run turns the body one quarter turn
                // about the line and four runs bring it back.
                matr = Matrix.CreateRotation(line1, Math.PI / 2);
                dbod.Transform(matr);
                // The attribute is written on the body's master after every rotation, so it reads
                // "True" whether the body has turned once or several times.
                dbod.Master.SetTextAttribute("rotate", "True");
            }
          
        }
        /// <summary>
        /// Selected components of the active window, or an empty array when none is open; read by
        /// OnUpdate for its count and by ProfilRotateDraw for its loop.
        /// </summary>
        static System.Collections.Generic.ICollection<IComponent> SelectedComp
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IComponent>();
                return new IComponent[0];
            }
        }
    }
}
