/*
 * Provides a command that rebuilds every design curve of the active document's main part and then
 * switches the window to 3D mode. OnUpdate enables the command only when a LexActivator license or
 * trial check passes and the active window is in Sketch mode. OnExecute hands off to
 * DrawMode3DCurves, which replaces each curve with a new copy of its shape before issuing the
 * SetMode3D command.
 */
using System.Drawing;
using System.Collections.Generic;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Cryptlex;
using Color = System.Drawing.Color;


namespace SpaceClaim.Api.V22.Examples
{
    class DrawMode3DCurvesCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.DrawMode3DCurves";
        public DrawMode3DCurvesCapsule()
            : base(CommandName,
                Properties.Resources.DrawMode3DCurvesText,
                Properties.Resources.DrawMode3D,
                Properties.Resources.DrawMode3DHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Starts disabled on each update, so an exception or a failed check below leaves the
            // command unavailable.
            command.IsEnabled = false;

            // Cryptlex
            try
            {
                int licenseStatus = 0;
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                licenseStatus = LexActivator.IsLicenseGenuine();
                int trialstatus = LexActivator.IsTrialGenuine();

                // A status of 0 from either check is enough, and the command is then enabled only
                // in Sketch mode.
                if (licenseStatus == 0 | trialstatus == 0)
                {
                    string message = "License is activated: " + licenseStatus;
                    if (Window.ActiveWindow != null && Window.ActiveWindow.InteractionMode == InteractionMode.Sketch)
                    {
                        command.IsEnabled = true;
                    }
                }
                else
                {
                    string message = "License is not activated: " + licenseStatus;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                // Library errors are shown in a message box, and the command stays disabled from
                // the reset above.
                string error = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(error);
            }

        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            DrawMode3DCurves();
        }
        private static void DrawMode3DCurves()
        {
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;

            // Collects curve objects across the part's hierarchy; the cast below skips any that
            // are not DesignCurve instances.
            ICollection<IDesignCurve> designCurves = part.GetDescendants<IDesignCurve>();
            foreach (IDesignCurve item in designCurves)
            {
                DesignCurve oldcurve = item as DesignCurve;
                if (oldcurve == null)
                    continue;
                // Each copy is created directly in the main part from the old shape before the
                // original is deleted, so the part keeps the same geometry as new objects.
                DesignCurve newcurve = DesignCurve.Create(part, oldcurve.Shape);
                oldcurve.Delete();
            }
            Command.Execute("SetMode3D");
        }
    }
}
