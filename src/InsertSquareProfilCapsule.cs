using System;
using System.Linq;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Drawing;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Examples;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility.Customization;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertSquareProfilCapsule : CommandCapsule
    {
        #region Fields
        /// <summary>
        /// Name of the command that is exposed to API users.
        /// This name should be used when scripting this tool to execute it using <see cref="Command.Execute()"/>.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.InsertSquareProfil";

        #endregion

        #region Constructor
        /// <summary>
        /// Construct an instance of the command capsule that provides the button and tool guide integration for
        /// this command.
        /// </summary>
        public InsertSquareProfilCapsule() : base(CommandName
            , Resources.InsertSquareProfilText
            , Resources.InsertSquareProfilImage
            , Resources.InsertSquareProfilHint)
        {

        }
        #endregion

        #region OnInitialize
        /// <summary>
        /// Called when the command is initialized.
        /// </summary>
        /// <param name="command">The associated command object.</param>
        protected override void OnInitialize(Command command)
        {
            

            //disable the command
            command.IsEnabled = false;

            //Executes the function to create the combobox
            InsertSquareBalayageComboBox.Initialize();
        }
        #endregion

        #region OnUpdate
        /// <summary>
        /// Called when the availability of the command should be updated.
        /// This function is also called when the associated control's "Update" event is fired.
        /// </summary>
        /// <param name="command">The associated command object.</param>
        protected override void OnUpdate(Command command)
        {
            //disable the command
            command.IsEnabled = false;
            //Checks the validity of the licence

            //Recovers the product datas
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                //Defines the Product Id
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                //Checks the validity of the licence
                int licenseGenuineResult = LexActivator.IsLicenseGenuine();
                int trialGenuineResult = LexActivator.IsTrialGenuine();

                if (licenseGenuineResult == LexStatusCodes.LA_OK || trialGenuineResult == LexStatusCodes.LA_OK)
                {
                    string messageResult = "License is activated: " + licenseGenuineResult;

                    //Enables the command
                    command.IsEnabled = true;
                    
                }
                else
                {
                    string messageResult = "License is not activated: " + licenseGenuineResult;

                    //Disables the command
                    command.IsEnabled = false;

                    
                }
            }
            catch (LexActivatorException ex)
            {
                string messageResult = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(messageResult);
            }
             
        }
        #endregion

        #region OnExecute
        /// <summary>
        /// Called when the command is executed.
        /// </summary>
        /// <param name="command">The associated command object.</param>
        /// <param name="context">The command context.</param>
        /// <param name="buttonRect">The screen rectangle of the button that triggered this command.</param>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            //This capsule starts the tool
            Window currentWindow = Window.ActiveWindow;
            if (currentWindow == null)
                return;
            currentWindow.SetTool(new InsertSquareProfil());
        }


        class InsertSquareProfil : Tool
        {

            #region Fields
            //Field assigned a new value from the CB command
            private string type = null;
            #endregion


            #region Constructor
            public InsertSquareProfil() : base(InteractionMode.Solid)
            {
            }
            
            #endregion

            #region OptionsXml
            public override string OptionsXml
            {
                get { return Resources.InsertSquareProfilOptions; }
            }
            #endregion

            #region OnInitialize
            protected override void OnInitialize()
            {
                //Reset values
                Reset();

                // Initialize Tool Guides
                InitializeToolGuides();
            }
            #endregion

            #region Reset
            private void Reset()
            {
                // Clear Rendering
                Rendering = null;
                StatusText = "Click on a planar face to create a new profile, or drag a profile to change its offset.";

            }
            #endregion


            #region AdjustSelection
            protected override IDocObject AdjustSelection(IDocObject docObject)//Selection function
            {
                return docObject as IDesignCurve;
            }
            #endregion

            #region OnClickEvent
            protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {

                return false;
            }
            #endregion

            #region OnDragEvent
            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {

                return false;
            }
            #endregion


            #region InitializeToolGuides
            private void InitializeToolGuides()
            {

                //Adds the buttons onto the Tool Guide
                ToolGuideLayout layout = new ToolGuideLayout();

                //Calls for the execution capsule
                layout.AddButton(SpaceClaim.Api.V22.Command.GetCommand(InsertSquareProfilValidateCapsule.CommandName));

                //Changes the Tool Guide
                this.SetToolGuideLayout(layout);
            }
            #endregion

            #region Event
            //Event to recover the value assigned in the CB command on change of the string
            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertSquareProfilComboBox.Command.Text;
            }
            #endregion

            #region OnEnable
            protected override void OnEnable(bool enable)
            {
                //Executes the function when the option is called
                if (enable)
                {
                    type = InsertSquareProfilComboBox.Command.Text;
                    InsertSquareProfilComboBox.Command.TextChanged += new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
                }
                //Executes the function à la fermeture
                else
                    InsertSquareProfilComboBox.Command.TextChanged -= new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
            }
            #endregion


        }
        #endregion

    }
}
