/*
 * Deletes every design curve under the active document's main part, including curves that
 * CopyEdges adds there. OnUpdate allows this only when the license or trial check passes.
 */
using System.Drawing;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Windows.Forms;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    class ProfilRemoveCurvesCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.ProfilRemoveCurves";
        public ProfilRemoveCurvesCapsule()
          : base(CommandName, Resources.ProfilRemoveCurvesText, Resources.ProfilRemoveCurves, Resources.ProfilRemoveCurvesHint)
        {

        }

        protected override void OnInitialize(Command command)
        {
            // Disabled until the license check in OnUpdate runs.
            command.IsEnabled = false;


        }

        protected override void OnUpdate(Command command)
        {
            // Disabled by default so a thrown license error leaves it off.
            command.IsEnabled = false;
    try
            {
                LexActivator.SetProductData(@"PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId(@"PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                // Either a genuine license or a genuine trial (code 0) enables the command.
                if (isLicenseGenuine == 0 || isTrialGenuine == 0)
                {
                    string message = "License is activated: " + isLicenseGenuine;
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
                var message = "Error code: " + exception.Code + " Error message: " + exception.Message;
                // The error is shown in a message box and the command stays disabled.
                MessageBox.Show(message);
            }
    }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            ProfilRemoveCurves();
        }

        static void ProfilRemoveCurves()
        {

            Window window1 = Window.ActiveWindow;
            // Without an active window there is no document to clear.
            if (window1 == null)
                return;

            var part = Window.ActiveWindow.Document.MainPart;
            // GetDescendants collects curves from the main part and the components below it, not
            // only loose curves at the top level.
            var curves = part.GetDescendants<IDesignCurve>();
            foreach ( var curve in curves) {
                // Every design curve found is deleted, whatever its layer or origin.
                curve.Delete();
            }



        }

       
    }
}
