#region Using directives

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using static SpaceClaim.Api.V22.Application;
using Environment = SpaceClaim.Api.V22.Environment;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Collections;
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using m = System.Math;
using Command = SpaceClaim.Api.V22.Command;
using SpaceClaim.Api.V22.Examples.Properties;
using Cryptlex;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    class GoussetPlatCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.GoussetPlat";
        /// <summary>
        /// Create the command capsule to be used to help create a command.
        /// </summary>
        public GoussetPlatCapsule()
            : base(CommandName,
            Resources.GoussetPlatText,
            Resources.GoussetPlat,
            Resources.GoussetPlatHint)
        {
        }

        /// <summary>
        /// Called by the system when it needs your command to create its controls. This is a good place
        /// to create and initialize any command controls that are used within your tooling.
        /// </summary>
        /// <param name="command">The command instance.</param>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
            // Initialize the spinbox
            GoussetPlatLengthSpinBox.Initialize();
            GoussetPlatLength2SpinBox.Initialize();
            GoussetPlatEpSpinBox.Initialize();
            GoussetPlatChanfreinSpinBox.Initialize();
            GoussetPlatRetourSpinBox.Initialize();
            
        }

        /// <summary>
        /// Called by the system whenever the control that was created for this command capsule needs to be updated.
        /// The update may be a result of something being changed via the user interface or by a change in data state.
        /// This virtual method may be overridden to provide the task you want to execute when this occurs.
        /// </summary>
        /// <param name="command">Passed in is the instance of the command you are creating. Available actions
        /// you may take are to rename the command, change its text and more.</param>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;

            // Activate the driver for Cryptlex license

            try
            {

                string data = "YOUR_PRODUCT_DATA";

                LexActivator.SetProductData(data);
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);


                int IsLicenseGenuine = LexActivator.IsLicenseGenuine();

                int IsTrialGenuine = LexActivator.IsTrialGenuine();

                if (IsLicenseGenuine == 0 || IsTrialGenuine == 0)
                {
                    command.IsEnabled = true;

                }
                else
                {
                    command.IsEnabled = false;

                }

            }
            catch (LexActivatorException ex)
            {
                string text = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(text);
            }
        }

        /// <summary>
        /// Called by the system whenever this command capsule has been activated. A command
        /// capsule is activated when its command control has been placed on the user interface
        /// and the user chooses that control (a mouse click) or through a shortcut key path.
        /// This method may be overridden to provide the task you want to execute when this occurs.
        /// </summary>
        /// <param name="command">Passed in is the instance of the command you are creating. Available actions
        /// you may take are to rename the command, change its text and more.</param>
        /// <param name="context">The execution context.</param>
        /// <param name="buttonRect">
        /// Rectangular bounds of the button (in screen coordinates) that was pressed to execute the command, or Empty
        /// if the command was executed without a button press (menu item, hot key, etc.).
        /// </param>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            window.SetTool(new GoussetPlat());

        }

        private class GoussetPlat : Tool
        {
            public GoussetPlat()
                : base(InteractionMode.Solid)
            {
            }

            public override string OptionsXml
            {
                get { return Resources.GoussetPlatOptions; }
            }

            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }

            /// <summary>
            /// Restricts the selection to design faces; any other object is not selectable.
            /// </summary>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                var face = docObject as IDesignFace;
                return face;
            }

            /// <summary>
            /// Called whenever a mouse-click event occurs. Return true if your tool would like to consume the given event.
            /// </summary>
            /// <param name="cursorPos">The position of the mouse cursor in screen coordinates at the time of the click.</param>
            /// <param name="cursorRay">The position of the mouse cursor (in world coordinates) at the time of the click.</param>
            protected override bool OnClickEvent(Point cursorPos, Line cursorRay)
            {
                return false;
            }

            private void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                layout.AddButton(Command.GetCommand(GoussetPlatValidateCapsule.CommandName));
                SetToolGuideLayout(layout);
            }

            private void Reset()
            {
                Rendering = null;
                StatusText = Resources.GussetSimpleStatusText;
            }

            /// <summary>
            /// Called whenever the tool has been enabled (on = TRUE) or disabled (on = FALSE)
            /// </summary>
            protected override void OnEnable(bool enable)
            {
            }

        }
    }


}
