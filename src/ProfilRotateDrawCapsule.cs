/*
 * Adds a SpaceClaim command that turns the component owning each selected face by a quarter turn
 * about an axis. OnUpdate keeps the command disabled unless a LexActivator license or trial
 * reports genuine and exactly one object is selected; OnExecute then runs ProfilRotateDraw. The
 * axis comes from the first secondary-selected object when it is a straight edge or straight
 * curve. Otherwise it is the owning body's principal X axis through its mass-properties origin.
 * Each rotation is applied through the component master's Transform.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using System.Linq;
using System.Collections.Generic;
using SpaceClaim.Api.V22.Geometry;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Cryptlex;



namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Registered under CommandName, with its text, image and hint taken from Resources.
    /// </summary>
    class ProfilRotateDrawCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.ProfilRotateDraw";

        public ProfilRotateDrawCapsule()
            : base(CommandName, Resources.ProfilRotateText, Resources.ProfilRotateImage, Resources.ProfilRotateHint)
        {

        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled, and OnUpdate decides later.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Reset to disabled first, so any path that does not reach the enabling branch, the
            // catch included, leaves the command off.
            command.IsEnabled = false;

            try
            {

                // Product data and product ID are set before the genuineness checks, which run
                // against them.
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");

                //Passing the correct productId.
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);



                int isGenuineResult = LexActivator.IsLicenseGenuine();
                int isTrialGenuineResult = LexActivator.IsTrialGenuine();

                // Either a genuine full license or a genuine trial is enough, and both checks run
                // on every update.
                if (isGenuineResult == LexStatusCodes.LA_OK || isTrialGenuineResult == LexStatusCodes.LA_OK)
                {
                    string message = ("License is activated: " + isGenuineResult.ToString());



                    // Exactly one selected object is required; an empty or multiple selection
                    // keeps the command disabled.
                    if (Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 1)
                    {
                        command.IsEnabled = true;
                    }
                    else
                    {
                        command.IsEnabled = false;
                    }


                }
                else
                {
                    string message = ("License is not activated: " + isGenuineResult.ToString());
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {

                string message = ("Error code: " + ex.Code.ToString() + " Error message: " + ex.Message);



                // The message box appears each time the license library throws during an update,
                // and the command stays disabled.
                MessageBox.Show(message);
            }



        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            ProfilRotateDraw();
            
        }

        static void ProfilRotateDraw()
        {
            Window window = Window.ActiveWindow;

            if (window == null) return;


            string folderPerso = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.folderPerso;
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            IDesignEdge edge = null;
            IDesignCurve curve = null;
            // Only the first secondary-selected object is read, and it is tried both as a design
            // edge and as a design curve; a cast that fails leaves that variable null.
            if (window.ActiveContext.SecondarySelection.Count() != 0)
            {
                ICollection<IDocObject> secSelection = window.ActiveContext.SecondarySelection;
                edge = window.ActiveContext.SecondarySelection.ToArray()[0] as IDesignEdge;
                curve = window.ActiveContext.SecondarySelection.ToArray()[0] as IDesignCurve;
            }
            Direction direction = Direction.DirX;
            Matrix matrixRot = Matrix.Identity;
            IDesignBody body = null;
            // Only faces in the primary selection are handled, and a face with no component
            // ancestor is skipped.
            foreach (IDesignFace face in selection.OfType<IDesignFace>())
            {
                IComponent comp = face.GetAncestor<IComponent>();
                if (comp == null) continue;
                //recupere le placement du composant
                Matrix cpr_mat = comp.Master.Placement;
                if (edge != null)
                {
                    body = face.GetAncestor<IDesignBody>();
                    Line line2 = edge.Master.Shape.GetGeometry<Line>();
                    // An edge whose shape is not a straight line yields null, so this face is
                    // skipped.
                    if (line2 == null) continue;

                    // Math.PI / 2 is a 90 degree turn about the edge's line.
                    matrixRot = Matrix.CreateRotation(line2, Math.PI / 2);
                    if (cpr_mat == Matrix.Identity)
                    {
                        comp.Master.Transform(matrixRot);
                    }
                    // With placement P, the master is moved by P inverse, turned, then moved back
                    // by P; when P is identity this reduces to the single rotation above.
                    if (cpr_mat != Matrix.Identity)
                    {
                        comp.Master.Transform(cpr_mat.Inverse);
                        comp.Master.Transform(matrixRot);
                        comp.Master.Transform(cpr_mat);
                    }


                }
                // With no secondary edge or curve, the axis is the body's principal X direction
                // through its mass-properties origin; the single & evaluates both null tests.
                if (edge == null & curve == null)
                {
                    body = face.GetAncestor<IDesignBody>();
                    direction = body.MassProperties.PrincipleAxes.DirX;
                    Point point2 = body.MassProperties.PrincipleAxes.Origin;
                    Line line2 = Line.Create(point2, direction);
                    matrixRot = Matrix.CreateRotation(line2, Math.PI / 2);

                    comp.Master.Transform(matrixRot);
                }
                // A straight curve gives the axis, and the turn is applied directly whether or not
                // the placement is identity.
                if (curve != null)
                {
                    body = face.GetAncestor<IDesignBody>();
                    Line line2 = curve.Shape.GetGeometry<Line>();
                    if (line2 == null) continue;

                    matrixRot = Matrix.CreateRotation(line2, Math.PI / 2);
                    if (cpr_mat == Matrix.Identity)
                    {
                        comp.Master.Transform(matrixRot);
                    }
                    if (cpr_mat != Matrix.Identity)
                    {
                        comp.Master.Transform(matrixRot);
                    }

                }

            }





        }
        /// <summary>
        /// Returns an empty array instead of null when no window is active.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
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
