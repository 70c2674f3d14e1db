namespace SpaceClaim.Api.V22.Examples
{
    using System.Drawing;
    using System.IO;
    using Geometry;
    using Extensibility;
    using Modeler;
    using Display;
    using Unsupported;
    using SpaceClaim.AddInLibrary;
    using SpaceClaim.AddInLibrary.MagneticList;

    class IdentifyBodyCompScriptV9Capsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.IdentifyBodyCompScriptV9";

        public IdentifyBodyCompScriptV9Capsule()
            : base(CommandName, Properties.Resources.IdentifyBodyCompScriptV9Text, Properties.Resources.BreakStructureImage, Properties.Resources.IdentifyBodyCompScriptV9Hint)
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
        // OnExecute is called when the user clicks the button. Typically, a tool will be launched here if the command
        // represents a tool.
        //
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // 
            // This example shows how to run a python script from an add-in.
            // 

            IdentifyBodyComp();
        }

        private static void IdentifyBodyComp()
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;

            string AppdataPath = "C:" + @"\ProgramData\SpaceClaim\AddIns\QuasaTro\" + @"Weldments_v25r1" + @"\zh-Hans\";
            string fileName = Path.Combine(AppdataPath, "IdentifyBodyCompScriptV9.scscript");
            PythonRunner.RunPythonFile(fileName);
       }
    }
}
