/*
 * Moves the selected bodies, or the bodies that own the selected faces, onto a "Layer0" or
 * "Calque0" layer, and resets each body's color with an empty color. Enabling uses the same
 * license check as the move-all command and also requires a non-empty selection. Each selected
 * object is dispatched on its runtime type name. A plain DesignBody is changed directly, while
 * general bodies and faces of either kind are changed through the owning body's master.
 */
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System;
using System.Collections.Generic;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Threading;
using Cryptlex;
namespace SpaceClaim.Api.V22.Examples
{
    class MoveToLayer0Capsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.MoveToLayer0";
        public MoveToLayer0Capsule()
            : base(CommandName, Properties.Resources.MoveToLayer0Text, Properties.Resources.CreateLayers,
                Properties.Resources.MoveToLayer0Hint)
        {}
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            Window wnd = Window.ActiveWindow;
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData(@"PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId(@"00000000-0000-0000-0000-000000000000", LexActivator.PermissionFlags.LA_USER);
                Int32 isLicenseGenuine = LexActivator.IsLicenseGenuine();
                Int32 isTrialGenuine = LexActivator.IsTrialGenuine();
                if (isLicenseGenuine == 0 | isTrialGenuine == 0)
                {
                    // Both the window and a selection are needed, because OnExecute reads the
                    // active selection without checking it.
                    command.IsEnabled = wnd != null && wnd.ActiveContext.Selection.Count != 0;
                }
            }
            catch (LexActivatorException)
            {
            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            Window wnd = Window.ActiveWindow;
            Document doc = wnd.Document;
            ICollection<IDocObject> selObjects = wnd.ActiveContext.Selection;

            // Picking the right layer
            Layer layer = null;
            Layer TempLayer0 = doc.GetLayer("Calque0");
            Layer TempLayer = doc.GetLayer("Layer0");
            // Outcomes: only "Layer0" exists, so it is used. Only "Calque0" exists, so it is used.
            // Both exist, so neither branch runs and the fallback below picks "Layer0". Neither
            // exists, so both branches assign null and the fallback picks the default layer.
            if (TempLayer0 == null)
            {
                layer = TempLayer;
            }
            if (TempLayer == null)
            {
                layer = TempLayer0;
            }
            if (layer == null)
            {
                layer = TempLayer ?? TempLayer0 ?? doc.DefaultLayer;
            }

            IDesignBody DrBd = null;
            DesignBody d = null;

            foreach (IDocObject dObj in selObjects)
            {
                // Matches the exact type name. Edges, other objects and subclasses with other
                // names fall through every branch and are left unchanged.
                if (dObj.GetType().Name == "DesignBody")
                {
                    d = dObj as DesignBody;
                    // A DesignBody is edited on the object itself, not through a master.
                    d.Layer = layer;
                    d.SetColor(null, System.Drawing.Color.Empty);
                }
                else if (dObj.GetType().Name == "DesignBodyGeneral")
                {
                    DrBd = dObj as IDesignBody;
                    // Editing the master applies the layer and the color reset to every occurrence
                    // of the body.
                    DrBd.Master.Layer = layer;
                    DrBd.Master.SetColor(null, System.Drawing.Color.Empty);
                }
                else if (dObj.GetType().Name == "DesignFace")
                {
                    // A selected face stands for its whole body, so the owning design body is
                    // found first.
                    DrBd = dObj.GetAncestor<IDesignBody>();
                    DrBd.Master.Layer = layer;
                    DrBd.Master.SetColor(null, System.Drawing.Color.Empty);
                }

                else if (dObj.GetType().Name == "DesignFaceGeneral")
                {
                    DrBd = dObj.GetAncestor<IDesignBody>();
                    DrBd.Master.Layer = layer;
                    DrBd.Master.SetColor(null, System.Drawing.Color.Empty);
                }
            }
        }
    }
}
