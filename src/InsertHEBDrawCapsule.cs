/*
 * Adds a toolbar command that, when enabled by a license check, installs an interactive tool for
 * picking design curves to receive a section. OnUpdate runs the licensing library's license and
 * trial checks and enables the command when either passes. OnExecute swaps in the nested tool.
 * Clicking a curve makes it the only selection and runs the validate command by name, and that
 * command builds the geometry. While the tool is enabled it follows the section combo box's text
 * through a TextChanged subscription, which is removed again when the tool is disabled.
 */
using System.Windows.Forms;
using System.Drawing;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Point = System.Drawing.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertHEBDrawCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertHEBDraw";

        public InsertHEBDrawCapsule()
            : base(CommandName, Resources.InsertHEBDrawText, Resources.InsertHEAProfilImage, Resources.InsertHEBDrawHint)
        {
        }

        /// <summary>
        /// The command starts disabled and OnUpdate decides later. Both combo boxes are created
        /// here, so their commands exist before the tool or the validate command reads their text.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
            InsertHEBProfilComboBox.Initialize();
            InsertHEBBalayageComboBox.Initialize();
        }

        protected override void OnUpdate(Command command)
        {
            // Disabling first means that when the license calls throw, the command stays off once
            // the message box has been shown.
            command.IsEnabled = false;

            try
            {
                // Fournissez les informations d'initialisation de LexActivator
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                // Product data and ID are set again on every update, before the two genuineness
                // checks.
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                // Vérifiez le statut de la licence
                int res = Cryptlex.LexActivator.IsLicenseGenuine();
                int trial = Cryptlex.LexActivator.IsTrialGenuine();

                // A return of 0 from either check enables the command, so a passing trial check
                // alone is enough even when the license check fails.
                if (res == 0 || trial == 0)
                {
                    // La licence est valide
                    string message = "License is activated: " + res;
                    command.IsEnabled = true;
                }
                else
                {
                    // La licence n'est pas valide
                    string message = "License is not activated: " + res;
                    command.IsEnabled = false;
                }
            }
            catch (Cryptlex.LexActivatorException ex)
            {
                // Gère les exceptions de LexActivator
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(message);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            // Without an active window there is nothing to attach the tool to, so the click does
            // nothing.
            if (window == null)
                return;
            window.SetTool(new InsertHEBDraw());
        }

        /// <summary>
        /// Interactive tool in solid mode: a click on a preselected design curve hands off to the
        /// validate command, and dragging is ignored.
        /// </summary>
        private class InsertHEBDraw : Tool
        {
            private string type;

            public InsertHEBDraw()
                : base(InteractionMode.Solid)
            {
            }

            // This property is required to return XML that indicates this tool supports the enhanced selection mode.
            public override string OptionsXml
            {
                get
                {
                    return Resources.InsertHEBProfilOptions;
                }
            }

            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }

            private void Reset()
            {
                // Clearing Rendering removes any preview. Picking is limited to design curves and
                // components.
                Rendering = null;
                SelectionTypes = new[]
                {
                    typeof(DesignCurve),
                    typeof(IComponent)
                };
                StatusText = Resources.InsertProfilStatusText;
            }

            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // Anything that is not a design curve comes back as null, so only curves are
                // offered to the tool.
                return docObject as IDesignCurve;
            }

            protected override bool OnClickStart(Point cursorPos, Line cursorRay)
            {
                // The click only acts when the object under the cursor is a design curve. Any
                // other click is ignored.
                DesignCurve designCurve = InteractionContext.Preselection as DesignCurve;
                if (designCurve == null) return false;

                // The curve is made the single selection because the validate command reads the
                // active selection and enables only when every selected object is a design curve.
                Window.ActiveContext.SingleSelection = designCurve;
                Command.Execute("Weldments_v25r1.InsertHEBDrawValidate");

                // Returning false means no drag operation follows the click.
                return false;
            }

            protected override bool OnDragEvent(Point cursorPos, Line cursorRay)
            {
                return false;
            }

            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                // The tool guide holds two buttons: the validate command and the rotate command,
                // both looked up by name.
                layout.AddButtonGroup(2,
                    Command.GetCommand("Weldments_v25r1.InsertHEBDrawValidate"),
                    Command.GetCommand("Weldments_v25r1.ProfilRotateDrawBody")
                );


                SetToolGuideLayout(layout);
            }

            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertHEBProfilComboBox.Command.Text;
            }

            protected override void OnEnable(bool enable)
            {
                // The field is read once on enable and then kept current by the handler. Removing
                // the handler on disable pairs each subscription with one removal.
                if (enable)
                {
                    type = InsertHEBProfilComboBox.Command.Text;
                    InsertHEBProfilComboBox.Command.TextChanged += typeCommand_TextChanged;
                }
                else
                {
                    InsertHEBProfilComboBox.Command.TextChanged -= typeCommand_TextChanged;
                }
            }

        }
    }
}
