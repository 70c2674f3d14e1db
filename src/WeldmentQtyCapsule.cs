/*
 * Counts the identical parts of the document and writes the counts as custom properties of the
 * components' parts, like its siblings WeldmentQtySimple and SheetMetalQty5 but without renaming
 * the components: the old done/Occ/Qty properties are deleted first; then, in each group of
 * bodies of the same layer, volume and principal moments of inertia
 * (WeldmentQtySymBodyCapsule.GroupBodies), every part gets Qty = the size of the group and
 * done = "ok", and every part after the first one also gets Occ = "True". Bodies that are not in
 * a component are not counted.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Cryptlex;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;

namespace SpaceClaim.Api.V22.Examples
{
    class WeldmentQtyCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.WeldmentQty";
        public WeldmentQtyCapsule()
            : base(
                   CommandName,// the unique name of the command
                   Resources.WeldmentQtyText, // The tab title
                   Resources.Identify, // icon
                   Resources.WeldmentQtyHint) // The tooltip text that appears when the mouse hovers over the tab.
        {
        }

        protected override void OnUpdate(Command command)
        {
            //if no document is open, the command will be disabled
            Window activeWindow = Window.ActiveWindow;
            command.IsEnabled = false;

            try
            {
                // activation license
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                //Checks if the license is genuine
                int licenseScope = LexActivator.IsLicenseGenuine();

                //Checks if the trial is genuine
                int trialScope = LexActivator.IsTrialGenuine();

                if (licenseScope == 0 || trialScope == 0)
                {
                    command.IsEnabled = activeWindow != null;
                }
            }
            catch (LexActivatorException ex)
            {
                string lexErrorMsg = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(lexErrorMsg);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            WeldmentQty();
        }

        static void WeldmentQty()
        {
            Window activeWindow = Window.ActiveWindow;
            if (activeWindow == null)
                return;

            Part part = activeWindow.Document.MainPart;

            // bodies in components only: the properties go on the component's part
            List<IDesignBody> bodies = new List<IDesignBody>();
            foreach (IDesignBody body in part.GetDescendants<IDesignBody>())
            {
                IComponent component = body.GetAncestor<IComponent>();
                if (component == null)
                    continue;

                Part master = component.Content.Master;
                foreach (string name in new string[] { "done", "Occ", "Qty" })
                {
                    if (master.CustomProperties.ContainsKey(name))
                        master.CustomProperties[name].Delete();
                }
                bodies.Add(body);
            }

            foreach (List<IDesignBody> group in WeldmentQtySymBodyCapsule.GroupBodies(bodies, true))
            {
                int qty = group.Count;
                Part first = group[0].GetAncestor<IComponent>().Content.Master;
                foreach (IDesignBody body in group)
                {
                    Part master = body.GetAncestor<IComponent>().Content.Master;
                    SetProperty(master, "Qty", qty);
                    SetProperty(master, "done", "ok");
                    if (master != first)
                        SetProperty(master, "Occ", "True");
                }
            }
        }

        /// <summary>
        /// Sets a custom property of a part, creating it when it does not exist.
        /// </summary>
        static void SetProperty(Part master, string name, object value)
        {
            if (master.CustomProperties.ContainsKey(name))
                master.CustomProperties[name].Value = value;
            else
                CustomPartProperty.Create(master, name, value);
        }
    }
}
