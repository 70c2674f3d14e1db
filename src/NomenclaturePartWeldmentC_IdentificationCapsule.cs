/*
 * Defines a SpaceClaim command that is enabled only while the active window shows a Part and
 * LexActivator reports a genuine license or trial; executing it calls NomenclaturePartWeldmentC.
 */
using System.Drawing;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;

using Color = System.Drawing.Color;
using Application = SpaceClaim.Api.V22.Application;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    partial class NomenclaturePartWeldmentC_IdentificationCapsule : CommandCapsule
    {

        public const string CommandName = "Weldments_v25r1.NomenclaturePartWeldmentC_Identification";
        public NomenclaturePartWeldmentC_IdentificationCapsule()
            : base(CommandName, Resources.NomenclaturePartWeldmentText, Resources.ProfilNomenclaturePartImage,
            Resources.NomenclaturePartWeldmentHint) { }

        protected override void OnUpdate(Command command)  
        {
            Window mcd = Window.ActiveWindow;
            // Starts disabled so that a failed check, or a LexActivatorException that the catch
            // swallows, leaves the command unavailable.
            command.IsEnabled = false;
            try
            {

                // initialize the product
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                //Specify your product's GUID
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                // check license
                int ret = LexActivator.IsLicenseGenuine();

                // check trial
                int ret2 = LexActivator.IsTrialGenuine();

                // A result of zero from either check enables the command. Both checks run before
                // this test, so a genuine trial alone is enough even when the license check fails.
                if ((ret == 0) | (ret2 == 0))
                {
                    // legitimate license
                    command.IsEnabled = mcd != null && mcd.Scene is Part;
                }


            }
            catch (LexActivatorException)
            {
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Delegates all work to NomenclaturePartWeldmentC; the license check happens only in
            // OnUpdate, not here.
            NomenclaturePartWeldmentC();
        }

    }
}
