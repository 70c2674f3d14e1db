/*
 * Deletes empty layers by running the script statement Layers.DeleteEmpties through SpaceClaim's
 * script environment. OnUpdate enables the command whenever a LexActivator license or trial check
 * returns LA_OK, and no selection is required.
 */
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;

namespace SpaceClaim.Api.V22.Examples
{
    internal class RemoveEmptyLayerCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.RemoveEmptyLayer";

        public RemoveEmptyLayerCapsule()
            : base(
            "Weldments_v25r1.RemoveEmptyLayer",
            Properties.Resources.RemoveEmptyLayerText,
            Properties.Resources.RemoveLayer,
            Properties.Resources.RemoveEmptyLayerHint)
        {

        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // The command is disabled before the check so that a failed query or an exception
            // leaves it off.
            command.IsEnabled = false;

            try
            {

                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int isTrialGenuine = Cryptlex.LexActivator.IsTrialGenuine();

                // A genuine license or trial is the only requirement here; unlike the cutting
                // commands, this one does not look at the selection.
                if (isLicenseGenuine == Cryptlex.LexStatusCodes.LA_OK || isTrialGenuine == Cryptlex.LexStatusCodes.LA_OK)
                {
                    string message = "License is activated: " + isLicenseGenuine;
                    command.IsEnabled = true;
                }
                else
                {
                    string message = "License is not activated: " + isLicenseGenuine;
                    command.IsEnabled = false;
                }

            }
            catch (Cryptlex.LexActivatorException exception)
            {
                // A licensing error appears in a message box, and the command stays disabled.
                string messageExceotion = "Error code: " + exception.Code + " Error message: " + exception.Message;
                System.Windows.Forms.MessageBox.Show(messageExceotion);
            }

        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Document doc = Window.ActiveWindow.Document;
            Window win = Window.ActiveWindow;
            Part part = win.Document.MainPart;

            // The deletion is done by a script statement that runs as text inside the script
            // environment, rather than through object API calls.
            var scriptEnv = SpaceClaim.Api.V22.Unsupported.ScriptEnvironment.GetOrCreate(false);
            bool success = scriptEnv.RunCommand("result = Layers.DeleteEmpties()");
        }
    }
}
