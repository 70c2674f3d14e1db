/*
 * Adds a drawing command that is enabled only while the LexActivator licensing library reports a
 * genuine license or trial. When run, the command installs a curve-picking tool in the active
 * window. Clicking a design curve with the tool makes it the single selection and runs the
 * Weldments_v25r1.InsertUPEDrawValidate command, which builds the section from that selection.
 * While enabled, the tool keeps its own copy of the profile combo box text through the TextChanged
 * event, and it drops that subscription when disabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertUPEDrawCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertUPEDraw";
        public InsertUPEDrawCapsule()
            : base(CommandName, Properties.Resources.InsertUPEDrawText, Properties.Resources.InsertUPEProfil, Properties.Resources.InsertUPEDrawHint)
        {
        }
        protected override void OnInitialize(Command command)
        {
            // Disabled until OnUpdate has run the license check. The profile and sweep combo boxes
            // are created here, before the tool or the validate command reads their text.
            command.IsEnabled = false;
            InsertUPEProfilComboBox.Initialize();
            InsertUPEBalayageComboBox.Initialize();
        }
        protected override void OnUpdate(Command command)
        {
            // Cleared first so that a thrown licensing exception leaves the button off.
            command.IsEnabled = false;

            try
            {
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int isGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int isGenuineTrial = Cryptlex.LexActivator.IsTrialGenuine();

                // A valid trial alone is enough, even when the license check fails.
                if (isGenuineTrial == Cryptlex.LexActivator.LA_OK || isGenuine == Cryptlex.LexActivator.LA_OK)
                {
                    string message = "License is activated: " + isGenuine.ToString();
                    command.IsEnabled = true;
                }
                else
                {
                    string message = "License is not activated: " + isGenuine.ToString();
                    command.IsEnabled = false;
                }
            }
            catch (Cryptlex.LexActivatorException ex)
            {
                // The error is shown in a message box and the command stays disabled.
                string message = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(message);
            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            window.SetTool(new InsertUPNDraw());
        }
        class InsertUPNDraw : Tool
        {
            string type;
            public InsertUPNDraw()
                : base(InteractionMode.Solid)
            {
            }
            public override string OptionsXml
            {
                get { return Properties.Resources.InsertUPEProfilOptions; }

            }
            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }
            void Reset()
            {
                Rendering = null;
                // Design curves and components can be preselected, but AdjustSelection turns every
                // hit that is not an IDesignCurve into null.
                SelectionTypes = new Type[] { typeof(DesignCurve), typeof(IComponent) };
                StatusText = Properties.Resources.InsertProfilStatusText;
            }
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                return docObject as IDesignCurve;
            }
            protected override bool OnClickStart(Point cursorPos, Geometry.Line cursorRay)
            {
                DesignCurve curve = InteractionContext.Preselection as DesignCurve;
                if (curve == null)
                    return false;

                // The curve becomes the only selection before the validate command runs, because
                // that command works from the active selection. The method returns false on both
                // paths.
                Window.ActiveContext.SingleSelection = curve;
                Command.Execute("Weldments_v25r1.InsertUPEDrawValidate");
                return false;
            }
            protected override bool OnDragEvent(Point cursorPos, Geometry.Line cursorRay)
            {
                return false;
            }
            void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                layout.AddButtonGroup(2, new Command[] { Command.GetCommand("Weldments_v25r1.InsertUPEDrawValidate"), Command.GetCommand("Weldments_v25r1.ProfilRotateDrawBody") });
                SetToolGuideLayout(layout);
            }
            void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertUPEProfilComboBox.Command.Text;
            }
            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    // The current text is read on enable because TextChanged reports only later
                    // changes. The handler is removed on disable so that a disabled tool stops
                    // tracking the combo box.
                    type = InsertUPEProfilComboBox.Command.Text;
                    InsertUPEProfilComboBox.Command.TextChanged += typeCommand_TextChanged;
                }
                else
                    InsertUPEProfilComboBox.Command.TextChanged -= typeCommand_TextChanged;
            }
        }
    }
}
