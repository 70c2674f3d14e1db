/*
 * Counts the identical parts, writes Qty/Occ/done and renames the components "qty<n>" when the
 * CB_qty_nameText setting asks for it. SheetMetalQty5 already does exactly this job, so the
 * command hands on to it.
 */
using System.Drawing;
using Cryptlex;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;

namespace SpaceClaim.Api.V22.Examples
{
    class WeldmentQtyNameCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.WeldmentQtyName";

        public WeldmentQtyNameCapsule()
            : base(CommandName, Resources.WeldmentQtyNameText, Resources.Identify,
                   Resources.WeldmentQtyNameHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
            {
            Cryptlex.LexActivator.SetProductData(@"YOUR_PRODUCT_DATA");

                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int is_licensed = LexActivator.IsLicenseGenuine();
                int is_trial = LexActivator.IsTrialGenuine();
                if (is_licensed==LexActivator.LA_OK || is_trial==LexActivator.LA_OK)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException ex)
            {
            }
        }

        protected override void OnExecute(
            Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Command.Execute(SheetMetalQty5Capsule.CommandName);
        }
    }
}
