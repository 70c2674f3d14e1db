/*
 * Adds a command that runs a script file shipped with the add-in, but only when a full licence or
 * a trial checks out and the selection fits. OnInitialize turns the command off at startup.
 * OnUpdate runs each time the host refreshes command state: it sets up LexActivator, checks the
 * licence and trial, then counts the primary and secondary selections. OnExecute calls
 * ProfilDecoupe, which builds the script path and hands it to PythonRunner. Both selection
 * properties read the active window afresh on every call and give an empty collection when no
 * window is open.
 */
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Selection;
using SpaceClaim.Api.V22.Examples.Properties;
using System.IO;
using System.Collections.Generic;
using SpaceClaim.Api.V22.Unsupported;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// This capsule implements a command named ProfilDecoupe. It is available in the Ribbon UI,
    /// the SpaceClaim command finder, and the toolbar customization dialog.
    /// </summary>
    class ProfilDecoupeCapsule : CommandCapsule
    {
        /// <summary>
        /// The host uses this name to find the command, and the shared prefix groups it with the
        /// add-in's other profile commands.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilDecoupe";

        /// <summary>
        /// Create an Instance of the ProfilDecoupe command.
        /// </summary>
        public ProfilDecoupeCapsule()
            : base(CommandName,
            Resources.ProfilDecoupeText, Resources.ProfilDecoupeImage, Resources.ProfilDecoupeHint)
        {
        }

        /// <summary>
        /// Put any initialization code for your command here.  
        /// This method is called once when SpaceClaim first starts. 
        /// The command may not be run yet, so the IsEnabled property is set to false by default.
        /// </summary>
        /// <param name="command">The Command for this initialization.</param>
        protected override void OnInitialize(Command command)
        {
            // The command starts disabled, so the button stays greyed until the first OnUpdate has
            // checked the licence and the selection.
            command.IsEnabled = false;
        }

        /// <summary>
        /// Put any update code for your command here.  
        /// This event handler is called a lot, for more information look at SpaceClaim.Api.V22.Command.
        /// </summary>
        /// <param name="command">The Command for this update.</param>
        protected override void OnUpdate(Command command)
        {
            // The command is reset to off first, so every path that doesn't reach the enabling
            // line, including a LexActivatorException caught below, leaves it disabled.
            command.IsEnabled = false;
            try
            {
                const string machineCode = "PRODUCT_ID_PLACEHOLDER";

                const string lexProductData = "PRODUCT_DATA_PLACEHOLDER";
                // Both product settings are applied on every refresh, before the two checks below
                // that rely on them.
                LexActivator.SetProductData(lexProductData);
                // LA_USER tells LexActivator to keep activation data for the current Windows user
                // rather than for all users of the machine.
                LexActivator.SetProductId(machineCode, LexActivator.PermissionFlags.LA_USER);

                // Both the full licence and the trial are checked each time, so activating or
                // losing a licence takes effect on the next refresh.
                int ret = LexActivator.IsLicenseGenuine();
                int ret1 = LexActivator.IsTrialGenuine();

                // Either check returning LA_OK is enough: a failed licence check with a genuine
                // trial still enables the command.
                if (ret == LexActivator.LA_OK || ret1 == LexActivator.LA_OK)
                {
                    // With a valid licence the command needs at least one face in the primary
                    // selection and exactly one item of any type in the secondary selection. For
                    // example, two faces plus one secondary item enable it, while one face with no
                    // secondary item does not.
                    string debug = "License is activated: " + ret;
                    // Code à exécuter si la licence est valide
                    command.IsEnabled = SelectedFace.Count >= 1 && SelectedAltFace.Count == 1;
                }
                else
                {
                    string debug = "License is not activated: " + ret;
                    command.IsEnabled = false;
                    // Code à exécuter si la licence n'est pas valide
                }
            }
            catch (LexActivatorException ex)
            {
                // The numeric status from the library is shown beside its text; the command stays
                // disabled because of the reset at the top.
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(message);
                // Gérer l'exception éventuelle
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // All the work happens in ProfilDecoupe; the context and button rectangle are not
            // used.
            ProfilDecoupe();
        }

        private static void ProfilDecoupe()
        {
            Window window = Window.ActiveWindow;
            // With no open window there is nothing to act on, so the command returns without
            // running anything.
            if (window == null) return;

            string fullText1 = @"C:\ProgramData\SpaceClaim\AddIns\QuasaTro\";
            string fullText2 = @"Weldments_v25r1";
            // The parts join into a fixed folder under ProgramData, ending in the add-in's folder
            // name and a zh-Hans subfolder; Path.Combine then adds the script file name.
            string filePath = fullText1 + fullText2 + @"\zh-Hans\";

            // Only the file path is passed; this class hands nothing else to the script.
            PythonRunner.RunPythonFile(Path.Combine(filePath, "ProfilDecoupe.scscript"));
        }

        /// <summary>
        /// Primary selection filtered to design faces; OnUpdate needs at least one.
        /// </summary>
        static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                else
                    return new IDesignFace[0];
            }
        }

        /// <summary>
        /// Secondary selection of any object type; the empty IDesignFace array still fits
        /// ICollection&lt;IDocObject&gt; through array covariance.
        /// </summary>
        static ICollection<IDocObject> SelectedAltFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.SecondarySelection;
                else
                    return new IDesignFace[0];
            }
        }
    }
}
