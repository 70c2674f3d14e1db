/*
 * Offers a licence-gated command that switches the active window to a tool for picking design
 * curves, with the square-profile validate button in its guide. While the tool is enabled, it
 * copies the profile combo box text into a field through the combo's TextChanged event. It
 * unsubscribes when disabled, so the handler does not stay attached after the tool is switched
 * off. The sweep itself is done by the validate command, not by this tool.
 */
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Drawing;
using System.Windows.Forms;
using Point = System.Drawing.Point;

using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
	internal class InsertSquareDrawProfilCapsule : CommandCapsule
	{
		public const string CommandName = Plugin.InternalName + ".InsertSquareDrawProfil";

		public InsertSquareDrawProfilCapsule() :
			base( CommandName, 
			Resources.InsertSquareProfilDrawText,
			Resources.InsertSquareProfilImage,
			Resources.InsertSquareProfilHint)
		{
		}

	    protected override void OnInitialize(Command command)
	    {
	        command.IsEnabled = false;
	    }
        
	    /// <summary>
	    /// The command is reset to disabled first, so an activator error leaves it off. It is
	    /// enabled when either the licence check or the trial check returns 0.
	    /// </summary>
	    protected override void OnUpdate(Command command)
		{
			command.IsEnabled = false;

			try
			{
				LexActivator.SetProductData( "PRODUCT_DATA_PLACEHOLDER" );
				LexActivator.SetProductId( "PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER );

				int isLicenceGenuine = LexActivator.IsLicenseGenuine();
				int isTrialGenuine = LexActivator.IsTrialGenuine();
				if ( ( isLicenceGenuine == 0 ) ||  ( isTrialGenuine == 0 ) ) // 0 = LA_OK
				{
					string msg = "License is activated: " + isLicenceGenuine.ToString();
					command.IsEnabled = true;
				}
				else
				{
					string msg = "License is not activated: " + isLicenceGenuine.ToString();

					command.IsEnabled = false;
				}
			}

			catch ( LexActivatorException ex )
			{
				string errMsg = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
				// The message box appears on every update pass while the activator keeps failing.
				MessageBox.Show( errMsg );
			}
		}

		protected override void OnExecute( Command command, ExecutionContext context, Rectangle buttonRect )
		{
			Window window = Window.ActiveWindow;
			if (window == null)
				return;
			window.SetTool( new InsertSquareDrawProfil() );
		}

		private class InsertSquareDrawProfil : Tool
		{
			private string type;

			public InsertSquareDrawProfil()
				: base( InteractionMode.Solid ) 
			{
			}

			public override string OptionsXml
			{
				get { return Resources.InsertSquareProfilOptions; }
			}

			protected override void OnInitialize()
			{
				InitializeToolGuides();
			}

			/// <summary>
			/// Any object that is not a design curve maps to null, so only curves are selectable.
			/// </summary>
			protected override IDocObject AdjustSelection( IDocObject docObject )
			{
				return docObject as IDesignCurve;
			}

			protected override bool OnClickEvent( Point cursorPos, Line cursorRay )
			{
				return false;
			}

			protected override bool OnDragEvent( Point cursorPos, Line cursorRay )
			{
				return false;
			}

			private void InitializeToolGuides()
			{
				ToolGuideLayout guides = new ToolGuideLayout();

				guides.AddButton( Command.GetCommand( InsertSquareDrawProfilValidateCapsule.CommandName ) );
				SetToolGuideLayout( guides );
			}


			private void typeCommand_TextChanged( object sender, CommandTextChangedEventArgs e )
			{
				type = InsertSquareProfilComboBox.Command.Text;
			}

			/// <summary>
			/// On enable, the current text is read first, so the field is set before any change
			/// event arrives. The -= on disable pairs with the += on enable, so repeated enables do
			/// not stack handlers.
			/// </summary>
			protected override void OnEnable( bool enable )
			{
				if ( enable )
				{
					type = InsertSquareProfilComboBox.Command.Text;
					InsertSquareProfilComboBox.Command.TextChanged += typeCommand_TextChanged;
				}
				else
					InsertSquareProfilComboBox.Command.TextChanged -= typeCommand_TextChanged;
			}
		}
	}
}
