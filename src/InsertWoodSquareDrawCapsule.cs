/*
 * Registers a license-gated command that puts a curve-picking tool into the active window;
 * clicking a design curve with that tool selects it and runs the validate command, which sweeps
 * the wood square profile along it. The profile and sweep combo boxes are initialized together
 * with the command, so the tool can read their text later. While the tool is enabled it keeps a
 * copy of the profile combo text in a field, subscribing to the combo's TextChanged event on
 * enable and unsubscribing on disable.
 */
using System;
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Display;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using TrimmedCurve = SpaceClaim.Api.V22.Geometry.ITrimmedCurve;
using PointUV = SpaceClaim.Api.V22.Geometry.PointUV;
using Color = System.Drawing.Color;
using System.Windows.Forms;
using Cryptlex;


namespace SpaceClaim.Api.V22.Examples
{
    class InsertWoodSquareDrawCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertWoodSquareDraw";

        public InsertWoodSquareDrawCapsule() : base(CommandName, Examples.Properties.Resources.InsertSquareDrawText, Examples.Properties.Resources.WoodSquareProfile, Examples.Properties.Resources.InsertSquareDrawHint) { }
        /// <summary>
        /// The command starts disabled and OnUpdate decides when to enable it; the combo boxes are
        /// set up here so their Command objects exist before the tool or validate step reads their
        /// Text.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false; //dans false
            InsertWoodSquareProfilComboBox.Initialize();
            InsertWoodSquareBalayageComboBox.Initialize();
        }

        /// <summary>
        /// Runs whenever the UI refreshes command state; disabling first means any path that does
        /// not reach the success branch, including an exception, leaves the command disabled.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                var isGenuinResult = LexActivator.IsLicenseGenuine();
                var isGenuinTrialResult = LexActivator.IsTrialGenuine();

                // LexActivator returns 0 (LA_OK) on success, so either a genuine license or a
                // genuine trial enables the command.
                if (isGenuinResult == 0 || isGenuinTrialResult == 0)
                {
                    string message = "License is activated: " + isGenuinResult;
                    command.IsEnabled = true;
                }
                else
                {
                    string message1 = "License is not activated: " + isGenuinResult;
                    command.IsEnabled = false;
                }

            }
            catch (LexActivatorException ex)
            {
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(message);
            }

        }

        /// <summary>
        /// Without an active window there is nowhere to set the tool, so nothing happens.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            window.SetTool(new InsertSquareDraw());
        }

        class InsertSquareDraw : Tool
        {
            /// <summary>
            /// Holds the profile size text, set on enable and refreshed on every TextChanged of the
            /// profile combo.
            /// </summary>
            string type;

            public InsertSquareDraw() : base(InteractionMode.Solid) { }

            public override string OptionsXml
            {
                get { return Properties.Resources.InsertWoodSquareProfilOptions; }
            }

            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }

            private void Reset()
            {
                Rendering = null;
                // Limits hovering and picking to design curves and components.
                SelectionTypes = new Type[] { typeof(DesignCurve), typeof(IComponent) };
                StatusText = Examples.Properties.Resources.InsertProfilStatusText;

            }
            /// <summary>
            /// Design curves and components pass through as they are; anything else maps to null so
            /// it cannot be selected.
            /// </summary>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                IDesignCurve designCurve = docObject as IDesignCurve;
                if (designCurve != null) return docObject as IDesignCurve;
                IComponent comp = docObject as IComponent;
                if (comp != null) return docObject as IComponent ?? docObject.GetAncestor<IComponent>();
                return null; ;
            }

            /// <summary>
            /// The curve must become the single selection before the validate command runs, because
            /// that command sweeps whatever is currently selected.
            /// </summary>
            protected override bool OnClickStart(System.Drawing.Point cursorPos, Line cursorRay)
            {

                DesignCurve dc = InteractionContext.Preselection as DesignCurve;
                if (dc == null) return false;
                Window.ActiveContext.SingleSelection = dc;
                Command.Execute("Weldments_v25r1.InsertWoodSquareDrawValidate");
                return false;

            }

            /// <summary>
            /// Drags are not handled by this tool.
            /// </summary>
            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }

            /// <summary>
            /// The tool guide button runs the same validate command on the current selection, as an
            /// alternative to clicking a curve.
            /// </summary>
            private void InitializeToolGuides()
            {
                ToolGuideLayout tgl = new ToolGuideLayout();
                tgl.AddButton(Command.GetCommand("Weldments_v25r1.InsertWoodSquareDrawValidate"));
                SetToolGuideLayout(tgl);
            }

            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertWoodSquareProfilComboBox.Command.Text;
            }

            /// <summary>
            /// Subscribing on enable and unsubscribing on disable keeps one handler attached, so
            /// repeated enabling does not stack handlers.
            /// </summary>
            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    type = InsertWoodSquareProfilComboBox.Command.Text;
                    InsertWoodSquareProfilComboBox.Command.TextChanged += typeCommand_TextChanged;
                }
                else InsertWoodSquareProfilComboBox.Command.TextChanged -= typeCommand_TextChanged;
            }
        }
    }
}
