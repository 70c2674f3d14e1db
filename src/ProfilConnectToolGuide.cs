using System;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Window = SpaceClaim.Api.V22.Window;
using System.Drawing;
using Color = System.Drawing.Color;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Extensibility;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
	internal class ProfilConnectToolGuideCapsule : CommandCapsule
	{
		/// <summary>
		/// The command name. Used when executing the command by macro or other command triggering
		/// methods.
		/// </summary>
		public const string CommandName = "Weldments_v25r1.ProfilConnectToolGuide";

		/// <summary>
		/// Create a command and define the text and image you want to show on the ribbon
		/// </summary>
		public ProfilConnectToolGuideCapsule()
			: base(CommandName, Properties.Resources.ProfilConnectToolGuideText, Properties.Resources.ProfilConnectToolGuide, Properties.Resources.ProfilConnectToolGuideHint)
		{
		}

		protected override void OnInitialize(Command command)
		{
			command.IsEnabled = false;
		}

		/// <summary>
		/// Called when the command is updated. This determines whether the command is available
		/// or not.
		/// </summary>
		/// <param name="command">The command to update.</param>
		protected override void OnUpdate(Command command)
		{
			//boolean that disable the button (to check if the activation has been done in LexActivator tool or not)
			command.IsEnabled = false;

			try
			{
				// Provide product data or activation does not work!
				LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
				LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

				int valeur3 = LexActivator.IsLicenseGenuine();
				int valeur4 = LexActivator.IsTrialGenuine();


				if (valeur3 == 0 || valeur4 == 0)
				{
					string message = "License is activated: " + valeur3.ToString();
					command.IsEnabled = true;
				}
				else
				{
					string message = "License is not activated: " + valeur3.ToString();
					command.IsEnabled = false;
				}
			}
			catch (LexActivatorException ex)
			{

				String content_of_messagebox = "Error code: " + ex.Code.ToString() +
										 " Error message: " + ex.Message;

				MessageBox.Show(content_of_messagebox);
			}
		}

		/// <summary>
		/// Called when the command is executed.
		/// Execute the capsule command and activate the ToolGuide (custom user interface)
		/// </summary>
		/// <param name="command">The command that is being run.</param>
		/// <param name="context">The context the command is being run in.</param>
		/// <param name="buttonRect">The location of the button the user clicked.</param>
		protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
		{
			// The active window is the UI view of the application
			Window window = SpaceClaim.Api.V22.Window.ActiveWindow;

			// All of the the interaction happens in a tool.
			// The tool can be activated through the window or directly from a command
			window.SetTool(new ProfilConnectToolGuide());
		}

		/// <summary>
		/// The ProfilConnectToolGuide ToolGuide. Offers the profile connection commands.
		/// </summary>
		private class ProfilConnectToolGuide : Tool
		{
			string type;

			/// <summary>
			/// Create a ProfilConnectToolGuide
			/// </summary>
			public ProfilConnectToolGuide()
				: base(InteractionMode.Solid)
			{
			}

			// When the ProfilConnectToolGuide was activated, clean and reset the tool
			// and create its tool guide and toolbar
			protected override void OnInitialize()
			{
				Reset();
				InitializeToolGuides();
				InitializeToolbar();
			}

			// Reset the tool guide
			private void Reset()
			{
				Rendering = null;
				StatusText = Properties.Resources.ProfilConnectToolGuideStatusText;
			}

			// When the mouse hovers over the body, select the body instead of the faces
			protected override IDocObject AdjustSelection(IDocObject docObject)
			{
				return docObject as IDesignBody ?? docObject.GetAncestor<IDesignBody>();
			}

			// Accept the start of a drag
			protected override bool OnDragStart(System.Drawing.Point cursorPos, Line cursorRay)
			{
				return true;
			}

			//Allow to manage click of the mouse
			protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
			{
				// returns false when no offset should be applied
				return false;
			}

			//Allow to manage drag of the mouse
			protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
			{
				// returns false when no offset should be applied
				return false;
			}

			// Create the Tool Guide
			private void InitializeToolGuides()
			{
				ToolGuideLayout layout = new ToolGuideLayout();
				layout.AddButtonGroup(2, Command.GetCommand("Weldments_v25r1.JunctionMasterBiseau"), Command.GetCommand("Weldments_v25r1.JunctionMasterDroit"), Command.GetCommand("Weldments_v25r1.JunctionTubeDroitT"));
				SetToolGuideLayout(layout);
			}

			// Initialize the ToolGuide's toolbar.
			private void InitializeToolbar()
			{
				SetToolbarLayout(SpaceClaim.Api.V22.Examples.Properties.Resources.CustomToolMiniToolbar);
			}

			//getter of the combobox command text
			private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
			{
				type = InsertSquareProfilComboBox.Command.Text;
			}

			// Handle tool being enabled/disabled
			protected override void OnEnable(bool enable)
			{
				if (enable)
				{
					// Track changes in value of profil's type
					type = InsertSquareProfilComboBox.Command.Text;
					InsertSquareProfilComboBox.Command.TextChanged += new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
				}
				else // Stop tracking value changes
					InsertSquareProfilComboBox.Command.TextChanged -= new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
			}

		}

	}
}
