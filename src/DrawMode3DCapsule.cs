/*
 * Adds a command that, once licensed, runs the application command named "SetMode3D". OnInitialize
 * leaves it disabled. On each OnUpdate the command is disabled again and re-enabled only if the
 * LexActivator license check or the trial check returns 0. A LexActivatorException leaves it
 * disabled and shows its code and message in a dialog.
 */
namespace SpaceClaim.Api.V22.Examples
{
    using SpaceClaim.Api.V22.Extensibility;
    using SpaceClaim.Api.V22.IO;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using SpaceClaim.Api.V22.Geometry;
    using SpaceClaim.Api.V22.Display;
    // Reference the LexActivator Namespace.
    using Cryptlex;

    internal class DrawMode3DCapsule : CommandCapsule
{
    public const string CommandName = "Weldments_v25r1.DrawMode3D";

    public DrawMode3DCapsule()
        : base(
            DrawMode3DCapsule.CommandName,
            Properties.Resources.DrawMode3DText,
            Properties.Resources.Identify,
            Properties.Resources.DrawMode3DHint)
    {
    }

        protected override void OnInitialize(Command command)
        {
            // Disabled at creation so it cannot run before OnUpdate has checked the license.
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            // Reset before the check so a thrown LexActivatorException cannot leave the flag from
            // an earlier update set.
            command.IsEnabled = false;

            try
            {
                // Set Product Data.
                // Pass RSA_SIGN_DATA_FROM_ACTIVATION() string as parameter.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                // Set Product Id.
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                // Check License.
                Int32 licenseGenuine = LexActivator.IsLicenseGenuine();
                // The trial check runs even when the license check already returned 0, and a 0
                // from either enables the command.
                Int32 trialGenuine = LexActivator.IsTrialGenuine();
                // Successful validation.
                if (licenseGenuine == 0 || trialGenuine == 0)
                {
                    String validationResult = "License is activated: " + licenseGenuine.ToString();
                        command.IsEnabled = true;
                }
                else
                {
                    String validationResult = "License is not activated: " + licenseGenuine.ToString();
                    command.IsEnabled = false;
                }
            }
            // Display Error message.
            catch (LexActivatorException ex)
            {
                // Only LexActivatorException is handled, and the dialog shows again on each update
                // where the check throws.
                String error = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(error);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            DrawMode3D();
        }

        private static void DrawMode3D()
        {
            // Runs the built-in command by name; all of the mode switch is done by that command.
            Command.Execute("SetMode3D");
        }
    }
}
