/*
 * Removes a fixed set of custom properties (Qty, Longueur, Angle1, Angle2, done, Occ and
 * classification) from the master of every component under the active document's main part. The
 * command is available whenever a window is open and runs at once, with no selection or license
 * check. Clearing "Qty" and "Occ" also changes which masters the quantity table lists.
 */
#region Using directives

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;

using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using ITrimmedCurve = SpaceClaim.Api.V22.Geometry.ITrimmedCurve;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using SpaceClaim.Api.V22.Persistence;
using SpaceClaim.Api.V22.Persistence.Catalog;

using SpaceClaim.Api.V22.Scripting; //SpaceScript and type access required
using static SpaceClaim.Api.V22.Examples.SpaceScriptQueryExtension; //Static Extensions Methods Class
using static SpaceClaim.Api.V22.Examples.SpaceScriptExtension; //Static Extension Methods Class
using static SpaceClaim.Api.V22.SpaceScript; //SpaceScript types access

#endregion

namespace SpaceClaim.Api.V22.Examples
{
	internal class DeleteCustomPropertiesCapsule : CommandCapsule
	{
		public const string CommandName = "Weldments_v25r1.DeleteCustomProperties";
		public DeleteCustomPropertiesCapsule()
			: base(CommandName, Properties.Resources.DeleteCustomPropertiesText, Properties.Resources.BreakStructureImage,
				   Properties.Resources.DeleteCustomPropertiesHint) {
		}
        protected override void OnUpdate(Command command)
		{
			// Unlike the table command, availability depends only on an open window.
			command.IsEnabled = Window.ActiveWindow != null;
		}
		protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
		{
			DeleteCustomProperties();
		}

        private static void DeleteCustomProperties()
        {
            Window window = Window.ActiveWindow;
            // Guards direct calls; OnUpdate already keeps the command disabled when no window
            // exists.
            if (window == null)
                return;

            Document selection = window.Document;

            Part selectPartMaster = selection.MainPart;

            // Properties are removed from the component's master content, so a master shared by
            // several components is cleared on its first visit, and later visits find nothing left
            // to delete.
            ICollection<IComponent> list = selectPartMaster.GetDescendants<IComponent>();
            foreach (IComponent comp in list)
            {
                // Each key is checked before deletion, so masters that lack a property are simply
                // skipped.
                if (comp.Content.Master.CustomProperties.ContainsKey("Qty"))
                    comp.Content.Master.CustomProperties["Qty"].Delete();

                if (comp.Content.Master.CustomProperties.ContainsKey("Longueur"))
                    comp.Content.Master.CustomProperties["Longueur"].Delete();

                if (comp.Content.Master.CustomProperties.ContainsKey("Angle1"))
                    comp.Content.Master.CustomProperties["Angle1"].Delete();

                if (comp.Content.Master.CustomProperties.ContainsKey("Angle2"))
                    comp.Content.Master.CustomProperties["Angle2"].Delete();

                if (comp.Content.Master.CustomProperties.ContainsKey("done"))
                    comp.Content.Master.CustomProperties["done"].Delete();

                if (comp.Content.Master.CustomProperties.ContainsKey("Qty"))
                    comp.Content.Master.CustomProperties["Qty"].Delete();

                if (comp.Content.Master.CustomProperties.ContainsKey("Occ"))
                    comp.Content.Master.CustomProperties["Occ"].Delete();

                if (comp.Content.Master.CustomProperties.ContainsKey("classification"))
                    comp.Content.Master.CustomProperties["classification"].Delete();

            }

        }
    }
}
