/*
 * The validate button of the tenon tool (TenonTube.cs). The tenon and mortise between two
 * cylindrical faces are built by the piquage validate command (JunctionPiquageOptionsValidate),
 * which reads the piquage length spin box and gap text box. This command hands the tenon tool's
 * values to those two controls (the tenon length spin box and the gap length text box), runs the
 * piquage validate command, then gives the piquage controls back their own values. With fewer
 * than two objects selected it only shows a message.
 */
using System.Drawing;
using System.Windows.Forms;
using Cryptlex;
using SpaceClaim.Api.V22.Extensibility;

namespace SpaceClaim.Api.V22.Examples
{
    class TenonTubeValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.TenonTubeValidate";

        public TenonTubeValidateCapsule()
          : base(CommandName,
          Properties.Resources.TenonTubeValidateText,
          (Image)Properties.Resources.TenonTubeValidateImage,
          Properties.Resources.TenonTubeValidateHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("PRODUCT-DATA-PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT-ID-PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                int status = LexActivator.IsLicenseGenuine();

                int trial = LexActivator.IsTrialGenuine();

                if (status == 0 || trial == 0)
                {
                    string messageBoxText = "License is activated: " + status.ToString();
                    command.IsEnabled = true;
                }
                else
                {
                    string messageBoxText = "License is not activated: " + status.ToString();
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                string messageBoxText = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(messageBoxText);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            TenonTubeValidate();
        }

        /// <summary>
        /// Runs the piquage validate command with the tenon tool's length and gap.
        /// </summary>
        private static void TenonTubeValidate()
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;

            // deux faces cylindriques attendues, une sur chaque tube
            if (window.ActiveContext.Selection.Count < 2)
            {
                MessageBox.Show("Vérifier la séléction");
                return;
            }

            Command length = JunctionPiquageLengthSpinBox.Command;
            Command gap = JunctionPiquageGapTextBox.Command;

            // valeurs du piquage, rendues après la validation
            ControlState savedLength = length.ControlState;
            string savedGap = gap.Text;
            try
            {
                length.ControlState = TenonTubeLengthSpinBox.Command.ControlState;
                gap.Text = GapLengthTextBox.Command.Text;
                Command.Execute(JunctionPiquageOptionsValidateCapsule.CommandName);
            }
            finally
            {
                length.ControlState = savedLength;
                gap.Text = savedGap;
            }
        }
    }
}
