/*
 * Runs two other Weldments commands by name, one after the other. The first is
 * NomenclaturePartWeldmentC_Identification and the second is SheetMetalQty5. OnUpdate enables the
 * command only when the LexActivator license or trial check returns LA_OK and the active window's
 * scene is a Part. A LexActivatorException is reported in a message box and leaves the command
 * disabled.
 */
using System.Windows.Forms;


using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;

namespace SpaceClaim.Api.V22.Examples
{
    class BomAllImportedCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.BomAllImported";


        public BomAllImportedCapsule()
            : base(
                CommandName,
                global::SpaceClaim.Api.V22.Examples.Properties.Resources.BomAllImportedText,
                global::SpaceClaim.Api.V22.Examples.Properties.Resources.ShowBom,
                global::SpaceClaim.Api.V22.Examples.Properties.Resources.BomAllImportedHint)
        { }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;

            // Disabled by default, so a failed check or an exception keeps it off.
            command.IsEnabled = false;
            try
            {
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                var IsGenuine_ = Cryptlex.LexActivator.IsLicenseGenuine();
                var IsTrialGenuineResult = Cryptlex.LexActivator.IsTrialGenuine();

                // Both results are already computed, so the non-short-circuit | gives the same
                // result as ||.
                if (IsGenuine_ == Cryptlex.LexActivator.LA_OK | IsTrialGenuineResult == Cryptlex.LexActivator.LA_OK)
                {
                    // A null window or a scene that is not a Part keeps the command disabled.
                    command.IsEnabled = window != null && window.Scene is Part;
                }
            }
            catch (Cryptlex.LexActivatorException ex)
            {
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(message); 
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            // Identification runs before the quantity command, and this order is kept on every
            // execution.
            Command.Execute("Weldments_v25r1.NomenclaturePartWeldmentC_Identification");
            Command.Execute("Weldments_v25r1.SheetMetalQty5");
        }
    }
}
