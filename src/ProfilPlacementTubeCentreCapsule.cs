/*
 * Applies to each selected component the inverse of its master's placement matrix through
 * ITransformable.Transform. OnUpdate enables the command only when the license checks pass and
 * exactly one component is selected; OnExecute then runs ProfilMove on the current selection of
 * the active window.
 */
#region Using directives

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Collections.Generic;
using System.Windows.Forms;

using SpaceClaim.Api.V22.Modeler;

using SpaceClaim.Api.V22.Geometry;
using Cryptlex;

using Point = SpaceClaim.Api.V22.Geometry.Point;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// This capsule contains a command that undoes the placement of the selected components.
    /// </summary>

    class ProfilPlacementTubeCentreCapsule : CommandCapsule
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilPlacementTubeCentre";
        /// <summary>
        /// Constructs the capsule.
        /// </summary>
        /// 

        public ProfilPlacementTubeCentreCapsule() : base(CommandName,
                                          Resources.ProfilPlacementCentreText,
                                          Resources.PlacementProfilTubeCentre,
                                          Resources.ProfilPlacementCentreHint)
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
            // Disabled first, so a LexActivatorException leaves the command off after its message
            // box is shown.
            command.IsEnabled = false;
            try 
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                var isLicenseGenuine = LexActivator.IsLicenseGenuine();
                var isGeniune = LexActivator.IsTrialGenuine();

                // A zero result from either the license check or the trial check counts as a pass;
                // otherwise the command stays disabled.
                if (isLicenseGenuine == 0 || isGeniune == 0)
                {

                    string dw = "License is activated: " + isLicenseGenuine;
                    // On top of a passing license, exactly one component must be selected.
                    command.IsEnabled = SelectedComponent.Count == 1;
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
            ProfilMove();
        }
        static void ProfilMove()
        {
           Window window = Window.ActiveWindow;
            if (window is null)
                return;
            Document doc = Window.ActiveWindow.Document;
            Part part = doc.MainPart;
            // Iterates the SelectedComponent property, which would give an empty array with no
            // window; the early return above already covers that case.
            foreach (IComponent dc in SelectedComponent)
            {
                if (dc is null) continue;
                // The placement is read from the master; for a placement translating by 100 units
                // along X, its inverse translates by 100 units along -X, and that inverse is what
                // the component receives.
                SpaceClaim.Api.V22.Geometry.Matrix ma = dc.Master.Placement;
                ((ITransformable)dc).Transform(ma.Inverse);
            }
            
        }
        /// <summary>
        /// Selected faces in the active window, or an empty array when no window is open.
        /// </summary>
        static System.Collections.Generic.ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }
        }
        /// <summary>
        /// Selected components in the active window, or an empty array when no window is open, so
        /// Count and foreach work without a null check.
        /// </summary>
        static System.Collections.Generic.ICollection<IComponent> SelectedComponent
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
