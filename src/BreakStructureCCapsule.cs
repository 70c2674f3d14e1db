/*
 * Adds a licence-gated command that breaks the active document's structure into separate
 * components directly through the API instead of through a script. OnUpdate enables it only when
 * the licence or trial is genuine. OnExecute calls BreakStructure, which shows a warning and then,
 * for every design body found under the main part, creates a new part and component holding a copy
 * of that body's master shape. It finally deletes the main part's components and the bodies held
 * directly in it. Bodies are collected
 * before any new part is made, and deletion comes last so that every shape is copied while its
 * source still exists.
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
using System.Linq;

#endregion
namespace SpaceClaim.Api.V22.Examples
{
    class BreakStructureCCapsule : CommandCapsule
    {
        #region Constructor
        /// <summary>
        /// Registration key; it must stay distinct from the script-based break command, whose name
        /// differs only by a trailing C.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.BreakStructureC";
        /// <summary>
        /// Create a new instance of BreakStructureCCapsule
        /// </summary>
        public BreakStructureCCapsule() : base(
            CommandName, // The name of the command
            Properties.Resources.BreakStructureCText, // The display text for the command
            Properties.Resources.BreakStructureImage, // The display image
            Properties.Resources.BreakStructureCHint) // The status bar help text for the command
        { }
        #endregion

        #region Update override
        /// <summary>
        /// Update any visible properties of the command button
        /// </summary>
        /// <param name="command"></param>
        protected override void OnUpdate(Command command)
        {
            // Disabled by default, so only the licence branch below can enable this destructive
            // command.
            command.IsEnabled = false; // Disable the command by default

            try
            {
                // Set the Product Access Token
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                // Set the Release Version GUID - This is mandatory
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                // Function to enforce the genuine validation in the application
                var lexLicenseStatus = LexActivator.IsLicenseGenuine();
                // A genuine trial (status 0) enables the command even when the licence status is
                // non-zero.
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
                    // Reached only when both statuses are non-zero, which keeps the command
                    // disabled.
                    string obtainedLexLicenseStatus = "License is not activated: " + lexLicenseStatus;
                    command.IsEnabled = false; //Disable the command
                }
                #endregion
            }
            catch (LexActivatorException ex)
            {
                // LexActivator exceptions are reported in a dialog, and the command stays
                // disabled.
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
            // The body copying and the component deletion all happen inside BreakStructure.
            BreakStructure();
        }
        #endregion

        /// <summary>
        /// Needs an active window, since it works on that window's document and main part.
        /// </summary>
        private static void BreakStructure()
        {
            // Check if the active window is null
            if (Window.ActiveWindow == null) { return; }


            string relativePath = Properties.Settings.Default.folderPerso;
            
            // The dialog has only an OK button, so the code carries on to delete the components
            // whatever the user intends.
            System.Windows.Forms.MessageBox.Show(" Attention : Cette fonction supprime la structure afin de récupérer des corps");

            Document newDoc = Window.ActiveWindow.Document;
            Part part_2 = newDoc.MainPart;
            // GetDescendants searches the tree under the main part, so bodies nested inside
            // components are gathered along with any that sit directly in it.
            var Bodies_2 = ((DocObject)part_2).GetDescendants<IDesignBody>();

            // The component list is read before the loop below adds new components to the same
            // part.
            var composants = part_2.Components;
            foreach (IDesignBody BodyC in Bodies_2)
            {
                // Each body gets its own part named after the body, so two bodies with the same
                // name produce two parts with that same name.
                Part Pnew = Part.Create(newDoc, BodyC.Name);
                // Component.Create adds the new part to the main part as a component, which is
                // what makes each body a separate component.
                Component cnew = Component.Create(part_2, Pnew);
                // Uses a copy of the master body's shape so that the new body's geometry survives
                // the deletion of the original components below.
                Body shapeCopy = BodyC.Master.Shape.Copy();
                shapeCopy.Transform(BodyC.TransformToMaster.Inverse);
                DesignBody bt1 = DesignBody.Create(Pnew, BodyC.Name, shapeCopy);

            }
            // Runs only after every copy exists; deleting first would remove the source bodies
            // before their shapes had been copied.
            foreach (Component composant in composants)
            {
                ((DocObject)composant).Delete();
            }
            foreach (DesignBody corps in part_2.Bodies.ToList())
            {
                corps.Delete();
            }
        }



    }
}
