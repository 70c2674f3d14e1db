/*
 * Provides the shared round-tube size combo box and a license-gated command that installs a
 * curve-picking tool for round tubes. InsertTubeProfilComboBox creates its command once, filling
 * it from every line of profil_round.txt after the first; later callers fetch it by id.
 * InsertTubeDrawCapsule stays disabled until a LexActivator license or trial check returns 0.
 * Executing sets an InsertTubeDraw tool, whose click selects the curve under the cursor and runs
 * the command whose id is CommandName plus "Validate". The tool shows the Validate and "Balayage"
 * commands as guide buttons and copies the combo text into its type field while enabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.UI;
using Cryptlex;
using System.IO;
using System.Windows.Forms;
using Body = SpaceClaim.Api.V22.Modeler.Body;

namespace SpaceClaim.Api.V22.Examples
{
    static class InsertTubeProfilComboBox
    {
        /// <summary>
        /// Registered command id. The Command property looks the command up by this value, so it
        /// returns null until Initialize has run.
        /// </summary>
        const string commandName = "Weldments_v25r1.InsertTubeProfilType";

        public static void Initialize()
        {
            if (Command.GetCommand(commandName) != null)
                return; // shared by the draw and library round tube tools
            Command myCommand = Command.Create(commandName);
            List<string> myValues = new List<string>();
            string[] valuesProfil;
            // File.ReadAllLines throws if the file or its folder is missing, so a bad path setting
            // makes command initialization fail.
            string profilPath = Settings.Default.textBoxSpecificProfilPath + "\\profil_round.txt";
            valuesProfil = File.ReadAllLines(profilPath);
            // The counter drops the first line as a header: a four-line file yields three entries,
            // each the whole text of its line. A file with one line or none gives an empty list.
            int counter = 0;
            foreach (var value in valuesProfil)
            {
                counter++;
                if (counter <= 1)
                {
                    continue;
                }
                myValues.Add(value);

            }
            // Index 0 preselects the first listed size.
            myCommand.ControlState = ComboBoxState.CreateFixed(myValues, 0);
        }
        public static Command Command
        {
            get
            { return Command.GetCommand(commandName); }
        }
    }
    class InsertTubeDrawCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertTubeDraw";

        public InsertTubeDrawCapsule()
            : base("Weldments_v25r1.InsertTubeDraw", Resources.InsertTubeDrawText, Resources.InsertTubeProfil, Resources.InsertTubeDrawHint)
        { }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
            InsertTubeProfilComboBox.Initialize();
        }

        /// <summary>
        /// Same gate as the HEA command: either check returning 0 enables it. An exception is shown
        /// in a message box and leaves the command disabled.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                var ret_lic = LexActivator.IsLicenseGenuine();
                var ret_trial = LexActivator.IsTrialGenuine();

                if ((ret_lic == 0) || (ret_trial == 0))
                {
                    string msg = "License is activated: " + ret_lic;
                    command.IsEnabled = true;
                }
                else
                {
                    string err_msg = "License is not activated: " + ret_lic;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException exception)
            {
                string err_msg = "Error code: " + exception.Code + " Error message: " + exception.Message;
                System.Windows.Forms.MessageBox.Show(err_msg);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            // Each execution creates a new tool; its type field is filled in OnEnable.
            window.SetTool(new InsertTubeDraw());
        }

        class InsertTubeDraw : Tool
        {
            public InsertTubeDraw()
            : base(InteractionMode.Solid)
            {
            }
            string type;
            public override string OptionsXml
            {
                get { return Resources.InsertTubeProfilOptions; }
            }

            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }

            private void Reset()
            {
                Rendering = null;
                SelectionTypes = new Type[] { typeof(DesignCurve), typeof(IComponent) };
                StatusText = Resources.InsertProfilStatusText;
            }

            /// <summary>
            /// Only design curves remain selection candidates; every other object becomes null.
            /// </summary>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                return docObject as IDesignCurve;
            }

            protected override bool OnClickStart(System.Drawing.Point cursorPos, Line cursorRay)
            {
                DesignCurve preselection = InteractionContext.Preselection as DesignCurve;
                if (preselection == null)
                {
                    return false;
                }
                // The selection is set before the validate command runs; a click away from any
                // curve does nothing.
                Window.ActiveContext.SingleSelection = preselection;
                Command.Execute(CommandName + "Validate");
                return false;
            }

            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }

            private void InitializeToolGuides()
            {
                ToolGuideLayout gLayout = new ToolGuideLayout();
                // Two separate buttons, each command looked up by its id.
                gLayout.AddButton(Command.GetCommand(CommandName + "Validate"));
                gLayout.AddButton(Command.GetCommand(CommandName + "Balayage"));
                SetToolGuideLayout(gLayout);
            }

            void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertTubeProfilComboBox.Command.Text;
            }
            protected override void OnEnable(bool enable)
            {
                // Reading the text before subscribing keeps type current. Unsubscribing on disable
                // detaches the handler from the static combo command.
                if (enable)
                {
                    type = InsertTubeProfilComboBox.Command.Text;
                    InsertTubeProfilComboBox.Command.TextChanged += typeCommand_TextChanged;
                }
                else
                    InsertTubeProfilComboBox.Command.TextChanged -= typeCommand_TextChanged;
            }

        }

    }
}
