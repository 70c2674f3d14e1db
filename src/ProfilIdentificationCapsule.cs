/*
 * Runs the profile identification script stored under the user's personal folder. OnUpdate enables
 * the command for specific license return codes only, and OnExecute starts the script when a
 * window is active.
 */
using System.Drawing;
using System.IO;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Windows.Forms;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    class ProfilIdentificationCapsule : CommandCapsule
    {

        public const string CommandName = "Weldments_v25r1.ProfilIdentification";
        public ProfilIdentificationCapsule()
          : base(CommandName, Resources.ProfilIdentificationText, Resources.ProfilIdentificationImage, Resources.ProfilIdentificationHint)
        {

        }

        protected override void OnInitialize(Command command)
        {
            // Disabled until OnUpdate has checked the license.
            command.IsEnabled = false;


        }
        protected override void OnUpdate(Command command)
        {

            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData(@"PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId(@"PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();

                // Return codes 0, 20, 21 and 22 enable the command. The trial state is not checked
                // here, unlike the other licensed commands.
                if ((isLicenseGenuine == 0) || (isLicenseGenuine == 20) || (isLicenseGenuine == 21) || (isLicenseGenuine == 22))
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
            catch (LexActivatorException exception)
            {
                var message = "Error code: " + exception.Code + " Error message: " + exception.Message;
                // On an exception the message box is shown and IsEnabled stays false.
                MessageBox.Show(message);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            ProfilIdentification();
        }

        static void ProfilIdentification()
        {
            // Get the Active Document
            Window window1 = Window.ActiveWindow;
            if (window1 == null)
                return;

            // The folderPerso setting is the root that the script path is built on.
            string folderPerso = Properties.Settings.Default.folderPerso;

            // The path is the folderPerso setting, then "/profil_standard/script/", then
            // "Identification.scscript". The script runs through PythonRunner.
            PythonRunner.RunPythonFile(Path.Combine(folderPerso + "/profil_standard/script/", "Identification.scscript"));


        }
    }
}
