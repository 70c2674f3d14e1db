/*
 * Provides a ribbon command that is enabled only while a license or trial check passes, and that
 * installs an interactive tool on the active window. The tool lets the user click a design curve;
 * the curve becomes the single selection and the rectangle-validate command is run to build the
 * tube. Initializing the capsule also initializes the section and placement combo boxes that the
 * validate command later reads. While enabled, the tool keeps the current section text in a field
 * and listens for changes to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cryptlex;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = System.Drawing.Point;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Examples.Properties;

namespace SpaceClaim.Api.V22.Examples
{
    internal class InsertRectangleDrawCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertRectangleDraw";
        public InsertRectangleDrawCapsule()
            : base(CommandName, Resources.InsertRectangleDrawText, Resources.InsertRectangleProfilImage, Resources.InsertRectangleDrawHint)
        {
        }

        #region Capsule methods
        protected override void OnInitialize(Command command)
        {
            // The command stays disabled until OnUpdate has run the license check.
            command.IsEnabled = false;
            // The section and placement combo commands are created here, before any tool or
            // validate step reads their Text.
            InsertRectangleProfilComboBox.Initialize();
            ProfilPlacementComboBox.Initialize();
        }
        protected override void OnUpdate(Command command)
        {
            // Disabled first, so if the license calls throw, the catch block leaves the command
            // disabled.
            command.IsEnabled = false;
            try
            {
                string productData = "PRODUCT_DATA_PLACEHOLDER";
                // Product data and product id are set before either status query, since both
                // queries depend on them.
                LexActivator.SetProductData(productData);

                string productId = "PRODUCT_ID_PLACEHOLDER";

                LexActivator.SetProductId(productId, LexActivator.PermissionFlags.LA_USER);

                int errorCode = LexActivator.IsLicenseGenuine();

                int isTrialGenuine = LexActivator.IsTrialGenuine();

                // Either a genuine full license or a genuine trial is enough to enable the
                // command.
                if (errorCode == LexStatusCodes.LA_OK || isTrialGenuine == LexStatusCodes.LA_OK)
                {
                    string licenseActStatus = "License is activated: " + errorCode;
                    command.IsEnabled = true;
                }
                else
                {
                    string licenseActStatus = "License is not activated: " + errorCode;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException e)
            {
                string errorMessage = "Error code: " + e.Code + " Error message: " + e.Message;
            }
        }

        #region OnExecute
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {

            Window window = Window.ActiveWindow;

            if (window == null)
                return;
            // Setting the tool is the whole action; the tube is built later, when the tool's click
            // runs the validate command.
            window.SetTool(new InsertRectangleDraw());
        }
        #endregion
        #endregion

        /// <summary>
        /// Solid-mode tool whose clicks accept design curves and pass them to the validate command;
        /// it has no drag behaviour.
        /// </summary>
        private class InsertRectangleDraw : Tool
        {
            public InsertRectangleDraw()
                : base(InteractionMode.Solid)
            {
            }

            #region Tool methods
            public override string OptionsXml { get { return Properties.Resources.InsertRectangleDrawOptions; } }
            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }
            private void Reset()
            {
                Rendering = null;
                // Design curves and components are the only selectable types while this tool is
                // active.
                SelectionTypes = new Type[] { typeof(DesignCurve), typeof(IComponent) };
                StatusText = Resources.InsertProfilStatusText;
            }
            /// <summary>
            /// A design curve or component is returned as the selection target; any other object
            /// gives null and cannot be selected.
            /// </summary>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                var profil = docObject as IDesignCurve;
                if (profil != null)
                    return docObject as IDesignCurve;

                var comp = docObject as IComponent;
                if (comp != null)
                    return docObject as IComponent ?? docObject.GetAncestor<IComponent>();
                return null;
            }
            /// <summary>
            /// The click works on the preselected object under the cursor, and anything that is not
            /// a DesignCurve is ignored.
            /// </summary>
            protected override bool OnClickStart(Point cursorPos, Line cursorRay)
            {
                DesignCurve designcurve = InteractionContext.Preselection as DesignCurve;
                if (designcurve == null)
                {
                    return false;
                }
                // The validate command reads the active selection, so the clicked curve must be
                // made the selection before it runs.
                Window.ActiveContext.SingleSelection = designcurve;
                Command.Execute("Weldments_v25r1.InsertRectangleDrawValidate");

                // Returns false in both branches; OnDragEvent also returns false.
                return false;
            }
            protected override bool OnDragEvent(Point cursorPos, Line cursorRay)
            {
                return false;
            }
            #endregion Tool methods

            #region Tool Guides
            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                // The validate and rotate commands form a group of two buttons, and the
                // sweep-setting command is added as a separate button.
                layout.AddButtonGroup(2, new Command[] { Command.GetCommand(InsertRectangleDrawValidateCapsule.CommandName),
                                                         Command.GetCommand(ProfilRotateDrawBodyCapsule.CommandName)
                                                       });
                layout.AddButton(Command.GetCommand(InsertRectangleDrawBalayageCapsule.CommandName));
                SetToolGuideLayout(layout);
            }
            #endregion Tool Guides

            #region Respond to changes in the profil commands

            private string type;
            void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertRectangleProfilComboBox.Command.Text;
            }

            /// <summary>
            /// The handler is attached on enable and removed on disable, so it stays on the shared
            /// combo command only while the tool is active; both steps must stay paired.
            /// </summary>
            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    // Reads the current text first, because TextChanged fires only on later
                    // changes.
                    type = InsertRectangleProfilComboBox.Command.Text;
                    InsertRectangleProfilComboBox.Command.TextChanged += typeCommand_TextChanged;
                }
                else
                    InsertRectangleProfilComboBox.Command.TextChanged -= typeCommand_TextChanged;
            }


            #endregion
            #region Private accessors

            /// <summary>
            /// Gives null when there is no active window, no single selection, or the selection is
            /// not a design curve.
            /// </summary>
            static IDesignCurve SelectedDesignCurve
            {

                get
                {
                    Window window = V22.Window.ActiveWindow;
                    if (window == null)
                        return null;

                    IDocObject selection = window.ActiveContext.SingleSelection;
                    if (selection == null)
                        return null;

                    return selection as IDesignCurve;
                }
            }
            #endregion
        }
    }

}
