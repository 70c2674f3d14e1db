/*
 * Adds a ribbon command that, once the LexActivator license or trial checks pass, installs a tool
 * in the active window for choosing a design curve. Initialization creates the profile-size and
 * sweep comboboxes that the tool and the validate command read. A click on a preselected design
 * curve makes it the single selection and runs the InsertWoodRectangleDrawValidate command. That
 * command sweeps a rectangle of the chosen combobox size along each selected curve.
 */
using System;
using System.Windows.Forms;
using SpaceClaim.AddInLibrary;
using SpaceClaim.Api.V22;

using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;

using SpaceClaim.Api.V22.Display;
using Cryptlex;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Image = System.Drawing.Image;
using System.Drawing;
using Frame = SpaceClaim.Api.V22.Geometry.Frame;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertWoodRectangleDrawCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertWoodRectangleDraw";
        public InsertWoodRectangleDrawCapsule() : base(CommandName, Resources.InsertRectangleDrawText, Resources.WoodRectangleProfile, Resources.InsertRectangleDrawHint)
        { }

        /// <summary>
        /// Starts the command disabled and creates both combobox commands so later lookups by their
        /// command names can find them.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
            // Initialize the comboBox to be fixed to the items we specify
            InsertWoodRectangleProfilComboBox.Initialize();
            InsertWoodRectangleBalayageComboBox.Initialize();
        }

        protected override void OnUpdate(Command command)
        {
            // Disabling first means a thrown LexActivatorException leaves the command disabled,
            // because the catch block only reports the error.
            command.IsEnabled = false;
            //activation de l'outil 
            try
            {
                //******************** DEBUT CONNECTION DU LOGICIEL ****************
                // Set other license properties as required
                LexActivator.SetProductData(
                "YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                //******************** FIN CONNECTION DU LOGICIEL ****************

                //isLicenseGenuine teste la licence et isTrialGenuine teste si il y a une licence d'essai valide
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                // Either a genuine full license or a genuine trial enables the command. Any other
                // status code from both checks keeps it disabled.
                if (isLicenseGenuine == LexStatusCodes.LA_OK || isTrialGenuine == LexStatusCodes.LA_OK)
                {
                    string LicencePresenteEtOK = "License is activated: " + isLicenseGenuine;

                    command.IsEnabled = true;
                }
                else
                {
                    string LicencePasPresEtOK = "License is not activated: " + isLicenseGenuine;


                    // Bloc de code à exécuter si la condition est fausse
                    command.IsEnabled = false;

                }
                ;
            }

            catch (LexActivatorException ex)
            {
                // Handle LexActivator failure
                string NotConnectAtAll = "Error code: " + ex.Code + " Error message: " + ex.Message;
                // The command stays disabled here because it was switched off before the license
                // checks ran.
                MessageBox.Show(NotConnectAtAll);
            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            // With no active window there is nowhere to set the tool, so the command does nothing.
            if (window == null)
                return;
            window.SetTool(new InsertRectangleDraw());
        }



        // This class is the tool that lets the user select the curve
        // along which the rectangle profile is swept
        private class InsertRectangleDraw : Tool
        {
            public InsertRectangleDraw() : base(InteractionMode.Solid) { }
            public override string OptionsXml
            {
                get { return Resources.InsertWoodRectangleProfilOptions; }
            }

            protected override void OnInitialize()
            {
                Reset();
                // initilize the tool buttons
                InitializeToolGuides();
            }


            void Reset()
            {
                // Select a component or design curve
                Rendering = null;
                // Components are listed as selectable, but AdjustSelection turns every non-curve
                // object into null, so in practice only design curves can be picked.
                SelectionTypes = new[] { typeof(DesignCurve), typeof(IComponent) };
                StatusText = Resources.InsertProfilStatusText;
            }


            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // Returns null for anything that is not an IDesignCurve, which rejects it as a
                // selection.
                return docObject as IDesignCurve;

            }

            /// <summary>
            /// Returning false in every case means a click never starts a drag. A click with no
            /// DesignCurve under the cursor changes nothing.
            /// </summary>
            protected override bool OnClickStart(System.Drawing.Point cursorPos, Line cursorRay)
            {
                // Select the curve and run the validate command
                DesignCurve curveSelected = InteractionContext.Preselection as DesignCurve;
                if (curveSelected == null)
                    return false;

                // The validate command sweeps along each design curve in the active selection, so
                // the clicked curve must be selected before it runs.
                Window.ActiveContext.SingleSelection = curveSelected;

                Command.Execute("Weldments_v25r1.InsertWoodRectangleDrawValidate");

                return false;
            }

            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }


            // The buttons needed to set the parameters of the tool
            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                // Exposes the same validate command as a tool-guide button, so a curve that is
                // already selected can be swept without clicking it again.
                layout.AddButton(SpaceClaim.Api.V22.Command.GetCommand("Weldments_v25r1.InsertWoodRectangleDrawValidate"));
                SetToolGuideLayout(layout);
            }

            /// <summary>
            /// Holds the current profile combobox text, read when the tool is enabled and refreshed
            /// on each text change.
            /// </summary>
            private string type;
            void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertWoodRectangleProfilComboBox.Command.Text;
            }

            /// <summary>
            /// Subscribes when the tool is enabled and unsubscribes when it is disabled. Removing a
            /// new delegate for the same instance method detaches the earlier handler, so handlers
            /// do not accumulate across re-enables.
            /// </summary>
            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    type = InsertWoodRectangleProfilComboBox.Command.Text;
                    InsertWoodRectangleProfilComboBox.Command.TextChanged += new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
                }
                else
                    InsertWoodRectangleProfilComboBox.Command.TextChanged -= new EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);

            }

        }
    }
}
