/*
 * Gates a curve-picking tool for HEA profiles behind a LexActivator license or trial check, then
 * passes each picked design curve to the HEA validate command. OnInitialize builds the two shared
 * combo boxes and leaves the command disabled. OnUpdate re-runs the license checks and enables the
 * command when either check returns 0. Executing installs an InsertHEADraw tool on the active
 * window. A click with that tool makes the curve under the cursor the single selection and runs
 * "Weldments_v25r1.InsertHEADrawValidate", which reads the section and sweeps it. While the tool
 * is enabled, it copies the profile combo text into its type field through a TextChanged
 * subscription.
 */
using System;
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.UI;

using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertHEADrawCapsule : CommandCapsule
    {
        /// <summary>
        /// Appending "Validate" gives the id of the command that builds the swept profile; both the
        /// click handler and the tool guide use it.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.InsertHEADraw";

        public InsertHEADrawCapsule()
            : base("Weldments_v25r1.InsertHEADraw", Resources.InsertHEADrawText, Resources.InsertHEAProfilImage, Resources.InsertHEADrawHint)
        { }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
            // Both combo boxes must exist before the tool's options panel or the validate command
            // reads their Text.
            InsertHEAProfilComboBox.Initialize();
            InsertHEABalayageComboBox.Initialize();
        }

        protected override void OnUpdate(Command command)
        {
            // Set to disabled first, so a LexActivatorException or a failed check leaves the
            // command unusable.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                var ret_lic = LexActivator.IsLicenseGenuine();
                var ret_trial = LexActivator.IsTrialGenuine();

                // Either check is enough: a failed license check with a trial result of 0 still
                // enables the command.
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
                // The message box appears on every update that throws, and the command stays
                // disabled from the first step.
                System.Windows.Forms.MessageBox.Show(err_msg);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            // Each execution installs a fresh tool instance, so its type field is empty until
            // OnEnable fills it.
            window.SetTool(new InsertHEADraw());
        }

        class InsertHEADraw : Tool
        {
            public InsertHEADraw()
            : base(InteractionMode.Solid)
            {
            }
            string type;
            public override string OptionsXml
            {
                get { return Resources.InsertHEAProfilOptions; }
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
            /// Keeps only design curves as selection candidates. Any other object, components
            /// included, becomes null.
            /// </summary>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                return docObject as IDesignCurve;
            }

            protected override bool OnClickStart(System.Drawing.Point cursorPos, Line cursorRay)
            {
                // A curve must be under the cursor at click time; a click on empty space does
                // nothing.
                DesignCurve preselection = InteractionContext.Preselection as DesignCurve;
                if (preselection == null)
                {
                    return false;
                }
                // The selection is set before the command runs because the validate command reads
                // ActiveContext.Selection.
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
                // Both commands sit in one button group of two. The second command is looked up by
                // its fixed id.
                gLayout.AddButtonGroup(2, new Command[] { Command.GetCommand(CommandName + "Validate"), Command.GetCommand("Weldments_v25r1.ProfilRotateDrawBody") });
                SetToolGuideLayout(gLayout);
            }
            void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertHEAProfilComboBox.Command.Text;
            }
            protected override void OnEnable(bool enable)
            {
                // Text is read before subscribing, so type is current even if the combo never
                // changes. Unsubscribing on disable stops the static combo command from keeping
                // the handler once the tool is gone.
                if (enable)
                {
                    type = InsertHEAProfilComboBox.Command.Text;
                    InsertHEAProfilComboBox.Command.TextChanged += typeCommand_TextChanged;
                }
                else
                    InsertHEAProfilComboBox.Command.TextChanged -= typeCommand_TextChanged;
            }
        }
    }
}
