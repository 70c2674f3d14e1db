/*
 * Offers a licence-gated command that puts the active window into a curve-picking tool for IPE
 * sections. Initializing the command also creates the IPE size and sweep comboboxes, so their
 * commands exist before anything reads their text. In the tool, clicking a preselected design
 * curve makes it the single selection and runs the InsertIPEDrawValidate command, which builds the
 * section. The tool's guide shows that command and a rotation command.
 */
using System.Drawing;
using Cryptlex;
using System.Windows.Forms;
using System;



//Script pour tracer une gouttelette pour le profilé IPE

namespace SpaceClaim.Api.V22.Examples
{
    internal class InsertIPEDrawCapsule : Extensibility.CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertIPEDraw";

        public InsertIPEDrawCapsule() : base(CommandName, Properties.Resources.InsertIPEDrawText, Properties.Resources.InsertIPEProfilImage, Properties.Resources.InsertIPEDrawHint) { }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
            InsertIPEProfilComboBox.Initialize();
            InsertIPEBalayageComboBox.Initialize();
        }

        protected override void OnUpdate(Command command)
        {
            // The command is cleared on every update so that the exception path below, which only
            // shows a message, leaves it disabled.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int status = LexActivator.IsLicenseGenuine();
                int tryStatus = LexActivator.IsTrialGenuine();

                // Either a genuine licence or a genuine trial is enough, and each status is
                // compared with LA_OK.
                if (status == LexActivator.LA_OK || tryStatus == LexActivator.LA_OK)
                {
                    string message = "License is activated: " + status;
                    command.IsEnabled = true;

                }
                else
                {
                    string message = "License is not activated: " + status;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException e)
            {
                string message = "Error code: " + e.Code + " Error message: " + e.Message;
                MessageBox.Show(message);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            // Without an active window there is nowhere to set the tool, so the click does
            // nothing.
            if (window == null)
                return;
            window.SetTool(new InsertIPEDraw());
        }

        #region Draw Profil IPE tool
        private class InsertIPEDraw : Tool
        {
            string type;


            public InsertIPEDraw() : base(InteractionMode.Solid) { }

            public override string OptionsXml
            {
                get { return Properties.Resources.InsertIPEProfilOptions; }
            }

            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }

            private void Reset()
            {
                this.Rendering = null;
                // Components are listed as selectable types, but AdjustSelection turns anything
                // that is not an IDesignCurve into null.
                this.SelectionTypes = new Type[]
                {
               typeof(DesignCurve),
               typeof(IComponent)
                };
                StatusText = Properties.Resources.InsertProfilStatusText;
            }

            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                return docObject as IDesignCurve;
            }

            protected override bool OnClickStart(Point cursorPos, Geometry.Line cursorRay)
            {

                DesignCurve pre = InteractionContext.Preselection as DesignCurve;

                // Only a design curve under the cursor counts, and any other click is ignored.
                if (pre == null)
                    return false;

                //Sélection de la gouttelette
                Window.ActiveContext.SingleSelection = pre;

                //execute insert script
                Command.Execute("Weldments_v25r1.InsertIPEDrawValidate");


                // False is returned whether or not a curve was hit, and OnDragEvent likewise
                // returns false.
                return false;
            }

            protected override bool OnDragEvent(Point cursorPos, Geometry.Line cursorRay)
            {
                return false;
            }


            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                // One group holds two buttons: the validate command that builds the section and
                // the profile rotation command.
                layout.AddButtonGroup(2, Command.GetCommand("Weldments_v25r1.InsertIPEDrawValidate"), Command.GetCommand("Weldments_v25r1.ProfilRotateDrawBody"));
                SetToolGuideLayout(layout);
            }

            void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertIPEProfilComboBox.Command.Text;
            }

            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    // The current text is read once on enable, and the handler keeps it current
                    // after that.
                    type = InsertIPEProfilComboBox.Command.Text;
                    // Each subscription on enable is paired with a removal on disable. The removal
                    // works with a fresh delegate because delegates compare equal by target and
                    // method.
                    InsertIPEProfilComboBox.Command.TextChanged += new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
                }
                else
                    InsertIPEProfilComboBox.Command.TextChanged -= new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
            }
        }



        #endregion
    }
}
