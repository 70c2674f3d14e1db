/*
 * Runs the body nomenclature script from the user's personal folder. OnUpdate enables it for a
 * matching license code or a genuine trial. The face selection helpers read the active window's
 * primary and secondary selections.
 */
using System.Drawing;
using System.IO;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Collections;
using System.Collections.Generic;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    class ProfilNomenclatureBodyCapsule : CommandCapsule
    {

        public const string CommandName = "Weldments_v25r1.ProfilNomenclatureBody";
        public ProfilNomenclatureBodyCapsule()
          : base(CommandName, Resources.ProfilNomenclatureBodyText, Resources.ProfilNomenclatureBodyImage, Resources.ProfilNomenclatureBodyHint)
        {

        }

        protected override void OnUpdate(Command command)
        {
            // Starts disabled, so the command stays disabled when the license call throws.
            command.IsEnabled = false;
    try
            {
                LexActivator.SetProductData(@"PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId(@"PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                // License codes 0, 20, 21 or 22 enable the command; otherwise a genuine trial
                // (code 0) is tried next.
                if ((isLicenseGenuine == 0) || (isLicenseGenuine == 20) || (isLicenseGenuine == 21) || (isLicenseGenuine == 22))
                {
                    string message1 = "License is activated: " + isLicenseGenuine;

                    command.IsEnabled = true;
                }

                else if (isTrialGenuine == 0)
                {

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
                // Here the error text is only built and not shown, so the command stays disabled
                // without a message box.
                var message = "Error code: " + exception.Code + " Error message: " + exception.Message;
            }
    }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            ProfilNomenclatureBody();
        }

        static void ProfilNomenclatureBody()
        {
            // Get the Active Document
            Window window1 = Window.ActiveWindow;
            if (window1 == null)
                return;

            string folderPerso = Properties.Settings.Default.folderPerso;

            // The script is "Nomenclature.scscript" in the profil_standard/script subfolder of
            // folderPerso.
            PythonRunner.RunPythonFile(Path.Combine(folderPerso + "/profil_standard/script/", "Nomenclature.scscript"));


        }



        /// <summary>
        /// Returns only the design faces in the active selection, or an empty array when no window
        /// is open.
        /// </summary>
        static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window1 = Window.ActiveWindow;
                if (window1 != null)
                    return window1.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }
        }

        /// <summary>
        /// Returns the secondary selection, which can hold any kind of document object, or an empty
        /// array without a window.
        /// </summary>
        static ICollection<IDocObject> SelectedAltFace
        {
            get
            {
                Window window1 = Window.ActiveWindow;
                if (window1 != null)
                    return window1.ActiveContext.SecondarySelection;
                return new IDesignFace[0];
            }
        }
    }
}
