/*
 * Offers a licence-gated command that lets the user pick a STEP, IGES or any other file and opens
 * it with body clean-up enabled. It then records the file's full path and its folder as the custom
 * properties "path" and "folder" on the active window's document. A cancelled dialog leaves path
 * empty, so the method returns before opening anything.
 */
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
	internal class OpenSTEPCapsule : CommandCapsule
	{
		public const string CommandName = Plugin.InternalName + ".OpenSTEP";

		public OpenSTEPCapsule() :
			base( CommandName,
			Resources.OpenSTEPText,
			Resources.openSTEP,
			Resources.OpenSTEPHint )
		{
		}

	    protected override void OnInitialize(Command command)
	    {
	        command.IsEnabled = false;
	    }
        
	    /// <summary>
	    /// The command is cleared first, so an exception leaves it disabled. It is enabled when
	    /// either the licence check or the trial check returns 0.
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
				if ( ( isLicenceGenuine == 0 ) | ( isTrialGenuine == 0 ) ) // 0 = LA_OK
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
				// The activator error is shown in a message box on every update while it keeps
				// failing.
				MessageBox.Show( errMsg );
			}
		}

		protected override void OnExecute( Command command, ExecutionContext context, Rectangle buttonRect )
		{
			string fileText = string.Empty;
			string path = string.Empty;

			bool restoreDirectory = false;

			string pathDefautOpenFile = string.Empty;
			// The dialog is disposed when the using block ends. FilterIndex is 1-based, so the
			// STEP filter is preselected.
			using ( OpenFileDialog openFileDialog = new OpenFileDialog() )
			{
				openFileDialog.InitialDirectory = pathDefautOpenFile;
				openFileDialog.Filter = "STEP files|*.stp;*.step|IGES files|*.igs;*.iges| All files (*.*)|*.*";
				openFileDialog.FilterIndex = 1;
				openFileDialog.RestoreDirectory = restoreDirectory;

				if ( openFileDialog.ShowDialog() == DialogResult.OK )
				{
					path = openFileDialog.FileName;
					// The chosen file is read through to the end as text before the import starts.
					Stream fileStream = openFileDialog.OpenFile();

					using ( StreamReader reader = new StreamReader( fileStream ) )
					{
						fileText = reader.ReadToEnd();
					}
				}
			}

			if ( string.IsNullOrEmpty( path ) )
				return;

			ImportOptions options = ImportOptions.Create();
			options.CleanUpBodies = true;

			// The properties below go on whichever window is active after Document.Open returns.
			Document.Open( path, options );

			Window window = Window.ActiveWindow;
			Document document = window.Document;



			// For a path such as C:\parts\a.stp, folderPath is C:\parts.
			string folderPath = Path.GetDirectoryName( path );
			CustomProperty.Create( document, "path", path );
			CustomProperty.Create( document, "folder", folderPath );
		}
	}
}
