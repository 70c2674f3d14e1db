/*
 * Adds a licence-gated command that moves the first of two selected faces up to the second by
 * running a one-line Move.UpTo script in the host's script environment. On every refresh, OnUpdate
 * repeats the LexActivator product setup and the licence and trial checks, then enables the
 * command only when exactly two design faces are selected. OnExecute calls ProfilFaceAlign, which
 * copies the selected design faces into a list and writes it back as the active selection. It then
 * runs the script, which refers to that selection by position. The SelectedFace property reads the
 * active window's selection fresh on each call.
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
    /// This capsule implements a command named ProfilFaceAlign. It is available in the Ribbon UI,
    /// the SpaceClaim command finder, and the toolbar customization dialog.
    /// </summary>
    class ProfilFaceAlignCapsule : CommandCapsule
    {
        /// <summary>
        /// The host finds the command by this name; the suffix tells it apart from the add-in's
        /// other profile commands.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilFaceAlign";

        /// <summary>
        /// Create an Instance of the ProfilFaceAlign command.
        /// </summary>
        public ProfilFaceAlignCapsule()
            : base(CommandName,
            Resources.ProfilFaceAlignText, Resources.ProfilFaceAlignImage, Resources.ProfilFaceAlignHint)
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
            // The command stays disabled until OnUpdate has checked the licence and the selection.
            command.IsEnabled = false;
        }

        /// <summary>
        /// Put any update code for your command here.  
        /// This event handler is called a lot, for more information look at SpaceClaim.Api.V22.Command.
        /// </summary>
        /// <param name="command">The Command for this update.</param>
        protected override void OnUpdate(Command command)
        {
            // Starting from off means a caught exception or a failed check leaves the command
            // disabled.
            command.IsEnabled = false;
            try
            {
                const string machineCode = "PRODUCT_ID_PLACEHOLDER";

                const string lexProductData = "PRODUCT_DATA_PLACEHOLDER";
                LexActivator.SetProductData(lexProductData);
                // The product data and product ID must be set before the two genuineness checks
                // below, which read the product they configure.
                LexActivator.SetProductId(machineCode, LexActivator.PermissionFlags.LA_USER);

                int ret = LexActivator.IsLicenseGenuine();
                int ret1 = LexActivator.IsTrialGenuine();

                // A genuine licence or a genuine trial is enough. When enabled, the command also
                // needs exactly two design faces, so one or three faces leave it off.
                if (ret == LexActivator.LA_OK || ret1 == LexActivator.LA_OK)
                {
                    string debug = "License is activated: " + ret;
                    // Code à exécuter si la licence est valide
                    command.IsEnabled = SelectedFace.Count == 2;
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
                // The library's error code and message are shown to the user, and the command
                // stays disabled.
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(message);
                // Gérer l'exception éventuelle
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // The context and button rectangle are not used; all the work is in ProfilFaceAlign.
            ProfilFaceAlign();
        }

        private static void ProfilFaceAlign()
        {
            Window window = Window.ActiveWindow;
            // With no active window there is no selection to work on, so the command returns.
            if (window == null) return;

            // Première étape : sélection des deux faces
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            // The design faces of the selection are copied into a list so they can be taken by index. Its
            // enumeration order decides which item is moved (index 0) and which is the target
            // (index 1).
            List<IDocObject> selectedFaces = new List<IDocObject>();
            foreach (IDocObject item in selection)
            {
                if (item is IDesignFace)
                    selectedFaces.Add(item);
            }
            // Indexing needs at least two items; OnUpdate enables the command only when exactly
            // two design faces are selected.
            IDesignFace face1 = selectedFaces[0] as IDesignFace;
            IDesignFace face2 = selectedFaces[1] as IDesignFace;

            // Writing the list back makes the active selection hold the same items the script
            // reads as Selection[0] and Selection[1].
            Window.ActiveWindow.ActiveContext.Selection = selectedFaces;
            
            // Gets the host's script environment, creating it if needed, so the command line runs
            // with the SpaceClaim script names in scope.
            ScriptEnvironment scriptEnv = ScriptEnvironment.GetOrCreate(false);
            // Moves item 0 up to item 1, using the anchor point the host works out for item 0 and
            // default MoveOptions. Only the face itself is passed, not its component.
            bool success = scriptEnv.RunCommand("result = Move.UpTo(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]), Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1]), Move.GetAnchorPoint(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0])), MoveOptions())");
        }

        /// <summary>
        /// Primary selection filtered to design faces, or empty with no window open; OnUpdate needs
        /// exactly two.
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
    }
}
