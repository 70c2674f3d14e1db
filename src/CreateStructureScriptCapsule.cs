/*
 * Adds a licence-gated command that runs a SpaceClaim script file from a fixed add-in folder.
 * OnUpdate configures LexActivator and enables the button only when the licence or the trial
 * checks out. OnExecute then calls BreakStructure, which here runs CreateStructureScript.scscript.
 * The script path is built from a fixed base folder, the version string and a language subfolder,
 * so the file has to be installed at exactly that place.
 */
#region Using directives

using System.Drawing;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Scripting;
using System.IO;
using SpaceClaim.Api.V22.Examples.UI_Extensions;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Extensibility.TaskAssistant;
using System;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Content;
using SpaceClaim.AddInLibrary;
using Label = System.Windows.Forms.Label;
using SpaceClaim.Api.V22.Geometry;
using System.Net.NetworkInformation;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Display.Heavyweight;
using Cryptlex;
using Color = System.Drawing.Color;
using ScScripting;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using SpaceClaim.Api.V22.MenusAndToolbars;
using SpaceClaim.Api.V22.Examples;
using SpaceClaim.Api.V22.Examples.ScriptingExtensions;

#endregion
namespace SpaceClaim.Api.V22.Examples
{
    class CreateStructureScriptCapsule : CommandCapsule
    {
        #region Constructor
        /// <summary>
        /// Registration key for this command; its prefix matches the version folder name that
        /// BreakStructure uses when it builds the script path.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.CreateStructureScript";
        /// <summary>
        /// Create a new instance of CreateStructureScriptCapsule
        /// </summary>
        public CreateStructureScriptCapsule() : base(
            CommandName, // The name of the command
            Properties.Resources.CreateStructureScriptText, // The display text for the command
            Properties.Resources.BreakStructureImage, // The display image
            Properties.Resources.CreateStructureScriptHint) // The status bar help text for the command
        { }
        #endregion

        #region Update override
        /// <summary>
        /// Update any visible properties of the command button
        /// </summary>
        /// <param name="command"></param>
        protected override void OnUpdate(Command command)
        {
            // Disabled unless the licence branch below switches it on; an exception in the licence
            // calls leaves it off.
            command.IsEnabled = false; // Disable the command by default

            try
            {
                // Set the Product Access Token
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                // Set the Release Version GUID - This is mandatory
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                // Function to enforce the genuine validation in the application
                var lexLicenseStatus = LexActivator.IsLicenseGenuine();
                // Either status equal to 0 enables the command, so a genuine trial without an
                // activated licence is enough.
                var lexTrialStatus = LexActivator.IsTrialGenuine();

                // Execute a command only if the license is activated - LA_OK
                // Please refer to LexActivator.LexStatusCodes for other possibile License Status

                #region Check LicenseCode

                if (lexLicenseStatus == 0 || lexTrialStatus == 0)
                {
                    string obtainedLexLicenseStatus = "License is activated: " + lexLicenseStatus;
                    command.IsEnabled = true; // Enable the command
                }
                else if (lexLicenseStatus != 0)
                {
                    // Only reached when the licence status and the trial status are both non-zero.
                    string obtainedLexLicenseStatus = "License is not activated: " + lexLicenseStatus;
                    command.IsEnabled = false; //Disable the command
                }
                #endregion
            }
            catch (LexActivatorException ex)
            {
                // LexActivator errors show their code and message in a dialog, and the command
                // stays disabled.
                string obtainedLexLicenseStatus = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(obtainedLexLicenseStatus); // A message bow contianing a API Lex Status obtained will show.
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
            // All work is delegated to BreakStructure, which does nothing when no window is
            // active.
            BreakStructure();
        }
        #endregion
        /// <summary>
        /// Builds the full script path and hands it to PythonRunner.RunPythonFile, so any change
        /// this command makes to the model comes from that script.
        /// </summary>
        private static void BreakStructure()
        {


            // Check if the active window is null
            if (Window.ActiveWindow == null) { return; }



            string apiPath = @"C:\ProgramData\SpaceClaim\AddIns\QuasaTro\";
            string version = "Weldments_v25r1";
            // Plain concatenation depends on apiPath ending in a separator. It adds the version
            // folder and the zh-Hans subfolder, giving base\Weldments_v25r1\zh-Hans\, and
            // Path.Combine then appends the script file name.
            string relativePath = apiPath + version + @"\zh-Hans\";


            // execute a script
            PythonRunner.RunPythonFile(Path.Combine(relativePath, "CreateStructureScript.scscript"));

        }
    }
}
