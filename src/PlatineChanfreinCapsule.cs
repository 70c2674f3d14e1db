/*
 * Adds a toolbar command that is enabled only while a license or trial passes the LexActivator
 * checks, and that starts a face-picking tool in the active window. OnInitialize creates four
 * spin-box commands, OnUpdate sets the enabled flag, and OnExecute installs the nested tool. The
 * tool limits selection to design faces and ignores clicks and drags. Its tool guide has a single
 * button, the command registered under PlatineChanfreinValidateCapsule.CommandName.
 */
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using RU = SpaceClaim.Api.V22.Examples.Properties.Resources;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Geometry;
using System.Windows.Forms;
using static SpaceClaim.Api.V22.Command;
using static SpaceClaim.Api.V22.Window;
using static SpaceClaim.Api.V22.UI.ToolGuide;
using static SpaceClaim.Api.V22.Examples.WriteBlock;
using Cryptlex;
using System.Drawing;

namespace SpaceClaim.Api.V22.Examples
{
    //create the capsule for the add-in
    class PlatineChanfreinCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.PlatineChanfrein";
        public PlatineChanfreinCapsule()
            : base(CommandName, //identifies the command
                RU.PlatineChanfreinText, //Result of language service (file resources.fr-fr.json) change according to language culture
                RU.PlatineChanfrein,
                RU.PlatineChanfreinHint)
        {
        }


        protected override void OnInitialize(Command command)
        {
            // The command stays disabled until OnUpdate's license check passes.
            command.IsEnabled = false;

            // The spin-box commands are created here, before any code reads their Value, because
            // Value looks each command up by name.
            PlatineChanfreinLongueurSpinBox.Initialize();
            PlatineChanfreinLargeurSpinBox.Initialize();
            PlatineChanfreinHauteurSpinBox.Initialize();
            PlatineChanfreinDimensionSpinBox.Initialize();
        }

        /// <summary>
        /// The command is reset to disabled first, so any path that does not reach the success
        /// branch leaves the button off. This includes a LexActivator exception.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            //Command initialisé a FALSE pour la publication d'activation
            command.IsEnabled = false;

            try
            {
                //Set ProductData on the product
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                // The product data and ID are set on each update, before the genuineness queries
                // that depend on them.
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                //Verify if the License is Genuine
                int licenseGenuineResult = LexActivator.IsLicenseGenuine();

                //Verify if the License is in trial
                int trialGenuineResult = LexActivator.IsTrialGenuine();

                // Either check is enough. For example, if the license check returns a non-OK code
                // but the trial check returns LA_OK, the button is still enabled.
                if (licenseGenuineResult == LexStatusCodes.LA_OK || trialGenuineResult == LexStatusCodes.LA_OK)
                {

                    //message de confirmation pour indiquer l'état de la license
                    string crypyMsg = "License is activated: " + licenseGenuineResult;

                    //Activation du bouton Platine
                    command.IsEnabled = true;

                }
                else
                {
                    //message d'erreur si la license n'est pas enregistrée ou valable
                    string cryptMsg = "License is not activated: " + licenseGenuineResult;

                    //Désactivation du bouton Platine
                    command.IsEnabled = false;


                }
            }
            catch (LexActivatorException ex)
            {
                // The failure is reported in a message box. The command stays disabled because of
                // the reset at the top of the method.
                string CrypyMs = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(CrypyMs);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;

            // Without an active window there is nowhere to install the tool, so nothing happens.
            if (window == null)
                return;
            window.SetTool(new PlatineChanfrein());
        }

        /// <summary>
        /// This tool only manages selection and the tool guide. The shown code builds no geometry
        /// here.
        /// </summary>
        class PlatineChanfrein : Tool
        {
            private string type;

            public PlatineChanfrein()
                : base(InteractionMode.Solid)
            {
            }

            /// <summary>
            /// The options panel layout is read from a resource string.
            /// </summary>
            public override string OptionsXml => RU.PlatineChanfreinOptions;

            protected override void OnInitialize()
            {
                InitializeToolGuides();
            }

            /// <summary>
            /// Only faces pass. Any other selected object turns into null through the as-cast.
            /// </summary>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                return docObject as IDesignFace;

            }

            /// <summary>
            /// Returning false reports the click as unhandled.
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

                // The single guide button is found by command name, so that command must already
                // exist when the tool initializes.
                layout.AddButton(Command.GetCommand(PlatineChanfreinValidateCapsule.CommandName));

                SetToolGuideLayout(layout);
            }

            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                
            }
        }
    }
}
