/*
 * Writes the Qty property only: the number of bodies of equal volume, on the part of the first
 * body's component, with no Occ/done property and no renaming. CalculQtyWithoutBreak already
 * does exactly this job, so the command hands on to it.
 */
using Cryptlex;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;

namespace SpaceClaim.Api.V22.Examples
{
    class WeldmentQtyPropCapsule : CommandCapsule
    {
        /// <summary>
        /// The configuration name of this command.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.WeldmentQtyProp";

        public WeldmentQtyPropCapsule()
            : base(CommandName, Properties.Resources.WeldmentQtyPropText,
            Properties.Resources.Identify, Properties.Resources.WeldmentQtyPropHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("<PRODUCT_DATA>");
                LexActivator.SetProductId("<PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                // check license
                if (isLicenseGenuine == LexStatusCodes.LA_OK | isTrialGenuine == LexStatusCodes.LA_OK)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            {
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            Command.Execute(CalculQtyWithoutBreakCapsule.CommandName);
        }
    }
}
