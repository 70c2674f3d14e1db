/*
 * Marks faces in the current selection by writing the text attribute "ref" with the value "oui" on
 * each face's Master, then clears the selection. OnUpdate gates the command twice: a LexActivator
 * license or trial check must return LA_OK, and the active window must hold exactly two selected
 * objects. OnExecute trusts that gate, walks the selection, and skips anything that is not an
 * IDesignFace. The SelectedFace property reads faces from the active window's selection, and
 * returns an empty array when no window is open.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    class AddJunctionRefFaceCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier passed to the base constructor; it shares its prefix with the other
        /// Weldments_v25r1 commands invoked by name elsewhere.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.AddJunctionRefFace";

        /// <summary>
        /// The base receives the name, the display text, the image and the hint, all from the
        /// project resources.
        /// </summary>
        public AddJunctionRefFaceCapsule()
            : base(
                CommandName,
                global::SpaceClaim.Api.V22.Examples.Properties.Resources.BiseauText,
                global::SpaceClaim.Api.V22.Examples.Properties.Resources.JunctionTypeBiseau,
                global::SpaceClaim.Api.V22.Examples.Properties.Resources.AddBiseauHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled so nothing can run before the first OnUpdate has checked the license
            // and the selection.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Disabled is the default, so every path that does not reach the enabling assignment
            // leaves the command off, including a LexActivatorException.
            command.IsEnabled = false;
            try
            {
                // Product data and id are set again on each update, before either genuineness
                // query.
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                var IsGenuine_ = Cryptlex.LexActivator.IsLicenseGenuine();
                var IsTrialGenuineResult = Cryptlex.LexActivator.IsTrialGenuine();
                // Either a genuine license or a genuine trial is enough to enable the command.
                if (IsGenuine_ == Cryptlex.LexActivator.LA_OK || IsTrialGenuineResult == Cryptlex.LexActivator.LA_OK)
                {
                    string message = "License is activated: " + IsGenuine_;
                    // Exactly two selected objects of any kind are required here; OnExecute
                    // filters out non-faces later.
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count == 2;
                }
                else
                {
                    string message = "License is not activated: " + IsGenuine_;
                    command.IsEnabled = false;
                }
            }
            catch (Cryptlex.LexActivatorException ex)
            {
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                // The error code and message are shown to the user, and the command stays
                // disabled.
                MessageBox.Show(message); 
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Window and part are taken as non-null because OnUpdate only enables the command when
            // an active window exists.
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            System.Diagnostics.Debug.Assert(part != null, "part != null");

            ICollection<IDocObject> selectionSet = window.ActiveContext.Selection;
            List<IDocObject> listFacesSelected = new List<IDocObject>();

            foreach (IDocObject obj in selectionSet)
            {
                IDesignFace face = obj as IDesignFace;
                if (face == null)
                    continue;
                // The attribute is set on the Master, not on the selected occurrence.
                face.Master.SetTextAttribute("ref", "oui");;
            }
            // Clearing the selection drops its count to zero, so OnUpdate disables the command
            // until two objects are selected again.
            Window.ActiveWindow.ActiveContext.Selection=null;
        }

        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                // An empty array rather than null lets callers iterate without a null check.
                return new IDesignFace[] { };
            }
        }
    }
}
