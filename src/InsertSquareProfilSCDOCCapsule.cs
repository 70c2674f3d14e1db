/*
 * Provides a command, enabled only when a LexActivator license or trial check passes, that
 * installs a curve-selection tool for inserting square tube profiles. The nested tool accepts only
 * design curves and offers a single tool-guide button for the validate command, which builds the
 * tubes. While enabled, it follows the profile name shown in InsertSquareProfilComboBox.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Geometry;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Point = SpaceClaim.Api.V22.Geometry.Point;

using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Body = SpaceClaim.Api.V22.Modeler.Body;
using Cryptlex;
using System.Linq.Expressions;

namespace SpaceClaim.Api.V22.Examples
{
    internal class InsertSquareProfilSCDOCCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertSquareProfilSCDOC";
        public InsertSquareProfilSCDOCCapsule() :
            base(
                CommandName,
                Properties.Resources.InsertSquareProfilSCDOCText,
                global::SpaceClaim.Api.V22.Examples.Properties.Resources.InsertSquareProfilImage,
                Properties.Resources.InsertSquareProfilSCDOCHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled; OnUpdate decides afterwards.
            command.IsEnabled = false;

        }
        protected override void OnUpdate(Command command)
        {
            // Disabled first, so any path that does not reach LA_OK, including an exception,
            // leaves the command off.
            command.IsEnabled = false;

            try
            {
                // Product data and ID are set before each check; the command is enabled when
                // either the license status or the trial status is LA_OK.
                LexActivator.SetProductData("<PRODUCT_DATA>");
                LexActivator.SetProductId("<PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);
                int retValue = LexActivator.IsLicenseGenuine();
                int retValue2 = LexActivator.IsTrialGenuine();
                if (retValue == LexStatusCodes.LA_OK || retValue2 == LexStatusCodes.LA_OK)
                {
                    String message = "License is activated: " + retValue.ToString();
                    command.IsEnabled = true;
                }
                else
                {
                    String message = "License is not activated: " + retValue.ToString();
                    command.IsEnabled = false;


                }

            }

            catch (LexActivatorException exception)
            {
                // LexActivator errors are shown to the user, and the command stays disabled.
                string message = "Error code: " + exception.Code.ToString() + " Error message: " + exception.Message;
                MessageBox.Show(message);


            }
        }




        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {

            Window activeWnd = Window.ActiveWindow;
            // With no active window there is nothing to attach the tool to.
            if (activeWnd == null)
                return;
            activeWnd.SetTool(new InsertSquareProfilDXF());
        }


        private class InsertSquareProfilDXF : Tool
        {
            string type;
            public InsertSquareProfilDXF()
                : base(InteractionMode.Solid
                )
            {
            }


            /// <summary>
            /// Returns custom option elements generated in the Ribbon.
            /// </summary>
            public override string OptionsXml
            {
                get { return Resources.InsertSquareProfilOptions; }
            }

            protected override void OnInitialize()
            {
                InitializeToolGuides();
            }

            /// <summary>
            /// The 'as' cast returns null for anything that is not a design curve, so only curves
            /// are kept as sweep paths for the validate command.
            /// </summary>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {

                return docObject as IDesignCurve;

            }

            /// <summary>
            /// Clicks and drags are not handled here; the tool works through selection alone.
            /// </summary>
            protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }

            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {

                return false;
            }





            /// <summary>
            /// The only guide is the validate command's button, which acts on the curves currently
            /// selected.
            /// </summary>
            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                layout.AddButton(Command.GetCommand(InsertSquareProfilSCDOCValidateCapsule.CommandName));
                SetToolGuideLayout(layout);
            }

            private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
                type = InsertSquareProfilComboBox.Command.Text;
            }

            /// <summary>
            /// Reads the combo text on enable and follows later changes. The handler is removed on
            /// disable so that repeated enabling does not stack subscriptions.
            /// </summary>
            protected override void OnEnable(bool enable)
            {
                if (enable)
                {
                    type = InsertSquareProfilComboBox.Command.Text;

                    InsertSquareProfilComboBox.Command.TextChanged += typeCommand_TextChanged;
                }
                else
                    InsertSquareProfilComboBox.Command.TextChanged -= typeCommand_TextChanged;
            }






        }
    }
}
