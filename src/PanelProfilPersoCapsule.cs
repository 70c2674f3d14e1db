/*
 * Adds a toolbar toggle that shows or hides a panel tab holding a ProfilPersoPanel. The toggle is
 * enabled only while LexActivator reports a genuine licence or trial. OnUpdate sets the product
 * data and product ID before it asks for the licence and trial status, so those two calls must
 * stay ahead of the queries. OnExecute reads the command's checked state to choose between closing
 * every tab bound to this command and creating one when none exists.
 */
#region Using directives

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Geometry;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Color = System.Drawing.Color;
using SpaceClaim.Api.V22.Examples;
using SpaceClaim.Api.V22.Annotations;
using SpaceClaim.Api.V22.Scripting;
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Security.Cryptography;
using Cryptlex;
using SpaceClaim.Api.V22.MenusAndToolbars;
using SpaceClaim.AddInLibrary;
using SpaceClaim.Api.V22.Examples.UI_Extensions;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    class PanelProfilPersoCapsule : CommandCapsule
    {
        #region Constructor

        /// <summary>
        /// Name the host registers this command under; OnExecute passes it to Command.GetCommand,
        /// so the tabs it counts, closes and creates all belong to this same command.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.PanelProfilPerso";
        /// <summary>
        /// Create a new instance of PanelProfilPersoCapsule
        /// </summary>
        public PanelProfilPersoCapsule() : base(CommandName, Properties.Resources.PanelProfilPersoText, Properties.Resources.PanelProfilPerso, Properties.Resources.PanelProfilPersoHint) { }

       

        #endregion

        #region Update override
        /// <summary>
        /// Update any visible properties of the command button
        /// </summary>
        /// <param name="command"></param>
        protected override void OnUpdate(Command command)
        {
            // Starting disabled means any path that skips an explicit enable keeps the button
            // unusable, including a LexActivator exception caught below.
            command.IsEnabled = false; // Disable the command by default

            try
            {
                // Set the Product Access Token
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                // Set the Release Version GUID - This is mandatory
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                // Function to enforce the genuine validation in the application
                var lexLicenseStatus = LexActivator.IsLicenseGenuine();
                // Both statuses are read so that a genuine trial is enough on its own: a licence
                // status that is non-zero with a trial status of 0 still enables the command.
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
                    // Reached only when both statuses are non-zero, because the first branch
                    // already takes every case where either of them is 0.
                    string obtainedLexLicenseStatus = "License is not activated: " + lexLicenseStatus;
                    command.IsEnabled = false; //Disable the command
                }
                #endregion
            }
            catch (LexActivatorException ex)
            {
                // Any LexActivator failure ends here with the command still disabled, and its code
                // and message are shown in a dialog each time an update raises it.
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
            
            // The state is read once, before either branch runs. The first branch sets IsChecked
            // to false, so re-reading the property for the second test would reopen the panel
            // straight after closing it.
            bool isChecked = command.IsChecked;
            if ( isChecked)

            {

                command.IsChecked = false;
                // Counts the tabs bound to this command; when none are open the close step is
                // skipped and only the checked flag changes.
                var count = PanelTab.GetTabs(Command.GetCommand(CommandName)).Count;
                if (count >= 1)
                {
                    var areas = PanelTab.GetTabs(Command.GetCommand(CommandName));

                    // Every tab found is closed, not just the first, so no tab bound to this
                    // command stays open after unchecking.
                    foreach (var area in areas)
                    {
                        area.Close();
                    }


                }
            }


            if (!isChecked)
            {
                command.IsChecked = true;
                var count = PanelTab.GetTabs(Command.GetCommand(CommandName)).Count;
                // Creating a tab only when the count is 0 stops a second tab from stacking on one
                // that is already open while the button shows unchecked.
                if (count == 0)
                {
                    // The new tab is bound to this command and placed with Panel.Profils, which
                    // lets the GetTabs lookup above find it when the toggle is next switched off.
                    PanelTab.Create(Command.GetCommand(CommandName), new ProfilPersoPanel(), Panel.Profils);
                }
                
            }
            
        }
        #endregion
    }
}
