/*
 * Provides the round-tube insertion command. It is enabled only while a LexActivator license or
 * trial checks out, and running it installs a selection tool in the active window. The tool
 * accepts only design curves and shows one tool-guide button for InsertTubeProfilValidateCapsule,
 * which sweeps the selected curves and then re-runs this command. OnInitialize also registers the
 * profile and sweep-mode combo boxes that the validate command reads.
 */
using System.Drawing;
using System.Windows.Forms;

using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using Cryptlex;
using Point = System.Drawing.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertTubeProfilCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertTubeProfil";

        public InsertTubeProfilCapsule()
            : base(CommandName,

                   Resources.InsertTubeProfilText,

                   Resources.InsertTubeProfil,

                   Resources.InsertTubeProfilHint)
        {
        }

        //saisie du profil tube
        protected override void OnInitialize(Command command)
        {
            // The command starts disabled, and OnUpdate decides whether the license allows it.
            command.IsEnabled = false;

            //affichage du type de profil
            InsertTubeProfilComboBox.Initialize();
            // Both combo commands must exist before the validate command reads their Text.
            InsertTubeBalayageComboBox.Initialize();
        }

        protected override void OnUpdate(Command command)
        {
            // Because the command is disabled first, any path that does not reach the LA_OK test,
            // including an exception, leaves it disabled.
            command.IsEnabled = false;

            try
            {
                // Product data and product id are set before the genuineness checks, which depend
                // on them.
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int isGenuineDisplay = LexActivator.IsLicenseGenuine();
                int trialGenuineDisplay = LexActivator.IsTrialGenuine();


                // Either a genuine license or a genuine trial is enough to enable the command.
                if (isGenuineDisplay == LexStatusCodes.LA_OK || trialGenuineDisplay == LexStatusCodes.LA_OK)
                {
                    var stringName2 = "License is activated: " + isGenuineDisplay.ToString();
                    command.IsEnabled = true;
                }
                else
                {
                    var stringName2 = "License is not activated: " + isGenuineDisplay.ToString();
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                // The exception's code and message are shown to the user, and the command stays
                // disabled.
                string info = "Error code: " + ex.Code.ToString() + " " + "Error message: " + ex.Message;
                MessageBox.Show(info);
            }
        }

       
        protected override void OnExecute(Command command,

                                          ExecutionContext context,

                                          Rectangle buttonRect)
        {
            Window InsertWindow = Window.ActiveWindow;
            // With no active window there is nowhere to set the tool, so nothing happens.
            if (InsertWindow == null)
                return;
            InsertWindow.SetTool(new InsertTubeProfil());
        }
        //saisie du profil tube
        private class InsertTubeProfil : Tool
        {
            public InsertTubeProfil()
                : base(InteractionMode.Solid)
            {
            }

            public override string OptionsXml
            {
                get { return Resources.InsertTubeProfilOptions; }
            }

            protected override void OnInitialize()
            {
                InitializeToolGuides();
            }

            //Ajout la sélection du Cintre
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // Anything that is not a design curve becomes null, so only curves can be picked
                // as sweep paths.
                return docObject as IDesignCurve;
            }

            //pour des eventuels point de saisies
            protected override bool OnClickEvent(Point cursorPos, Line cursorRay)
            {
                // Returning false tells the tool framework that this tool does not handle the
                // click itself.
                return false;
            }

            protected override bool OnDragEvent(Point cursorPos, Line cursorRay)
            {
                return false;
            }

            private void InitializeToolGuides()
            {
                ToolGuideLayout toolGuideLayout = new ToolGuideLayout();

                // The single guide button runs the validate command on whatever is selected at
                // that moment.
                toolGuideLayout.AddButton(Command.GetCommand(InsertTubeProfilValidateCapsule.CommandName));

                SetToolGuideLayout(toolGuideLayout);
            }

            //Changement en direct du type de profil

            string type;
            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertTubeProfilComboBox.Command.Text;

            }

            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    // The type is read once on enable and then kept current through TextChanged.
                    type = InsertTubeProfilComboBox.Command.Text;
                    // Subscribing on enable and unsubscribing on disable keeps exactly one handler
                    // attached across repeated activations.
                    InsertTubeProfilComboBox.Command.TextChanged += typeCommand_TextChanged;
                }
                else
                {
                    InsertTubeProfilComboBox.Command.TextChanged -= typeCommand_TextChanged;
                }
            }



        }
    }
}
