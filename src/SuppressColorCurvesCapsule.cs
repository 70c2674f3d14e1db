/*
 * Clears the colour of design curves by calling SetColor with null arguments. OnUpdate enables the
 * command whenever a window is open and a LexActivator license or trial check returns LA_OK. A
 * licensing exception is swallowed and leaves the command disabled. When items are selected, only
 * selected DesignCurve items are cleared; when the selection is empty, every curve in the main
 * part's Curves collection is cleared.
 */
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    class SuppressColorCurvesCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.SuppressColorCurves";

        public SuppressColorCurvesCapsule()
            : base(
            "Weldments_v25r1.SuppressColorCurves",
            Properties.Resources.SuppressColorText,
            Properties.Resources.SuppressColor,
            Properties.Resources.SuppressColorHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            Window win = Window.ActiveWindow;
            command.IsEnabled = false;
            try
            {
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = Cryptlex.LexActivator.IsLicenseGenuine();

                int isTrialGenuine = Cryptlex.LexActivator.IsTrialGenuine();

                if (isLicenseGenuine == Cryptlex.LexStatusCodes.LA_OK || isTrialGenuine == Cryptlex.LexStatusCodes.LA_OK)
                {
                    // No selection is required, because an empty selection means the command acts
                    // on all curves.
                    command.IsEnabled = win != null;
                }

            }
            catch (Cryptlex.LexActivatorException)
            {
            }

        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window win = Window.ActiveWindow;
            Document doc = win.Document;
            Part part = doc.MainPart;
            var selectionList = win.ActiveContext.Selection;

            if (selectionList.Count > 0)
            {
                foreach (var item in selectionList)
                {
                    // Items that are not a DesignCurve cast to null and are skipped, so selecting
                    // only faces or bodies changes nothing.
                    var dessinCourbe = item as DesignCurve;
                    if (dessinCourbe != null)
                        dessinCourbe.SetColor(null, null);
                }
            }

            // An empty selection falls back to the main part's own curves. Both branches test the
            // same count, so at most one of them runs.
            if (selectionList.Count == 0)
            {
                var Lcourbes = part.Curves;
                foreach (var item in Lcourbes)
                {
                    item.SetColor(null, null);
                }
            }
        }
    }
}
