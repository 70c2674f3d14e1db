/*
 * Turns the body that owns each selected face a quarter turn and marks its master with a text
 * attribute named "rotate" set to "True". The axis depends on the first secondary object: with no
 * edge and no curve it is a line along the X direction of the body's principal axes, otherwise the
 * line of the selected edge or curve. OnUpdate enables the command when the license checks pass, a
 * window is open and exactly one object of any kind is selected; OnExecute runs ProfilRotateDraw.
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
using System.IO;

using SpaceClaim.Api.V22.Modeler;

using SpaceClaim.Api.V22.Geometry;
using Cryptlex;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// This capsule contains a command that rotates the body of the selected face by a quarter turn,
    /// about its principal axis or about a secondarily selected edge or curve.
    /// </summary>

    class ProfilRotateDrawBodySelFaceCapsule : CommandCapsule
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilRotateDrawBodySelFace";
        /// <summary>
        /// Constructs the capsule.
        /// </summary>
        /// 

        public ProfilRotateDrawBodySelFaceCapsule() : base(CommandName,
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
        /// Enables the command when the license is valid and exactly one object is selected.
        /// </summary>
        /// <param name="command">The <see cref="Command"/> being updated.</param>

        protected override void OnUpdate(Command command)
        {
            // Disabled before the license calls so an exception leaves it off; the catch only
            // shows the error.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                var isLicenseGenuine = LexActivator.IsLicenseGenuine();
                var isGeniune = LexActivator.IsTrialGenuine();

                if (isLicenseGenuine == 0 || isGeniune == 0)
                {

                    string dw = "License is activated: " + isLicenseGenuine;
                    // Counts every selected object, not only faces, so a single selected body or
                    // edge also enables the command; the window null test comes first so the
                    // selection is read only when a window exists.
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 1 ;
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
            ICollection<IDocObject> bodySel = window.ActiveContext.Selection;
            IDesignEdge edgeSec = null;
            IDesignCurve curveSec = null;
            // Only the first secondary object is used; a cast that does not match leaves that
            // variable null.
            if (window.ActiveContext.SecondarySelection.Count()!=0)
            {
                ICollection<IDocObject> bodySelSec = window.ActiveContext.SecondarySelection;
                edgeSec = bodySelSec.ToArray()[0] as IDesignEdge;
                curveSec = bodySelSec.ToArray()[0] as IDesignCurve;
            }
            Direction dirX = Direction.DirX;
            Matrix matr = Matrix.Identity;
            IDesignBody dbod = null;

            // OfType keeps only faces, so other selected objects are passed over without error.
            foreach (IDesignFace df in bodySel.OfType<IDesignFace>())
            {
                IComponent compo = df.GetAncestor<IComponent>();
                SpaceClaim.Api.V22.Geometry.Matrix ma = compo != null ? compo.Master.Placement : Matrix.Identity;
                dbod = df.GetAncestor<IDesignBody>();
                // With nothing in the secondary selection, the body turns about a line through its
                // principal-axes origin along the X principal direction; & evaluates both null
                // tests and gives the same result as && here.
                if (edgeSec is null & curveSec is null)
                {
                    dbod = df.GetAncestor<IDesignBody>();
                    dirX = dbod.MassProperties.PrincipleAxes.DirX;
                    Point origin = dbod.MassProperties.PrincipleAxes.Origin;
                    Line line = Line.Create(origin, dirX);
                    matr = Matrix.CreateRotation(line, Math.PI / 2);
                    dbod.Transform(matr);
                    dbod.Master.SetTextAttribute("rotate", "True");
                }
                // The three branches are separate ifs, not else-ifs; the continue below, taken
                // when the curve is not a straight line, also skips the edge branch for this face.
                if (!(curveSec is null ))
                {
                    SpaceClaim.Api.V22.Geometry.Line line1 = curveSec.Master.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Line>();
                    if (line1 is null)
                        continue;
                    // A quarter turn: Math.PI / 2 radians, 90 degrees, about the curve's line.
                    matr = Matrix.CreateRotation(line1, Math.PI / 2);
                    dbod.Transform(matr);
                    dbod.Master.SetTextAttribute("rotate", "True");
                }
                
                // An edge axis must also be straight; a circular edge gives a null Line and the
                // face is skipped.
                if (!(edgeSec is null) )
                {
                    dbod = df.GetAncestor<IDesignBody>();
                    SpaceClaim.Api.V22.Geometry.Line line1 = edgeSec.Master.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Line>();
                    if (line1 is null)
                        continue;
                    
                    
                    matr = Matrix.CreateRotation(line1, Math.PI / 2);
                    dbod.Transform(matr);
                    // The attribute is set again on each rotation, so its value stays "True"
                    // however many times the body turns.
                    dbod.Master.SetTextAttribute("rotate", "True");
                }
            }
            
        }
        /// <summary>
        /// Selected components of the active window, or an empty array with no window;
        /// ProfilRotateDraw reads faces from the raw selection instead.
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
