/*
 * Defines a command that opens an interactive tool for picking a design curve to receive a square
 * tube, enabled only while licensed. OnInitialize registers the profile combo box and a check box.
 * OnUpdate enables the command only when the LexActivator license or trial check returns LA_OK,
 * and OnExecute installs the nested tool on the active window. A click on a preselected design
 * curve makes it the single selection and runs the validate command, which works on that
 * selection. While enabled, the tool keeps its type field in step with the profile combo box text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.AddInLibrary;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Matrix = SpaceClaim.Api.V22.Geometry.Matrix;
using Window = SpaceClaim.Api.V22.Window;
using Cryptlex;


namespace SpaceClaim.Api.V22.Examples
{
    class InsertSquareDrawCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertSquareDraw"; // DO NOT CHANGE! (Non-localizable)

        public InsertSquareDrawCapsule()
            : base(
                CommandName,
                Properties.Resources.InsertSquareDrawText,
                Properties.Resources.InsertSquareProfilImage,
                Properties.Resources.InsertSquareDrawHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled; OnUpdate decides enablement from the license checks.
            command.IsEnabled = false;
            // Registered here so these commands exist when the tool and the validate command look
            // them up by name.
            InsertSquareProfilComboBox.Initialize();
            BalayageCheckBox.Initialize();
        }


        protected override void OnUpdate(Command command)
        {

            // Cleared before the checks, so an exception from the license calls leaves the command
            // disabled.
            command.IsEnabled = false;

            try
            {
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int genuineLicense = Cryptlex.LexActivator.IsLicenseGenuine();
                int genuineTrial = Cryptlex.LexActivator.IsTrialGenuine();
                // Either a genuine activated license or a genuine trial is enough to enable the
                // command.
                if ((genuineLicense == LexActivatorCodes.LA_OK) || (genuineTrial == LexActivatorCodes.LA_OK))
                {
                    string message = "License is activated: " + genuineLicense;
                    command.IsEnabled = true;
                }
                else
                {
                    string message = "License is not activated: " + genuineLicense;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                // The license error code and message are shown to the user, and the command stays
                // disabled.
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(message);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            // With no active window there is nowhere to install the tool, so nothing happens.
            if (window == null)
                return;
            window.SetTool(new InsertSquareDraw());
        }

        /// <summary>
        /// Solid-mode tool that waits for a click on a design curve and passes it to the validate
        /// command through the selection.
        /// </summary>
        class InsertSquareDraw : Tool
        {
            /// <summary>
            /// Copy of the profile combo box text, set in OnEnable and refreshed on every text
            /// change.
            /// </summary>
            string type;
            public InsertSquareDraw() : base(InteractionMode.Solid) { }

            public override string OptionsXml
            {
                get { return Properties.Resources.InsertSquareDrawOptions; }
            }

            protected override void OnInitialize()
            {
                // Reset sets the selection filters and status text before the tool guide buttons
                // are laid out.
                Reset();
                InitializeToolGuides();
            }

            void Reset()
            {
                Rendering = null;

                // Only design curves and components can be selected while the tool runs.
                SelectionTypes = new[] { typeof(DesignCurve), typeof(IComponent) };


                StatusText = Properties.Resources.InsertProfilStatusText;
            }

            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // Design curves pass through unchanged, a component is returned as itself, and
                // anything else is refused by returning null.
                if (docObject is IDesignCurve)
                    return docObject as IDesignCurve;
                IComponent component = docObject as IComponent;
                if (component != null)
                    return component ?? docObject.GetAncestor<IComponent>();
                return null;
            }

            protected override bool OnClickStart(System.Drawing.Point cursorPos, Line cursorRay)
            {
                // Only a preselected DesignCurve triggers the action; any other click returns
                // false and does nothing.
                var designCurve = InteractionContext.Preselection as DesignCurve;
                if (designCurve == null)
                    return false;
                // The validate command reads the window selection, so the curve must be selected
                // before that command is executed.
                Window.ActiveContext.SingleSelection=designCurve;
                

                Command.Execute(InsertSquareDrawValidateCapsule.CommandName);

                return false;
            }

            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {

                // Drag events are ignored; the tool acts only on clicks.
                return false;
            }


            void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();

                // The tool guide shows two buttons: the validate command and the command named
                // InsertSquareDrawBalayage.
                layout.AddButton(Command.GetCommand(InsertSquareDrawValidateCapsule.CommandName));
                layout.AddButton(Command.GetCommand("Weldments_v25r1.InsertSquareDrawBalayage"));




                SetToolGuideLayout(layout);
            }

            void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                
                // Runs on every combo box text change while the tool is enabled.
                type = InsertSquareProfilComboBox.Command.Text;
                
            }


            protected override void OnEnable(bool enable)
            {
                // The handler is attached on enable and detached on disable. Removing a newly
                // built delegate works because delegates for the same target and method compare
                // equal. The type field is seeded first so it holds the current text before any
                // change arrives.
                if (enable)
                {
                    type = InsertSquareProfilComboBox.Command.Text;
                    InsertSquareProfilComboBox.Command.TextChanged += new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);

                }
                else

                    InsertSquareProfilComboBox.Command.TextChanged -= new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);

            }


        }
    }
}
