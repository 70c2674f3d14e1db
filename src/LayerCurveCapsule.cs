/*
 * Moves every design curve found under the active document's main part onto one named layer and
 * then hides that layer. If the document does not yet have the layer, it is created in red first.
 * The command starts disabled and is enabled again on an update only when the LexActivator check
 * reports a genuine license or a genuine trial.
 */
using System.Collections.Generic;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    internal class LayerCurveCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.LayerCurve";

        public LayerCurveCapsule()
          : base(CommandName, Properties.Resources.LayerCurveText, Resources.LayerCurve, Properties.Resources.LayerCurveHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        /// <summary>
        /// OnUpdate sets the product data and id again on every call before asking for license
        /// state. IsEnabled is reset to false first, so an exception, or a status other than 0 from
        /// both checks, leaves the command disabled.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            //Cryptlex license -- set product key
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                int licringenuine = LexActivator.IsLicenseGenuine();
                int licringtrialgenuine = LexActivator.IsTrialGenuine();
                // Answer 0 mean OK. See https://cryptlex.com/docs/lexactivator-csharp/islicensegenuine
                if (licringenuine == 0 || licringtrialgenuine == 0)
                {
                    string message = "License is activated: " + licringenuine;
                    // A genuine license alone, or a genuine trial alone, is enough to enable the
                    // command.
                    command.IsEnabled = true;
                }
                else
                {
                    string message = "License is not activated: " + licringenuine;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                // On a LexActivator error the code and text are shown in a message box, and the
                // command keeps the disabled state set at the top of OnUpdate.
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(message);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            LayerCurve();
        }

        private static void LayerCurve()
        {
            Window window = Window.ActiveWindow;
            // With no window open the command does nothing; the part and document below are both
            // reached through the active window.
            if (window == null) return;
            Part part = Window.ActiveWindow.Document.MainPart;
            Document doc = window.Document;

            // GetDescendants gathers curves from the main part and the parts beneath it, not only
            // the curves placed directly on the main part.
            ICollection<IDesignCurve> curves = part.GetDescendants<IDesignCurve>();

            Layer layer_pogoname = doc.GetLayer(Resources.LayerCurveName);
            if (layer_pogoname == null) { layer_pogoname = Layer.Create(doc, Resources.LayerCurveName, System.Drawing.Color.Red); }
            if (layer_pogoname != null)
            {
                foreach (IDesignCurve curve in curves)
                {
                    // Only curves that are not yet on the layer are reassigned, so running the
                    // command again leaves curves that were already moved untouched.
                    if (curve.Layer != layer_pogoname)
                        {
                        curve.Layer = layer_pogoname;
                    }
                }
            }
            // The layer is hidden after the loop, so every curve just moved disappears from view
            // in one step.
            layer_pogoname.SetVisible(null, false);

        }
    }
}
