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
	internal class InsertSquareProfilToolGuideCapsule : CommandCapsule
	{
		/// <summary>
		/// The command name. Used when executing the command by macro or other command triggering
		/// methods.
		/// </summary>
		public const string CommandName = "Weldments_v25r1.InsertSquareProfilToolGuide";

		/// <summary>
		/// Create a command and define the text and image you want to show on the ribbon
		/// </summary>
		public InsertSquareProfilToolGuideCapsule()
			: base(CommandName, Properties.Resources.InsertSquareProfilToolGuideText, Properties.Resources.InsertSquareProfilImage, Properties.Resources.InsertSquareProfilToolGuideHint)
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
		/// Activates the InsertSquareProfilToolGuide tool.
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
			if (window == null)
				return;
			window.SetTool(new InsertSquareProfilToolGuide());
		}

		/// <summary>
		/// The InsertSquareProfilToolGuide ToolGuide. where the tool managment is done.
		/// </summary>
		private class InsertSquareProfilToolGuide : Tool
		{
			string type;

			/// <summary>
			/// Create a InsertSquareProfilToolGuide
			/// </summary>
			public InsertSquareProfilToolGuide()
				: base(InteractionMode.Solid)
			{
			}

			/// <summary>
			/// XML String with option settings for relax allowing settings as to how selection filters are used.
			/// </summary>
			public override string OptionsXml
			{
				get
				{
					return SpaceClaim.Api.V22.Examples.Properties.Resources.InsertSquareProfilOptions;
				}
			}

			//while the tool is activated, clean and reset the tool and Create the Tool Guide
			protected override void OnInitialize()
			{
				// reset the tool
				Reset();

				//Create a tool guide manager
				InitializeToolGuides();

			}

			// Reset the tool guide
			private void Reset()
			{
				//initialisation
				Rendering = null;

				SelectionTypes = new[] { typeof(DesignCurve) };
				StatusText = "Click on a planar face to create a new profile, or drag a profile to change its offset.";
			}

			// override of the function AdjustSelection and update the selected face 
			protected override IDocObject AdjustSelection(IDocObject docObject)
			{
				//get the knowlege about the necessary IDocObject in the pecific geometry
				var curve = docObject as DesignCurve;
				if (curve != null)
					return curve;
				else
					return null;
			}

			// specific management of the ClickEvent
			protected override bool OnClickStart(System.Drawing.Point cursorPos, Line cursorRay)
			{
				// gets a reference to this interaction's preselection, so that it can be updated during this event.
				var curve = InteractionContext.Preselection as DesignCurve;

				if (curve == null)
					return false;
				else
				{
					Window.ActiveContext.SingleSelection = curve;

					//creation of the profil
					Command.Execute("Weldments_v25r1.InsertSquareProfilSCDOCValidate");

					return false;
				}
			}

			// specific management of the DragEvent
			protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
			{
				// returns false when no offset should be applied
				return false;
			}

			// Create a tool guides
			private void InitializeToolGuides()
			{
				//Create a toolguide manager
				ToolGuideLayout layout = new ToolGuideLayout();

				//add button in the command guide manager
				layout.AddButton(Command.GetCommand("Weldments_v25r1.InsertSquareProfilSCDOCValidate"));
				layout.AddButtonGroup(2, Command.GetCommand("Weldments_v25r1.ProfilConnectBodySelDroit"), Command.GetCommand("Weldments_v25r1.ProfilConnectBodySelBiseau"));

				//update the capsule command with th layout
				SetToolGuideLayout(layout);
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
