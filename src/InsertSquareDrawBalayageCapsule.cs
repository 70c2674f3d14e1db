/*
 * Provides a sweep command that is enabled only when the LexActivator license or trial check
 * returns 0, and that installs a selection tool in the active window when executed. The tool
 * limits picking to design curves and components. It shows one tool guide button, which runs the
 * validate command that builds the swept tube from the current selection. While enabled, the tool
 * keeps the square profile combo box text in a field by subscribing to its text changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cryptlex;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertSquareDrawBalayageCapsule : CommandCapsule
    {
        #region Construction / creation

        public const string CommandName = "Weldments_v25r1.InsertSquareDrawBalayage";

        public InsertSquareDrawBalayageCapsule() :
            base(CommandName, Resources.SweepText, Resources.Balayage, Resources.InsertDrawBalayageHint) { }

        #endregion

        #region Event handlers

        protected override void OnInitialize(Command command)
        {
            // Starts disabled, so the command stays off until OnUpdate has checked the license.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Reset to disabled on each update, so a throwing activation call below leaves the
            // command off.
            command.IsEnabled = false;

            try
            {
                // Set activation parameters
                LexActivator.SetProductData(@"<PRODUCT_DATA>");
                // Product data and ID are set before the genuineness checks below, which depend on
                // them.
                LexActivator.SetProductId(@"<PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER); //ProductId

                // validate the license
                int isLicenseGenuine = LexActivator.IsLicenseGenuine(); // return à 0 si license valide ( valeur renvoyée par le SDK )
                int isTrialGenuine = LexActivator.IsTrialGenuine(); // return à 0 si la période d'essai n'est pas expirée

                // Controle de la validité de la license
                if (isLicenseGenuine == 0 || isTrialGenuine == 0)
                {
                    string message = "License is activated: " + isLicenseGenuine;
                    // Either check returning 0 is enough: a valid license or an unexpired trial
                    // enables the command.
                    command.IsEnabled = true;
                }

                else
                {
                    string message = "License is not activated: " + isLicenseGenuine;

                    command.IsEnabled = false;
                }                     

            }
            catch (LexActivatorException ex)
            {
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                // An activation error shows its code and message to the user, and the command
                // stays disabled.
                MessageBox.Show(message);
            }
        }
        

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            // With no active window there is nowhere to set the tool, so execution does nothing.
            if (window == null)
                return;
            window.SetTool(new InsertSquareDraw());
        }

        #endregion

        #region InsertSquareDraw

        class InsertSquareDraw : Tool
        {
        #region Construction/creating
        /// <summary>
        /// Last profile text read from the square profile combo box, refreshed when the tool is
        /// enabled and on each text change.
        /// </summary>
        private string type;
        public InsertSquareDraw():base(InteractionMode.Solid){}

        public override string OptionsXml
        {
            get { return Resources.InsertSquareDrawOptions; }
        }
        
        protected override void OnInitialize()
        {
            Reset();
            InitializeToolGuides();
        }

        private void Reset()
        {
            Rendering = null;
            // Only design curves and components can be picked; AdjustSelection maps hovered
            // objects onto these types.
            SelectionTypes = new Type[] { typeof(DesignCurve), typeof(IComponent)  };
            StatusText = Resources.InsertDrawBalayageHint;
        }


        protected override IDocObject AdjustSelection(IDocObject docObject)
        {
            IDesignCurve designcurve = docObject as IDesignCurve;
                if (designcurve != null)
                    return docObject as IDesignCurve;

            IComponent component = docObject as IComponent;
                if (component != null)
                    return docObject as IComponent ?? docObject.GetAncestor<IComponent>();

            // Returning null makes every other kind of object unselectable while this tool is
            // active.
            return null;
        }

        protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
        {
            // Clicks are reported as not handled, because selection and the tool guide button
            // drive the work.
            return false;
        }

        protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
        {
            // Drags are likewise not handled by this tool.
            return false;
        }

        private void InitializeToolGuides()
        {
            ToolGuideLayout layout = new ToolGuideLayout();
            // The guide holds one button, the validate command, which sweeps the chosen profile
            // along the selected curves.
            layout.AddButton(Command.GetCommand(InsertSquareDrawBalayageValidateCapsule.CommandName));
            SetToolGuideLayout(layout);
        }


        private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
        {
            type = InsertSquareProfilComboBox.Command.Text;
        }

        #endregion

        #region Tool methods


        protected override void OnEnable(bool enable)
        {

            if (enable)
            {
                type = InsertSquareProfilComboBox.Command.Text;
                // Enable and disable must alternate: the removal below works with a new delegate
                // because delegates with the same target and method compare equal, while enabling
                // twice would subscribe twice.
                InsertSquareProfilComboBox.Command.TextChanged += new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
            }
            else
                InsertSquareProfilComboBox.Command.TextChanged -= new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);

        }

        #endregion

        }
        #endregion
    }
}
