/*
 * Registers a second license-gated command that installs a selection-only tool for bent square
 * tubes, matching the previous file's capsule. Its command stays disabled until LexActivator
 * reports a genuine license or trial. Running it sets a tool on the active window that accepts
 * only design curves and components and does nothing on click or drag. Geometry is built when the
 * user presses the tool's single tool-guide button, which runs the command registered under
 * InsertSquareDrawBendValidateCapsule.CommandName.
 */
using System;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using SpaceClaim.Api.V22.Examples.Properties;
using Application = SpaceClaim.Api.V22.Application;
using System.Drawing;
using Cryptlex;
using Color = System.Drawing.Color;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertSquareDrawBendCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertSquareDrawBend";

        public InsertSquareDrawBendCapsule()
            : base(CommandName,
            Resources.InsertSquareDrawText,
            Resources.TubeBend,
            Resources.InsertSquareDrawHint)
        {

        }
        protected override void OnInitialize(Command command)
        {
            // Disabled at start; only the license check in OnUpdate enables it.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Reset before the checks, so any failure or caught exception leaves it disabled.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int result1 = LexActivator.IsLicenseGenuine();
                int result2 = LexActivator.IsTrialGenuine();
                // Either check returning 0 is enough to enable the command.
                if (result1 == 0 || result2 == 0)
                {
                    string licensemessage = "License is activated: " + result1;
                    command.IsEnabled = true;
                }
                else
                {
                    string licensemessage = "License is not activated: " + result1;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException e)
            {
                var errormessage = "Error code: " + e.Code + " Error message: " + e.Message;
                // Reports the LexActivator error code and message; the command stays disabled.
                MessageBox.Show(errormessage);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            // With no active window the tool cannot be installed, so nothing happens.
            if (window == null)
                return;
            window.SetTool(new InsertSquareDraw());
        }

        /// <summary>
        /// Tool that only filters selection and offers the Validate button; it creates no geometry
        /// itself.
        /// </summary>
        class InsertSquareDraw : Tool
        {
            public InsertSquareDraw()
            : base(InteractionMode.Solid)
            {

            }

            private string type;
            public override string OptionsXml
            {
                get
                {
                    return Resources.SquareCroquageOptions;
                }
            }

            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();

            }

            private void Reset()
            {
                Rendering = null;
                // Limits picking to design curves and components, the kinds the validate command
                // reads.
                SelectionTypes = new Type[] { typeof(DesignCurve), typeof(IComponent) };
                StatusText = Resources.InsertProfilStatusText;

            }

            /// <summary>
            /// Returns design curves as themselves, then components; anything else is rejected with
            /// null.
            /// </summary>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                var designCurve = docObject as IDesignCurve;
                if (designCurve != null)
                    return docObject as IDesignCurve;

                var component = docObject as IComponent;
                if (component != null)
                    return docObject as IComponent ?? docObject.GetAncestor<IComponent>();

                return null;
            }

            /// <summary>
            /// Click and drag are left unhandled; the work happens in the tool-guide command.
            /// </summary>
            protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }

            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }
            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                // Links the button to the validate command by its registered name.
                layout.AddButton(Command.GetCommand(InsertSquareDrawBendValidateCapsule.CommandName));
                SetToolGuideLayout(layout);
            }
            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertSquareProfilComboBox.Command.Text;
            }
            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    type = InsertSquareProfilComboBox.Command.Text;
                    // Subscribes while enabled and unsubscribes when disabled, so handlers on the
                    // shared combo box do not accumulate.
                    InsertSquareProfilComboBox.Command.TextChanged += typeCommand_TextChanged;
                    
                }
                else
                    InsertSquareProfilComboBox.Command.TextChanged -= typeCommand_TextChanged;
            }
        }
    }
}
