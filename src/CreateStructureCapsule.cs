/*
 * Adds a licence-gated command that runs CreateStructure.scscript, the script the quantity
 * commands (WeldmentQtySimple, SheetMetalQty5) run to put loose bodies into components. Like its
 * sibling CreateStructureScriptCapsule it hands the file to PythonRunner; the file is looked for
 * in the zh-Hans folder beside the add-in's assembly.
 */
#region Using directives

using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Extensibility;
using Cryptlex;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    class CreateStructureCapsule : CommandCapsule
    {
        #region Constructor
        /// <summary>
        /// Registration key for this command.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.CreateStructure";
        /// <summary>
        /// Create a new instance of CreateStructureCapsule
        /// </summary>
        public CreateStructureCapsule() : base(
            CommandName, // The name of the command
            Properties.Resources.CreateStructureText, // The display text for the command
            Properties.Resources.CreateStructureImage, // The display image
            Properties.Resources.CreateStructureHint) // The status bar help text for the command
        { }
        #endregion

        #region Update override
        /// <summary>
        /// Update any visible properties of the command button
        /// </summary>
        /// <param name="command"></param>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false; // Disable the command by default

            try
            {
                // Set the Product Access Token
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                // Set the Release Version GUID - This is mandatory
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                // Function to enforce the genuine validation in the application
                var lexLicenseStatus = LexActivator.IsLicenseGenuine();
                var lexTrialStatus = LexActivator.IsTrialGenuine();

                #region Check LicenseCode

                if (lexLicenseStatus == 0 || lexTrialStatus == 0)
                {
                    string obtainedLexLicenseStatus = "License is activated: " + lexLicenseStatus;
                    command.IsEnabled = true; // Enable the command
                }
                else if (lexLicenseStatus != 0)
                {
                    string obtainedLexLicenseStatus = "License is not activated: " + lexLicenseStatus;
                    command.IsEnabled = false; //Disable the command
                }
                #endregion
            }
            catch (LexActivatorException ex)
            {
                string obtainedLexLicenseStatus = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(obtainedLexLicenseStatus);
            }
        }
        #endregion

        #region Execute override
        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="command">The command being run</param>
        /// <param name="context">The execution context of the command</param>
        /// <param name="buttonRect">The rectangle of the control</param>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            CreateStructure();
        }
        #endregion

        /// <summary>
        /// Hands CreateStructure.scscript to PythonRunner.RunPythonFile.
        /// </summary>
        private static void CreateStructure()
        {
            if (Window.ActiveWindow == null) { return; }

            string relativePath = Path.Combine(Path.GetDirectoryName(typeof(Plugin).Assembly.Location), "zh-Hans");
            PythonRunner.RunPythonFile(Path.Combine(relativePath, "CreateStructure.scscript"));
        }
    }
}
