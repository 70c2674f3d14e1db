/*
 * Registers a SpaceClaim command that returns each selected component to its unplaced position by
 * applying the inverse of its current placement. OnUpdate enables it only after a LexActivator
 * license or trial check succeeds and exactly one component is selected; OnExecute runs
 * ProfilMove.
 */
namespace SpaceClaim.Api.V22.Examples
{
    using System.Collections.Generic;
    using System.Drawing;
    using SpaceClaim.Api.V22.Extensibility;
    using SpaceClaim.Api.V22.Geometry;

    using SpaceClaim.Api.V22;
    using System.Windows.Forms;
    using Cryptlex;

    class ProfilPlacementCentreCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.ProfilPlacementCentre";


        public ProfilPlacementCentreCapsule()
            : base(
                ProfilPlacementCentreCapsule.CommandName, Properties.Resources.ProfilPlacementCentreText,
                Properties.Resources.PlacementProfilCentre, Properties.Resources.ProfilPlacementCentreHint)
        {

        }
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Reset so that an exception from the license calls leaves the command disabled.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int genuineLicense = LexActivator.IsLicenseGenuine();
                int genuineTrial = LexActivator.IsTrialGenuine();
                // A return of 0 (LA_OK) from either the license check or the trial check is enough
                // to enable the command.
                if (genuineLicense == 0 || genuineTrial == 0)
                {
                    command.IsEnabled = SelectedComponent.Count == 1;
                }
                else
                {
                    command.IsEnabled = false;
                }

            }
            catch (LexActivatorException ex)
            {
                // License errors are shown in a message box, and the command stays disabled.
                string msg = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(msg);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            ProfilMove();
        }

        /// <summary>
        /// Returns an empty array when no window is open, so OnUpdate can read Count without a null
        /// check.
        /// </summary>
        private static ICollection<IComponent> SelectedComponent
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                {
                    return window.ActiveContext.GetSelection<IComponent>();
                }
                return new IComponent[0];
            }


        }
        private static void ProfilMove()
        {
            Window window = Window.ActiveWindow;
            if (window == null)
            {
                return;
            }

            // Every selected component is processed, though the command is enabled only for one.
            ICollection<IComponent> selec = window.ActiveContext.GetSelection<IComponent>();
            foreach (IComponent selComp in selec)
            {
                if (selComp == null)
                    continue;
                Matrix matSelComp = selComp.Master.Placement;
                // Applying the inverse brings the placement back to identity. Repeated runs
                // therefore give the same result, and any offset left by the Bas or Haut placement
                // commands is removed.
                selComp.Transform(matSelComp.Inverse);
            }
        }
    }
}
