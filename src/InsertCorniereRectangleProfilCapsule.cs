/*
 * Registers a licence-gated command that, when run with a window open, sets a solid-mode tool on
 * the active window. The tool takes its options panel from a resource string, shows one guide
 * button bound to a command looked up by name, and lets only design curves be selected.
 */
#region Using directives

using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using System;
using System.Drawing;
using System.Windows.Forms;
using Point = System.Drawing.Point;
using Line = SpaceClaim.Api.V22.Geometry.Line;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
	/// <summary>
	/// Sets the tool that inserts an unequal angle read from the profile library; its validate command
	/// runs it again once the profile is inserted.
	/// </summary>
	internal class InsertCorniereRectangleProfilCapsule : CommandCapsule
	{
		public const string CommandName = "Weldments_v25r1.InsertCorniereRectangleProfil";

		public InsertCorniereRectangleProfilCapsule()
			: base(CommandName,
				  Resources.InsertCorniereRectangleProfilText,
				  Resources.InsertCorniereProfilImage,
				  Resources.InsertCorniereRectangleProfilHint)
		{ }

		protected override void OnInitialize(Command command)
		{
			command.IsEnabled = false;
		}

		/// <summary>
		/// Disabled first, so a thrown LexActivatorException leaves the button off. The product
		/// data and id are set on every refresh before the two genuineness checks, and a result of
		/// 0 from either the licence or the trial check enables it.
		/// </summary>
		protected override void OnUpdate(Command command)
		{
			command.IsEnabled = false;

			try
			{
				Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
				Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
				int status = Cryptlex.LexActivator.IsLicenseGenuine();
				int _status = Cryptlex.LexActivator.IsTrialGenuine();

				// If return value is 0, then License is active.
				command.IsEnabled = status == 0 || _status == 0;
			}
			catch (Cryptlex.LexActivatorException ex)
			{
				MessageBox.Show("Error code: " + ex.Code.ToString() + " Error message: " + ex.Message);
			}
		}

		protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
		{
			if (Window.ActiveWindow == null)
				return;
			Window.ActiveWindow.SetTool(new InsertCorniereRectangleProfil());
		}

		#region Tool
		private class InsertCorniereRectangleProfil : Tool
		{
			public InsertCorniereRectangleProfil()
				: base(InteractionMode.Solid)
			{ }

			public override string OptionsXml
			{
				get { return Resources.InsertCorniereRectangleProfilOptions; }
			}

			protected override void OnInitialize()
			{
				ToolGuideLayout layout = new ToolGuideLayout();
				// The string must match the validate command's registered name for the button to
				// be bound to it.
				layout.AddButton(Command.GetCommand("Weldments_v25r1.InsertCorniereRectangleProfilValidate"));
				SetToolGuideLayout(layout);
			}

			protected override IDocObject AdjustSelection(IDocObject docObject)
			{
				// The as cast yields null for anything that is not an IDesignCurve, so other
				// picked objects are not selected while the tool is active.
				return docObject as IDesignCurve; //sélection d'une courbe design
			}
		}
		#endregion
	}
}
