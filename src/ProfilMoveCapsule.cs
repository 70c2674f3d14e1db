/*
 * Adds a licence-gated command that moves the component holding the first of two selected faces up
 * to the second face. It does this by running a Move.UpTo script line in the host's script
 * environment. OnUpdate configures LexActivator on every refresh, checks the licence and trial,
 * and enables the command only when exactly two design faces are selected. OnExecute calls
 * ProfilMove, which copies the selected design faces into a list and writes it back as the active selection.
 * It then runs the script, which reads that selection by index. The SelectedFace property reads
 * the active window's selection fresh each time.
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
    /// This capsule implements a command named ProfilMove. It is available in the Ribbon UI,
    /// the SpaceClaim command finder, and the toolbar customization dialog.
    /// </summary>
    class ProfilMoveCapsule : CommandCapsule
    {
        /// <summary>
        /// The host identifies the command by this name; the suffix keeps it apart from the
        /// add-in's other profile commands.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilMove";

        /// <summary>
        /// Create an Instance of the ProfilMove command.
        /// </summary>
        public ProfilMoveCapsule()
            : base(CommandName,
            Resources.ProfilMoveUpToText, Resources.ProfilMoveUpToImage, Resources.ProfilMoveHint)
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
            // Off until the first OnUpdate has checked the licence and the selection.
            command.IsEnabled = false;
        }

        /// <summary>
        /// Put any update code for your command here.  
        /// This event handler is called a lot, for more information look at SpaceClaim.Api.V22.Command.
        /// </summary>
        /// <param name="command">The Command for this update.</param>
        protected override void OnUpdate(Command command)
        {
            // Resetting first means a failed check or a caught LexActivatorException leaves the
            // command disabled.
            command.IsEnabled = false;
            try
            {
                const string machineCode = "PRODUCT_ID_PLACEHOLDER";
                const string lexProductData = "PRODUCT_DATA_PLACEHOLDER";
                LexActivator.SetProductData(lexProductData);
                // The product data and product ID are set before the genuineness checks below,
                // which depend on them; LA_USER keeps activation data for the current Windows
                // user.
                LexActivator.SetProductId(machineCode, LexActivator.PermissionFlags.LA_USER);

                int ret = LexActivator.IsLicenseGenuine();
                int ret1 = LexActivator.IsTrialGenuine();

                // A genuine licence or a genuine trial passes. The command is then enabled only
                // when exactly two design faces are selected: one face, or two faces plus a third,
                // leaves it off.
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
                // The library's numeric code and message are shown to the user, and the command
                // stays disabled.
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(message);
                // Gérer l'exception éventuelle
            }
            
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // The context and button rectangle are unused; ProfilMove does the work.
            ProfilMove();
        }

        private static void ProfilMove()
        {
            Window window = Window.ActiveWindow;
            // Nothing can be moved without an active window, so the command returns.
            if (window == null) return;

            Document doc = Window.ActiveWindow.Document;

            Part mainPart = doc.MainPart;
            // Première étape : sélection des deux faces
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            // The design faces of the selection are copied into a list so they can be taken by index; the enumeration
            // order decides that item 0 moves and item 1 is the target.
            List<IDocObject> selectedFaces = new List<IDocObject>();
            foreach (IDocObject item in selection)
            {
                if (item is IDesignFace)
                    selectedFaces.Add(item);
            }

            // Reading index 1 needs two items; OnUpdate enables the command only with exactly two
            // design faces selected.
            IDesignFace face1 = selectedFaces[0] as IDesignFace;
            IDesignFace face2 = selectedFaces[1] as IDesignFace;


            // The list becomes the active selection, so the script's Selection[0] and Selection[1]
            // refer to these items.
            Window.ActiveWindow.ActiveContext.Selection = selectedFaces;

            // Gets the host's script environment, creating it if needed, so the command line runs
            // with the scripting names in scope.
            ScriptEnvironment scriptEnv = ScriptEnvironment.GetOrCreate(false);
            // Unlike ProfilFaceAlign, item 0 is converted to its component, so the whole component
            // moves up to item 1. The anchor point is still taken from the face selection of item
            // 0, and MoveOptions stays at its defaults.
            bool success = scriptEnv.RunCommand("result = Move.UpTo(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]).ConvertToComponents(), Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1]), Move.GetAnchorPoint(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0])), MoveOptions())");

        }

        // Make a collection containing the selected IDesignFaces.
        static ICollection<IDesignFace> SelectedFace
        {
            // Returns the primary selection filtered to design faces, or an empty array when no
            // window is open; OnUpdate needs exactly two.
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
