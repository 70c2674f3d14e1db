/*
 * Adds a command that runs the application's built-in command named "Line". It stays disabled from
 * initialization until OnUpdate's LexActivator check returns 0 for either the license or the
 * trial. If that check throws a LexActivatorException, the command remains disabled and the error
 * code and message appear in a dialog.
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

    internal class DrawLineCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.DrawLine";

        public DrawLineCapsule()
            : base(
                DrawLineCapsule.CommandName,
                Properties.Resources.DrawLineText,
                Properties.Resources.DrawLine,
                Properties.Resources.DrawLineHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled so nothing can run before the first license check.
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            // Cleared before the check so that any path which never reaches a 0 result, including
            // a caught exception, leaves the command disabled.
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
                // Both results are fetched before the test, and either one equal to 0 is enough to
                // enable the command.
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
                // Exceptions other than LexActivatorException are not caught here and propagate
                // out of OnUpdate.
                String error = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(error);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            DrawLine();
        }

        private static void DrawLine()
        {
            // Hands off to the application's own command by name; this class creates no geometry
            // itself.
            Command.Execute("Line");
        }
    }
}
