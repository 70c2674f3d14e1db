/*
 * Provides a command that turns each selected component a quarter turn about a line picked as the
 * secondary selection. The command is enabled only when the license or trial check passes and
 * exactly one component is selected. On execution, the component is skipped if it has no design
 * body or the picked curve is not a straight line. Otherwise its first body is tagged with a
 * "rotate" text attribute and the component master is rotated by π/2 about that line, with its
 * current placement taken into account.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cryptlex;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
	internal class ProfilRotateDrawCompCapsule : CommandCapsule
	{
		public const string CommandName = "Weldments_v25r1.ProfilRotateDrawComp";

		public ProfilRotateDrawCompCapsule()
			: base(CommandName, Resources.ProfilRotateText, Resources.ProfilRotateImage, Resources.ProfilRotateHint)
		{
		}

		protected override void OnInitialize(Command command)
		{
			command.IsEnabled = false;
		}

		protected override void OnUpdate(Command command)
		{

			// Disabled first, so the command stays off if a licensing call throws.
			command.IsEnabled = false;

			try
			{
				LexActivator.SetProductData("YOUR_PRODUCT_DATA");
				LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

				// Check if license is genuine or valid
				int isGenuineResult = LexActivator.IsLicenseGenuine();
				int isTrialGenuine = LexActivator.IsTrialGenuine();
				// LexActivator returns 0 on success, so either a genuine license or a genuine
				// trial is enough to enable the command.
				if (isGenuineResult == 0 || isTrialGenuine == 0)
				{
					string validOut = "License is activated: " + isGenuineResult;
					// Exactly one component must be selected; none or several keeps the command
					// disabled.
					command.IsEnabled = SelectedComp.Count == 1;
				}
				else
				{
					string validOut = "License is not activated: " + isGenuineResult;
					command.IsEnabled = false;
				}
			}
			catch (LexActivatorException ex)
			{
				string errorOut = "Error code: " + ex.Code + " Error message: " + ex.Message;
				// On a licensing error, a message box shows the code and message, and the command
				// stays disabled.
				MessageBox.Show(errorOut);
			}
		}

		protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
		{
			ProfilRotateDraw();
		}

		private static void ProfilRotateDraw()
		{
			Window window = Window.ActiveWindow;
			if (window is null) return;
			string chemin = Settings.Default.folderPerso;
			var context = window.ActiveContext;
			ICollection<IDocObject> components = context.Selection;
			IDesignEdge knotChord = null;
			IDesignCurve knotChordCurve = null;
			// Only the first secondary-selected object is used; the `as` casts give null when it
			// is not an edge or curve, and then no component is rotated.
			if (window.ActiveContext.SecondarySelection.Count() != 0)
			{
				knotChord = window.ActiveContext.SecondarySelection.ToArray()[0] as IDesignEdge;
				knotChordCurve = window.ActiveContext.SecondarySelection.ToArray()[0] as IDesignCurve;
			}
			Direction rotation = Direction.DirX;
			Matrix matrixRotate = Matrix.Identity;
			IDesignBody designBody = null;
			foreach (IComponent component in SelectedComp)
			{
				// Components without any design body are skipped.
				designBody = component.Content.GetChildren<IDesignBody>().FirstOrDefault();
				if (designBody == null) continue;
				Matrix componentTransform = component.Master.Placement;
				if (knotChordCurve != null)
				{
					designBody = component.Content.GetChildren<IDesignBody>().ToArray()[0];
					// Only straight lines give an axis; a curve of any other shape yields null and
					// the component is skipped.
					Line curveKnotChord = knotChordCurve.Master.Shape.GetGeometry<Line>();
					if (curveKnotChord == null) continue;
					designBody.Master.SetTextAttribute("rotate", "True");
					// The rotation is π/2 radians, a 90° turn about the picked line.
					matrixRotate = Matrix.CreateRotation(curveKnotChord, Math.PI / 2);
					if (componentTransform == Matrix.Identity)
					{
						component.Master.Transform(matrixRotate);
					}
					// The placement P is undone, the rotation R is applied, and P is reapplied, so
					// the master receives P·R·P⁻¹ rather than R alone.
					if (componentTransform != Matrix.Identity)
					{
						component.Master.Transform(componentTransform.Inverse);
						component.Master.Transform(matrixRotate);
						component.Master.Transform(componentTransform);
					}
				}
			}
		}
		/// <summary>
		/// Returns an empty array when there is no active window, so Count is 0 and the command is
		/// disabled.
		/// </summary>
		private static ICollection<IComponent> SelectedComp
		{
			get
			{
				Window window = Window.ActiveWindow;
				if (window != null)
				{
					return window.ActiveContext.GetSelection<IComponent>();
				}
				return Array.Empty<IComponent>();
			}
		}
	}
}
