/*
 * For each selected face, sorts the three extents of its bounding box in descending order and
 * scales the largest two by 1000, rounding each to an integer. Each of the two is increased by the
 * distance spin box value and written to the length and width spin boxes. With several faces
 * selected, the last face processed sets the final values.
 */
using System;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
	internal partial class refreshCapsule : CommandCapsule
	{
		public const string CommandName = "Weldments_v25r1.refresh";

		public refreshCapsule()
			: base(CommandName, Resources.RefreshCommandText, Resources.activation, Resources.RefreshCommandHint)
		{
		}

		protected override void OnUpdate(Command command)
		{
			// Enabled whenever a window is open, even if nothing suitable is selected.
			command.IsEnabled = Window.ActiveWindow != null;
		}

		protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
		{
			Window window = Window.ActiveWindow;
			ICollection<IDocObject> selection = window.ActiveContext.Selection;
			List<IDocObject> components = new List<IDocObject>();
			foreach (IDesignFace info in selection.OfType<IDesignFace>())
			{
				IDesignFace selectedface = info;
				//Trouver les limites
				List<double> sizes = new List<double>();
				Point centerface = selectedface.Shape.GetBoundingBox(Matrix.Identity).Center;
				double sizex = selectedface.Shape.GetBoundingBox(Matrix.Identity).Size.X;
				double sizey = selectedface.Shape.GetBoundingBox(Matrix.Identity).Size.Y;
				double sizez = selectedface.Shape.GetBoundingBox(Matrix.Identity).Size.Z;
				sizes.Add(sizex);
				sizes.Add(sizey);
				sizes.Add(sizez);
				sizes.Sort();
				// Sorted descending, so the two largest extents come first, whatever the face's
				// orientation; e.g. 0.05, 0.2, 0 becomes 0.2, 0.05, 0.
				sizes.Reverse();
				string str = (sizes[0] * 1000).ToString();
				// e.g. 0.2 × 1000 gives 200, and with a distance of 10 the length becomes 210.
				int intnbX = (int)Math.Round(double.Parse(str));
				string str2 = (sizes[1] * 1000).ToString();
				int intnbY = (int)Math.Round(double.Parse(str2));
				PlatineLongueurSpinBox.Value = intnbX + PlatineDistanceSpinBox.Value;
				PlatineLargeurSpinBox.Value = intnbY + PlatineDistanceSpinBox.Value;
			}
		}
	}
}
