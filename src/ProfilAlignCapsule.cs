/*
 * Adds a licence-gated command that turns the component holding one selected face so it lines up
 * with a second selected face. It does this by running a one-line Move.OrientTo script. OnUpdate
 * configures LexActivator and checks the licence and trial on every refresh, then enables the
 * command only when exactly two design faces are selected. OnExecute calls ProfilAlign, which
 * copies the selected design faces into a list and writes it back as the active selection. The script then
 * reads that selection both by index and through Selection.GetActive, so the two views must name
 * the same items in the same order.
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
    /// This capsule implements a command named ProfilAlign. It is available in the Ribbon UI,
    /// the SpaceClaim command finder, and the toolbar customization dialog.
    /// </summary>
    class ProfilAlignCapsule : CommandCapsule
    {
        /// <summary>
        /// Command name the host uses to find this command; it shares its prefix with the other
        /// profile commands.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ProfilAlign";

        /// <summary>
        /// Create an Instance of the ProfilAlign command.
        /// </summary>
        public ProfilAlignCapsule()
            : base(CommandName,
            Resources.ProfilAlignText, Resources.ProfilAlignImage, Resources.ProfilAlignHint)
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
            // Disabled at startup until OnUpdate has checked the licence and the selection.
            command.IsEnabled = false;
        }

        /// <summary>
        /// Put any update code for your command here.  
        /// This event handler is called a lot, for more information look at SpaceClaim.Api.V22.Command.
        /// </summary>
        /// <param name="command">The Command for this update.</param>
        protected override void OnUpdate(Command command)
        {
            // Every path that doesn't reach the enabling line, including the catch below, leaves
            // the command off because of this reset.
            command.IsEnabled = false;
            try
            {
                const string machineCode = "PRODUCT_ID_PLACEHOLDER";

                const string lexProductData = "PRODUCT_DATA_PLACEHOLDER";
                LexActivator.SetProductData(lexProductData);
                // LA_USER keeps activation data for the current Windows user; both settings come
                // before the checks below.
                LexActivator.SetProductId(machineCode, LexActivator.PermissionFlags.LA_USER);

                int ret = LexActivator.IsLicenseGenuine();
                int ret1 = LexActivator.IsTrialGenuine();

                // A genuine full licence or trial is required. After that the command is enabled
                // only with exactly two design faces selected, so three faces or a face plus an
                // edge keep it disabled.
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
                // The numeric code and message from the activation library are shown, and the
                // command stays disabled.
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(message);
                // Gérer l'exception éventuelle
            }
            
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // The command context and button rectangle are ignored; ProfilAlign does the work.
            ProfilAlign();
        }

        private static void ProfilAlign()
        {
            Window window = Window.ActiveWindow;
            // Without an active window there is nothing selected, so the command returns.
            if (window == null) return;

            Document doc = Window.ActiveWindow.Document;
            Part mainPart = doc.MainPart;

            // Première étape : sélection des deux faces
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            // The design faces of the selection are copied into a list in enumeration order; index 0 becomes the item
            // whose component moves and index 1 the target it is oriented to.
            List<IDocObject> selectedFaces = new List<IDocObject>();
            foreach (IDocObject item in selection)
            {
                if (item is IDesignFace)
                    selectedFaces.Add(item);
            }
            // Taking index 1 needs two items; OnUpdate's count of exactly two design faces keeps
            // the command from running with fewer.
            IDesignFace face1 = selectedFaces[0] as IDesignFace;
            IDesignFace face2 = selectedFaces[1] as IDesignFace;
            // Setting this list as the active selection lets the script's Selection[0],
            // Selection[1] and Selection.GetActive() all refer to these same items.
            Window.ActiveWindow.ActiveContext.Selection = selectedFaces;
            // Gets or creates the host's script environment so the command line runs with the
            // scripting names in scope.
            ScriptEnvironment scriptEnv = ScriptEnvironment.GetOrCreate(false);
            // Item 0 is converted to its component, so the whole component moves. The frame's
            // origin is the anchor point of that component. Its direction is the normal of the
            // first design face in the active selection, evaluated at parameters 0.5, 0.5, with an
            // arbitrary perpendicular of that normal as the second direction. HandleAxis.X picks
            // which frame axis is aligned, with default MoveOptions.
            bool success = scriptEnv.RunCommand("result = Move.OrientTo(Selection.Create(Window.ActiveWindow.ActiveContext.Selection[0]).ConvertToComponents(),  Selection.Create(Window.ActiveWindow.ActiveContext.Selection[1]), Frame.Create(Move.GetAnchorPoint(Selection.Create(Selection.GetActive().Items[0]).ConvertToComponents()), Selection.GetActive().GetItems[IDesignFace]()[0].GetFaceNormal(0.5,0.5),  Selection.GetActive().GetItems[IDesignFace]()[0].GetFaceNormal(0.5,0.5).ArbitraryPerpendicular), HandleAxis.X, MoveOptions())");

        }

        // Make a collection containing the selected IDesignFaces.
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
