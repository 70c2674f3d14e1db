/*
 * Runs IdentifyBodyCompV2.scscript, like its siblings IdentifyBodyCompScriptV3/V4/V9 run theirs:
 * enabled whenever a window is open, it hands the script file to PythonRunner. The file is looked
 * for in the zh-Hans folder beside the add-in's assembly.
 */
namespace SpaceClaim.Api.V22.Examples
{
    using System.Drawing;
    using System.IO;
    using Extensibility;

    class IdentifyBodyCompV2Capsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.IdentifyBodyCompV2";

        public IdentifyBodyCompV2Capsule()
            : base(CommandName, Properties.Resources.IdentifyBodyCompV2Text, Properties.Resources.BreakStructureImage, Properties.Resources.IdentifyBodyCompV2Hint)
        {
        }

        //
        // OnUpdate is called when the command state needs to be refreshed. Command.IsEnabled is the typical way
        // to control the state of the command button.
        //
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = Window.ActiveWindow != null;
        }

        //
        // OnExecute is called when the user clicks the button.
        //
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            IdentifyBodyComp();
        }

        private static void IdentifyBodyComp()
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;

            string scriptPath = Path.Combine(Path.GetDirectoryName(typeof(Plugin).Assembly.Location), "zh-Hans");
            string fileName = Path.Combine(scriptPath, "IdentifyBodyCompV2.scscript");
            PythonRunner.RunPythonFile(fileName);
        }
    }
}
