/*
 * Moves the bodies behind the current selection onto a layer named "divers" and removes the
 * "classification" custom property from the part of each selected object. The layer is created if
 * the document has none by that name. OnUpdate enables the command only when a license check
 * passes and the active window has a non-empty selection. OnExecute then reads that window's
 * selection and maps each object to its body by its runtime type name.
 */
using System.Collections.Generic;
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;

namespace SpaceClaim.Api.V22.Examples
{
    internal class MoveToLayerDiversCapsule : CommandCapsule
    {
      public MoveToLayerDiversCapsule()
            : base(MoveToLayerDiversCapsule.CommandName, Resources.MoveToLayerDiversText, Resources.Layer, Resources.MoveToLayerDiversHint)
        {
        }

        /// <summary>
        /// Command identifier passed to the base constructor; the sheet and tube commands use the
        /// same prefix.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.MoveToLayerDivers";
        protected override void OnInitialize(Command command)
        {
            // Starts disabled until OnUpdate decides otherwise.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // Reset to disabled first, so an unlicensed result, an empty selection or an exception
            // caught below all leave the command off.
            command.IsEnabled = false;
            try
            {
                // LexActivator needs the product data and ID set before its license and trial
                // checks, so both are set on every update.
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int licensed = Cryptlex.LexActivator.IsLicenseGenuine();
                int trialgenuine = Cryptlex.LexActivator.IsTrialGenuine();
                // A return of 0 from either the license check or the trial check is enough; the
                // command then also needs an active window with at least one selected object.
                if (licensed == 0 || trialgenuine == 0)
                {
                    command.IsEnabled = window != null && window.ActiveContext.Selection.Count != 0;
                }
            }

            catch (Cryptlex.LexActivatorException ex)
            {
            }
        }

        /// <summary>
        /// Relies on OnUpdate having enabled the command only while there is an active window with
        /// a non-empty selection.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Document Doc = window.Document;
            ICollection<IDocObject> Selection = window.ActiveContext.Selection;

            // An existing "divers" layer keeps its own colour; a new one gets the opaque ARGB
            // colour (255, 175, 143, 175).
            Layer layer = Doc.GetLayer("divers");
            if (layer == null)
            {
                Color col = Color.FromArgb(255, 175, 143, 175);
                layer = Layer.Create(Doc, "divers", col);
            }

            IDesignBody designBody1 = null;
            DesignBody designBody2 = null;
            string sType;

            foreach (IDocObject io in Selection)
            {
                // The property is removed before the type switch, so objects that no case matches
                // still lose it.
                if (io.GetAncestor<IPart>().Master.CustomProperties.ContainsKey("classification"))
                {
                    io.GetAncestor<IPart>().Master.CustomProperties["classification"].Delete();
                }

                // Dispatch is on the exact runtime class name, so a type whose name matches no
                // case goes to default.
                sType = io.GetType().Name;

                switch (sType)
                {
                    case "DesignEdge":

                        // An edge is resolved to its containing body, and the layer is set on that
                        // body's Master, as in the face cases below.
                        designBody1 = io.GetAncestor<IDesignBody>();
                        designBody1.Master.Layer = layer;
                        // The null colour clears any colour set on the body itself.
                        designBody1.Master.SetColor(null, null);
                        break;

                    case "DesignEdgeGeneral":

                        designBody1 = io.GetAncestor<IDesignBody>();
                        designBody1.Master.Layer = layer;
                        designBody1.Master.SetColor(null, null);
                        break;

                    case "DesignBody":

                        // A plain DesignBody is changed directly rather than through Master.
                        designBody2 = io as DesignBody;
                        designBody2.Layer = layer;
                        designBody2.SetColor(null, null);
                        break;

                    case "DesignBodyGeneral":

                        designBody1 = io as IDesignBody;
                        designBody1.Master.Layer = layer;
                        designBody1.Master.SetColor(null, null);
                        break;

                    case "DesignFace":

                        designBody1 = io.GetAncestor<IDesignBody>();
                        designBody1.Master.Layer = layer;
                        designBody1.Master.SetColor(null, null);
                        break;

                    case "DesignFaceGeneral":

                        designBody1 = io.GetAncestor<IDesignBody>();
                        designBody1.Master.Layer = layer;
                        designBody1.Master.SetColor(null, null);
                        break;
                    // Objects of other types stay on their current layer.
                    default:
                        break;
                }
            }
        }
    }
}
