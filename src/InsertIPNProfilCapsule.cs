#region Using directives

using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using System;
using System.Drawing;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Display;
using Point = System.Drawing.Point;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Matrix = SpaceClaim.Api.V22.Geometry.Matrix;
using Frame = SpaceClaim.Api.V22.Geometry.Frame;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Direction = SpaceClaim.Api.V22.Geometry.Direction;

using System.Windows.Forms;


#endregion


namespace SpaceClaim.Api.V22.Examples
{
	internal class InsertIPNProfilCapsule : CommandCapsule
	{
		public const string CommandName = "Weldments_v25r1.InsertIPNProfil";

		public InsertIPNProfilCapsule()
			: base(CommandName,
				  Resources.InsertIPNProfilText,
				  Resources.InsertIPNProfilImage,
				  Resources.InsertIPNProfilHint)
		{ }

		//this function execute every time a new part is opened
		protected override void OnInitialize(Command command)
		{
			//set the button disabled when the part is opened
			command.IsEnabled = false;
		}

		//this function execute every time you select a feature in the part window
		protected override void OnUpdate(Command command)
		{
			//set the button disabled when the part is opened
			command.IsEnabled = false;

			try
			{
				//if all note data filled on the lib LexActivator
				Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
				//Set the product id here
				Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);

				//get result of business key validation
				//will affect them after testing key is it OK or NOT
				int status = Cryptlex.LexActivator.IsLicenseGenuine();
				int _status = Cryptlex.LexActivator.IsTrialGenuine();

				// If return value is 0, then License is active.
				if (status == 0 || _status == 0)
				{
					string strValue = "License is activated: " + status.ToString();

					//set the button enabled if business key is OK
					command.IsEnabled = true;
				}
				else
				{
					string strValue = "License is not activated: " + status.ToString();

					//set the button disabled if business key is failed
					command.IsEnabled = false;
				}
			}
			catch (Cryptlex.LexActivatorException ex)
			{
				//if have any issue we will set the button disabled
				string strValue = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
				MessageBox.Show(strValue);
			}


		}


		protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
		{
			//Get Window
			Window window = Window.ActiveWindow;
			//Set Tool
			if (window == null)
				return;
			window.SetTool(new InsertIPNProfil());
		}

		#region Tool
		private class InsertIPNProfil : Tool
		{
			private string type;

			public InsertIPNProfil()
				: base(InteractionMode.Solid)
			{ }

			public override string OptionsXml
			{
				get { return Resources.InsertIPNProfilOptions; }
			}
			protected override void OnInitialize()
			{
				InitializeToolGuides();
			}


			#region SelectProfilVisual
			private void Reset()
			{
				//Render nothing in the start
				Rendering = null;
				//Select Curve or Component
				SelectionTypes = new Type[] { typeof(DesignCurve), typeof(IComponent) };
				//The status text in the start
				StatusText = Resources.InsertProfilStatusText;
			}
			protected override IDocObject AdjustSelection(IDocObject docObject)
			{
				return docObject as IDesignCurve; //sélection d'une courbe design
			}
			protected override bool OnClickStart(Point cursorPos, Line cursorRay)
			{
				DesignCurve designCurve = InteractionContext.Preselection as DesignCurve;
				//if the preselected object is not a curve
				if (designCurve == null)
					return false;

				Window.ActiveContext.SingleSelection = designCurve;

				//call the capsule
				Command.Execute("Weldments_v25r1.InsertIPNProfilValidate");

				return false;
			}
			#endregion


			protected override bool OnDragEvent(Point cursorPos, Line cursorRay)
			{

				return false;
			}
			private void InitializeToolGuides()
			{
				ToolGuideLayout layout = new ToolGuideLayout();
				layout.AddButton(Command.GetCommand("Weldments_v25r1.InsertIPNProfilValidate"));

				SetToolGuideLayout(layout);
			}

			//set values if textBox change
			private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
			{
				type = InsertIPNProfilComboBox.Command.Text;
			}


			protected override void OnEnable(bool enable)
			{
				//Active the button when the tool is needed
				if (enable)
				{
					//values to put on tool
					type = InsertIPNProfilComboBox.Command.Text;
					//function that listen if textbox value change
					InsertIPNProfilComboBox.Command.TextChanged += new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
				}
				else
					//the opoosite if tool is closed
					InsertIPNProfilComboBox.Command.TextChanged -= new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
			}

		}
		#endregion
	}
}
