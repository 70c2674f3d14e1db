/*
 * Moves every design body under the main part onto one target layer, then runs the add-in's
 * empty-layer removal command. Before each move it deletes a "classification" custom property from
 * the master of the part that holds the body. The command stays disabled until the license library
 * accepts the license or the trial and a window is open.
 */
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System;
using System.Collections.Generic;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Threading;
using System.Linq;
using Cryptlex;
namespace SpaceClaim.Api.V22.Examples
{
    class MoveAllToLayer0Capsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.MoveAllToLayer0";
        public MoveAllToLayer0Capsule()
            : base(CommandName, Properties.Resources.MoveAllToLayer0Text, Properties.Resources.CreateLayers,
                Properties.Resources.MoveToLayer0Hint)
        {}
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            Window wnd = Window.ActiveWindow;
            // Disabled first, so a failed check or a caught exception leaves the button off.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData(@"PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId(@"00000000-0000-0000-0000-000000000000", LexActivator.PermissionFlags.LA_USER);
                Int32 isLicenseGenuine = LexActivator.IsLicenseGenuine();
                Int32 isTrialGenuine = LexActivator.IsTrialGenuine();
                // The single | evaluates both checks. The command is enabled when either check
                // returns 0.
                if (isLicenseGenuine == 0 | isTrialGenuine == 0)
                {
                    command.IsEnabled = wnd != null;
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
            // Retrieves the geometry of the main part from the document
            Part part = Window.ActiveWindow.Document.MainPart;       
            // Picking the right layer
            Layer layer = doc.DefaultLayer;
            // Layer precedence is "Layer0", then "Calque0", then the document's default layer.
            // "Layer0" wins whenever it exists, even if "Calque0" also exists.
            Layer TempLayer0 = doc.GetLayer("Calque0");
            Layer TempLayer = doc.GetLayer("Layer0");
            if (TempLayer != null)
            {
                layer = TempLayer;
            }
            if (TempLayer == null && TempLayer0 != null)
            {
                layer = TempLayer0;
            }
            // Retrieves all DesignBody in document
            ICollection<IDesignBody> designBodies = part.GetDescendants<IDesignBody>();
            foreach (var doBody in designBodies)
            {
                // Several bodies can share one part. The ContainsKey test keeps later bodies from
                // deleting a property that is already gone.
                if (doBody.GetAncestor<IPart>().Master.CustomProperties.ContainsKey("classification"))
                {
                    doBody.GetAncestor<IPart>().Master.CustomProperties["classification"].Delete();
                }
                // Setting the layer on the master moves every occurrence of that body.
                doBody.Master.Layer = layer;
                IPart Brias = doBody.GetAncestor<IPart>();
            }
            // Runs after the loop so that layers emptied by the moves can be cleaned up. It relies
            // on a command registered under this exact name.
            Command.Execute("Weldments_v25r1.RemoveEmptyLayer");
        }
    }
}
