using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// The class BomAllCapsule performs the  BOM All.
    /// </summary>
    /// It creates nomenclature and table over all products
    class BomAllCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.BomAll";
        public BomAllCapsule() : base(CommandName, Resources.BomAllText, Resources.ShowBom, Resources.BomAllHint){}

        /// <summary>
        /// Updates the button state. This verifies you're in a part.
        /// </summary>
        /// <param name="command"></param>
        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            
            // Assume false
            command.IsEnabled = false;

            try
            {
                // Set product information and data for floating license
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                // Check license status
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                if (isLicenseGenuine == 0 | isTrialGenuine == 0)
                {
                    // If in a part, enable
                    command.IsEnabled = (window != null) && (window.Scene is Part);
                }

            }
            catch (LexActivatorException ex)
            {

                // If error
                string errorMessage = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(errorMessage);

            }

        }

        /// <summary>
        /// Executes the BOM 
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Command.Execute("Weldments_v25r1.NomenclaturePartWeldmentC");
            Command.Execute("Weldments_v25r1.SheetMetalQty5");
        }
    }
}
