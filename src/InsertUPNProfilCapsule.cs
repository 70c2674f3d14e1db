/*
 * Provides the UPN insertion command. It is enabled only while a LexActivator license or trial is
 * genuine, and running it installs a selection tool in the active window. The tool lets only
 * design curves be selected, leaves clicks and drags unhandled, and offers one tool-guide button
 * for InsertUPNProfilValidateCapsule. From the moment it is enabled, it keeps its type field in
 * step with InsertUPNProfilComboBox.
 */
using System.Drawing;
using System.Windows.Forms;

using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Examples.Properties;
using Cryptlex;
using Point = System.Drawing.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertUPNProfilCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertUPNProfil";

        public InsertUPNProfilCapsule()
            : base(CommandName,

                   Resources.InsertUPNProfilText,

                   Resources.InsertUPNProfil,

                   Resources.InsertUPNProfilHint)
        {
        }

        //saisie du profil UPN
        protected override void OnInitialize(Command command)
        {

            // The command starts disabled until the license check in OnUpdate enables it.
            command.IsEnabled = false;

        }

        protected override void OnUpdate(Command command)
        {
            // The command is reset to disabled on each update, so an exception or a failed check
            // leaves it off.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER",
                  LexActivator.PermissionFlags.LA_USER);
                int isGenuineDisplay = LexActivator.IsLicenseGenuine();
                int trialGenuineDisplay = LexActivator.IsTrialGenuine();


                // A genuine license or a genuine trial is each enough on its own to enable the
                // command.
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
                // The code and message of the exception are shown in a message box, and the
                // command stays disabled.
                string info = "Error code: " + ex.Code.ToString() + " " + "Error message: " + ex.Message;
                MessageBox.Show(info);
            }
        }

        protected override void OnExecute(Command command,

                                          ExecutionContext context,

                                          Rectangle buttonRect)
        {
            Window InsertWindow = Window.ActiveWindow;
            // Without an active window no tool can be set, so the command does nothing.
            if (InsertWindow == null)
                return;
            InsertWindow.SetTool(new InsertUPNProfil());
        }

        //saisie du profil UPN
        private class InsertUPNProfil : Tool
        {
            public InsertUPNProfil()
                : base(InteractionMode.Solid)
            {
            }

            public override string OptionsXml
            {
                get { return Resources.InsertUPNProfilOptions; }
            }

            protected override void OnInitialize()
            {
                InitializeToolGuides();
            }

            //Ajout la sélection du Cintre
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // Objects other than design curves are turned into null, which limits picking to
                // curves.
                return docObject as IDesignCurve;
            }

            //pour des eventuels point de saisies
            protected override bool OnClickEvent(Point cursorPos, Line cursorRay)
            {
                // Returning false leaves the click unhandled by this tool.
                return false;
            }

            protected override bool OnDragEvent(Point cursorPos, Line cursorRay)
            {
                return false;
            }

            private void InitializeToolGuides()
            {
                ToolGuideLayout toolGuideLayout = new ToolGuideLayout();

                // The only guide button runs the UPN validate command on the current selection.
                toolGuideLayout.AddButton(Command.GetCommand(InsertUPNProfilValidateCapsule.CommandName));

                SetToolGuideLayout(toolGuideLayout);
            }

            //Changement en direct du type de profil

            string type;
            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertUPNProfilComboBox.Command.Text;

            }

            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    // The type is taken from the combo box when the tool is enabled, and the
                    // handler keeps it current afterwards.
                    type = InsertUPNProfilComboBox.Command.Text;
                    // The handler is removed on disable, so repeated enables never stack duplicate
                    // handlers.
                    InsertUPNProfilComboBox.Command.TextChanged += typeCommand_TextChanged;
                }
                else
                {
                    InsertUPNProfilComboBox.Command.TextChanged -= typeCommand_TextChanged;
                }
            }



        }
    }
}
