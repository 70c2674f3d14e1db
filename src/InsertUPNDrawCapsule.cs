/*
 * Registers a command that, once a licence or trial check passes, installs an interactive tool for
 * picking the design curve a channel profile is swept along. OnUpdate repeats the licence check
 * and sets the command's enabled state from it. OnExecute gives the active window a nested tool.
 * That tool accepts only design-curve preselections. On a click it makes the curve the single
 * selection and runs the validate command by name, and that command builds the geometry. While
 * enabled, the tool also keeps a copy of the profile combo box's text through a TextChanged
 * handler that it attaches and detaches.
 */
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System;
using System.Drawing;
using System.Windows.Forms;
using Cryptlex;
using Point = System.Drawing.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertUPNDrawCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertUPNDraw";

        public InsertUPNDrawCapsule()
            : base(
                CommandName,
                Properties.Resources.InsertUPNDrawText,
                Properties.Resources.InsertUPNProfil,
                Properties.Resources.InsertUPNDrawHint)
        {
        }
        protected override void OnInitialize(Command command)
        {
            // Starts disabled until OnUpdate's licence check allows it. Both combo boxes are
            // initialized here, before the tool or the validate command reads their text.
            command.IsEnabled = false;
            InsertUPNProfilComboBox.Initialize();
            InsertUPNBalayageComboBox.Initialize();
        }
        protected override void OnUpdate(Command command)
        {
            // Defaults to disabled, so the exception path below, which never sets the flag, leaves
            // the command off.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int status = LexActivator.IsLicenseGenuine();
                int stat = LexActivator.IsTrialGenuine();
                // Either a genuine licence or a genuine trial is enough to enable the command.
                if (status == LexStatusCodes.LA_OK || stat == LexStatusCodes.LA_OK)
                {
                    string str = string.Format("License is activated: " + status);
                    command.IsEnabled = true;
                }
                else
                {
                    string stq = string.Format("License is not activated: " + status);
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                string message = string.Format("Error code: " + ex.Code + "" + " Error message: " + ex.Message);
                // Licensing library failures are shown in a message box, and the command stays
                // disabled.
                MessageBox.Show(message);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            // Without an active window there is nowhere to install the tool, so execution does
            // nothing.
            if (window == null)
                return;
            window.SetTool(new InsertUPNDraw());
        }

        /// <summary>
        /// A selection tool in solid mode. It only forwards the clicked curve to the validate
        /// command and never starts a drag.
        /// </summary>
        class InsertUPNDraw : SpaceClaim.Api.V22.Tool
        {
            public InsertUPNDraw()
                : base(InteractionMode.Solid)
            {
            }

            public override string OptionsXml
            {
                get { return Properties.Resources.InsertUPNProfilOptions; }
            }

            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }

            private void Reset()
            {
                Rendering = null;

                // specify the object types that we want to select
                SelectionTypes = new Type[] { typeof(DesignCurve), typeof(IComponent) };

                // also provide the appropriate status text
                StatusText = Properties.Resources.InsertProfilStatusText;
            }

            /// <summary>
            /// Components are listed in SelectionTypes but are rejected here, so only design curves
            /// can become the preselection.
            /// </summary>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // if the user selects a design curve return it
                if (docObject is IDesignCurve)
                    return docObject;

                // not a valid selection
                return null;
            }


            /// <summary>
            /// Returns false in every case, so no drag follows. The click's whole effect is the
            /// selection change and the validate command run.
            /// </summary>
            protected override bool OnClickStart(Point cursorPos, Line cursorRay)
            {
                DesignCurve circle = InteractionContext.Preselection as DesignCurve;
                if (circle == null)
                    return false;

                // The validate command reads the active context's selection, so the curve must be
                // selected before that command executes.
                Window.ActiveContext.SingleSelection = circle;
                Command.Execute("Weldments_v25r1.InsertUPNDrawValidate");
                return false;
            }

            protected override bool OnDragEvent(Point cursorPos, Line cursorRay)
            {
                return false;
            }


            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();

                // Shows the validate and rotate commands, looked up by name, as one button group
                // in the tool guide.
                layout.AddButtonGroup(2, new Command[]
                    {
                        Command.GetCommand("Weldments_v25r1.InsertUPNDrawValidate"),
                        Command.GetCommand("Weldments_v25r1.ProfilRotateDrawBody")
                    });

                SetToolGuideLayout(layout);
            }


            private string type;
            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertUPNProfilComboBox.Command.Text;
            }


            /// <summary>
            /// The current text is read first because the handler only sees later changes.
            /// Detaching on disable stops the tool from receiving combo box events while it is
            /// switched off.
            /// </summary>
            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    type = InsertUPNProfilComboBox.Command.Text;
                    InsertUPNProfilComboBox.Command.TextChanged += typeCommand_TextChanged;
                }
                else
                    InsertUPNProfilComboBox.Command.TextChanged -= typeCommand_TextChanged;
            }
        }
    }
}
