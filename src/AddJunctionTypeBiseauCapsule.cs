/*
 * Tags two picked faces as a Biseau junction pair for a weldments add-in running inside
 * SpaceClaim. OnUpdate enables the command only while a Cryptlex license or trial reports genuine
 * and exactly two objects are selected. OnExecute relies on that count when it takes the first and
 * second selected items by index. It runs another command by name and reads a JunctionType
 * property from the first face's component. It then writes text attributes onto both face masters,
 * which JunctionMasterDroitCapsule later reads back.
 */
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Windows;
using System.Windows.Forms;
using IConnection = SpaceClaim.Api.V22.IConnection;
using Matrix = SpaceClaim.Api.V22.Geometry.Matrix;
using Box = SpaceClaim.Api.V22.Geometry.Box;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    internal class AddJunctionTypeBiseauCapsule : CommandCapsule
    {
        // a unique name as a string
        public const string CommandName = "Weldments_v25r1.AddJunctionTypeBiseau";

        // a constructor
        public AddJunctionTypeBiseauCapsule() : base(
        "Weldments_v25r1.AddJunctionTypeBiseau",
        Resources.BiseauText,
        Properties.Resources.small,
        Resources.AddBiseauHint)
        { }
        protected override void OnInitialize(Command command)
        {
            // set up command
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            // Disabled first, so a failed license check or a thrown LexActivatorException leaves
            // the command greyed out.
            command.IsEnabled = false;
            try
            {
                // Set Product Data
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                // Set Product Id
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                // Check if license is genuine or in grace period.
                int isLicense = Cryptlex.LexActivator.IsLicenseGenuine();
                int isTrial = Cryptlex.LexActivator.IsTrialGenuine();
                // Either a genuine license or a genuine trial is enough. Beyond that, the command
                // needs an active window and exactly two selected objects.
                if (isLicense == LexActivator.LA_OK || isTrial == LexActivator.LA_OK)
                {
                    //Weldments Command
                    string text = "License is activated: " + isLicense;
                    // set up command
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;
                }
                else
                {
                    string text = "License is not activated: " + isLicense;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                // On a licensing error, the code and message are shown in a message box and
                // IsEnabled stays false.
                string text = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(text);
            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            Debug.Assert(part != null, "part != null");

            // ICollection has no indexer, so the selection is copied into a list to reach the
            // first and second items by position.
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            List<IDocObject> selection2 = new List<IDocObject>();
            foreach (IDocObject item in selection)
            {
                selection2.Add(item);
            }
            IDesignFace selected1 = selection2[0] as IDesignFace;
            IDesignFace selected2 = selection2[1] as IDesignFace;
            // If either selected object is not a design face, nothing is tagged and the selection
            // is left as it is.
            if (selected1 == null || selected2 == null)
                return;
            IComponent occ1 = selected1.GetAncestor<IComponent>();
            IComponent occ2 = selected2.GetAncestor<IComponent>();
            // The JunctionType property is read only after this named command has run, and only
            // from the first face's component. When that component or property is missing,
            // junctionT stays empty.
            SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.IdentifyProfilJunction");
            string junctionT = "";
            if (occ1 != null && occ1.Content.Master.CustomProperties.ContainsKey("JunctionType")){
                junctionT = occ1.Content.Master.CustomProperties["JunctionType"].Value.ToString();
            }
            // Both faces receive the same three attributes, including the first face's profile.
            // facetoconnect set to oui makes a face a candidate in JunctionMasterDroitCapsule's
            // face search, and profil and coupe choose which command it runs.
            selected1.Master.SetTextAttribute("facetoconnect", "oui");
            selected1.Master.SetTextAttribute("profil", junctionT);
            selected1.Master.SetTextAttribute("coupe","Biseau");
            selected2.Master.SetTextAttribute("facetoconnect", "oui");
            selected2.Master.SetTextAttribute("profil", junctionT);
            selected2.Master.SetTextAttribute("coupe", "Biseau");
            // Clearing the selection disables the command at its next update, because OnUpdate
            // requires exactly two selected objects.
            Window.ActiveWindow.ActiveContext.Selection = null;
        }

        /// <summary>
        /// Returns the active window's selected design faces, or an empty array when no window is
        /// active.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null) { return window.ActiveContext.GetSelection<IDesignFace>(); }
                return new IDesignFace[0];
            }
        }
    }
}
