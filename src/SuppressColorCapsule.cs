/*
 * Removes assigned colours by calling SetColor with null arguments, either on selected bodies or
 * on the bodies that own selected faces. OnUpdate enables the command only when a window is open,
 * the selection is not empty and a LexActivator license or trial check returns LA_OK. A licensing
 * exception is swallowed and leaves the command disabled. OnExecute chooses what to clear from
 * each selected item's runtime type name.
 */
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    class SuppressColorCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.SuppressColor";

        public SuppressColorCapsule()
            : base(
            "Weldments_v25r1.SuppressColor",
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
                    // A null window keeps the command disabled, and the selection is read only
                    // after a successful license check.
                    command.IsEnabled = win != null && win.ActiveContext.Selection.Count != 0;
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
            var selectionList = win.ActiveContext.Selection;


            // These variables are reused for every item, and only the one matching the item's type
            // is assigned.
            IDesignBody dBody = null;
            DesignBody dBody2 = null;
            foreach (var item in selectionList)
            {

                // Types are matched by exact class name, so only these four names are handled and
                // any other selected item is ignored.
                if (item.GetType().Name == "DesignBody")
                {
                    // A DesignBody is cleared directly, while the general variant clears the
                    // colour on its Master body instead of on the selected object.
                    dBody2 = item as DesignBody;
                    dBody2.SetColor(null, null);
                }

                else if (item.GetType().Name == "DesignBodyGeneral")
                {
                    dBody = item as IDesignBody;
                    dBody.Master.SetColor(null, null);
                }
                else if (item.GetType().Name == "DesignFace")
                {
                    // A selected face clears the colour of its whole owning body's master, not of
                    // the face alone.
                    dBody = item.GetAncestor<IDesignBody>();
                    dBody.Master.SetColor(null, null);
                }
                else if (item.GetType().Name == "DesignFaceGeneral")
                {
                    dBody = item.GetAncestor<IDesignBody>();
                    dBody.Master.SetColor(null, null);
                }
            }


        }
    }
}
