/*
 * Adds a licence-gated command that runs the BreakStructure.scscript script from the add-in's
 * install folder. OnUpdate sets the LexActivator product data and ID first, then enables the
 * button only if the licence or the trial is genuine. OnExecute calls BreakStructure, which
 * returns early when no window is active and otherwise builds the script path and passes it to
 * PythonRunner.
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
    class BreakStructureScriptCapsule : CommandCapsule
    {
        #region Constructor
        /// <summary>
        /// Key the host registers this command under; it must not collide with the other commands,
        /// which share the same icon resource.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.BreakStructureScript";
        /// <summary>
        /// Create a new instance of BreakStructureScriptCapsule
        /// </summary>
        public BreakStructureScriptCapsule() : base(
            CommandName, // The name of the command
            Properties.Resources.BreakStructureText, // The display text for the command
            Properties.Resources.BreakStructureImage, // The display image
            Properties.Resources.BreakStructureHint) // The status bar help text for the command
        { }
        #endregion

        #region Update override
        /// <summary>
        /// Update any visible properties of the command button
        /// </summary>
        /// <param name="command"></param>
        protected override void OnUpdate(Command command)
        {
            // Defaulting to disabled means an exception or an unexpected status leaves the button
            // unusable.
            command.IsEnabled = false; // Disable the command by default

            try
            {
                // Set the Product Access Token
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                // Set the Release Version GUID - This is mandatory
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                // Function to enforce the genuine validation in the application
                var lexLicenseStatus = LexActivator.IsLicenseGenuine();
                // The trial check sits alongside the licence check so that either one returning 0
                // is enough to enable the command.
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
                    // The else branch runs only when both the licence and the trial statuses are
                    // non-zero, so the command stays disabled.
                    string obtainedLexLicenseStatus = "License is not activated: " + lexLicenseStatus;
                    command.IsEnabled = false; //Disable the command
                }
                #endregion
            }
            catch (LexActivatorException ex)
            {
                // Error details from LexActivator are shown to the user while the command keeps
                // the disabled state set at the top.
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
            // Licence state is decided in OnUpdate, not here; this method only runs the script
            // routine.
            BreakStructure();
        }
        #endregion
        
        /// <summary>
        /// Returns early with no active window; otherwise it runs BreakStructure.scscript from the
        /// same versioned folder that CreateStructureScriptCapsule uses.
        /// </summary>
        private static void BreakStructure()
        {
            


            // Check if the active window is null
            if (Window.ActiveWindow == null) { return; }
            


            string apiPath = @"C:\ProgramData\SpaceClaim\AddIns\QuasaTro\";
            string version = "Weldments_v25r1";
            // Builds base\Weldments_v25r1\zh-Hans\ by string joining, so apiPath must keep its
            // trailing backslash; the script file name is added by Path.Combine below.
            string relativePath = apiPath + version + @"\zh-Hans\";


            // execute a script
            PythonRunner.RunPythonFile(Path.Combine(relativePath, "BreakStructure.scscript"));
            
        }


    }
}
