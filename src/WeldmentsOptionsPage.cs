using System.Linq;
using System.Windows.Forms;
using System.IO;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;

namespace SpaceClaim.Api.V22.Examples
{
    class WeldmentsOptionsPage : OptionsPage
    {
        Command command = null;

        /// <summary>
        /// A capsule is component that can be added to the SpaceClaim user interface.
        /// A capsule contains both what will be shown in the user interface, and how it behaves. A capsule normally contains a Command.
        /// This property overrides OptionsPage.Command, and returns a command that can be used to tell SpaceClaim how to display this options page in the user interface.
        /// </summary>
        public override Command Command
        {
            get
            {
                // the resulting command is cached
                if (command == null)
                {
                    command = Command.Create("Weldments_v25r1.WeldmentsOptionsPage");
                    command.Text = global::SpaceClaim.Api.V22.Examples.Properties.Resources.Weldments_v25r1OptionsPageText;
                    command.Hint = global::SpaceClaim.Api.V22.Examples.Properties.Resources.Weldments_v25r1OptionsPageHint;
                    command.HintImage = global::SpaceClaim.Api.V22.Examples.Properties.Resources.ProfilConnectImage;
                    Api.KeepAlive(command, true); // always needed for commands that are customized in an options page
                }
                return command;
            }
        }

        /// <summary>
        /// This method is called when the options page is displayed, and is where you should create your control.
        /// </summary>
        /// <returns>Return a Control to present in the options page.</returns>
        public override Control CreateControl()
        {
            return new WeldmentsOptionsPageControl();
        }

        /// <summary>
        /// This method is called after the pageControl has been created (or reparented in the dialog) and you should
        /// load values from the control from the registry. Called after CreateControl().
        /// </summary>
        /// <param name="pageControl">The Control that you specified in CreateControl</param>
        public override void OnLoad(Control pageControl)
        {
            WeldmentsOptionsPageControl optionsControl = (WeldmentsOptionsPageControl)pageControl;
            optionsControl.LoadOptions();
        }

        /// <summary>
        /// This method is called when the OK button in the dialog has been pressed, and the control is still
        /// the parent of the dialog. Save values to the registry here.
        /// </summary>
        /// <param name="pageControl">The Control that you specified in CreateControl</param>
        public override void OnSave(Control pageControl)
        {
            WeldmentsOptionsPageControl optionsControl = (WeldmentsOptionsPageControl)pageControl;
            optionsControl.SaveOptions();
        }
    }
}
