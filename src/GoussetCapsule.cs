#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Drafting;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

using ITrimmedCurve = SpaceClaim.Api.V22.Geometry.ITrimmedCurve;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using SpaceClaim.Api.V22.Persistence;
using SpaceClaim.Api.V22.Persistence.Catalog;

using SpaceClaim.Api.V22.Scripting; //SpaceScript and type access required
using static SpaceClaim.Api.V22.Examples.SpaceScriptQueryExtension; //Static Extensions Methods Class
using static SpaceClaim.Api.V22.Examples.SpaceScriptExtension; //Static Extension Methods Class
using static SpaceClaim.Api.V22.SpaceScript; //SpaceScript types access

using Cryptlex;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Static class defining the spin box command for the gusset length
    /// </summary>

    internal static class GoussetLengthSpinBox
    {
        /// <summary>
        /// The command name for length setting
        /// </summary>
        private const string commandName = "Weldments_v25r1.GoussetLongueur";

        /// <summary>
        /// Initialize length with a default value
        /// </summary>
        public static void Initialize()
        {
            // create a spin text box for the command to set the length
            Command command = SpaceClaim.Api.V22.Command.Create(commandName);
            command.ControlState = SpinBoxState.Create(30, 10, 300);
        }

        /// <summary>
        /// Get the length spin editor
        /// </summary>
        public static Command Command
        {
            get
            {
                // get the command
                return SpaceClaim.Api.V22.Command.GetCommand(commandName);
            }
        }

        /// <summary>
        /// Get or set the control's value
        /// </summary>
        public static double Value
        {
            get
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                return (double)state.Value;
            }
            set
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                Command.ControlState = SpinBoxState.Create(value, state.MinimumValue, state.MaximumValue);
            }
        }
    }

    internal static class GoussetLength2SpinBox
    {
        /// <summary>
        /// The command name for second length setting
        /// </summary>
        private const string commandName = "Weldments_v25r1.GoussetLongueur2";

        /// <summary>
        /// Initialize second length with a default value
        /// </summary>
        public static void Initialize()
        {
            // create a spin text box for the command to set the second length
            Command command = SpaceClaim.Api.V22.Command.Create(commandName);
            command.ControlState = SpinBoxState.Create(30, 10, 300);
        }

        /// <summary>
        /// Get the second length spin editor
        /// </summary>
        public static Command Command
        {
            get
            {
                // get the command
                return SpaceClaim.Api.V22.Command.GetCommand(commandName);
            }
        }

        /// <summary>
        /// Get or set the control's value
        /// </summary>
        public static double Value
        {
            get
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                return (double)state.Value;
            }
            set
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                Command.ControlState = SpinBoxState.Create(value, state.MinimumValue, state.MaximumValue);
            }
        }
    }

    internal static class GoussetEpSpinBox
    {
        /// <summary>
        /// The command name for thickness setting
        /// </summary>
        private const string commandName = "Weldments_v25r1.GoussetEp";

        /// <summary>
        /// Initialize thickness with a default value
        /// </summary>
        public static void Initialize()
        {
            // create a spin text box for the command to set the thickness
            Command command = SpaceClaim.Api.V22.Command.Create(commandName);
            command.ControlState = SpinBoxState.Create(10, 3, 50);
        }

        /// <summary>
        /// Get the thickness spin editor
        /// </summary>
        public static Command Command
        {
            get
            {
                // get the command
                return SpaceClaim.Api.V22.Command.GetCommand(commandName);
            }
        }

        /// <summary>
        /// Get or set the control's value
        /// </summary>
        public static double Value
        {
            get
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                return (double)state.Value;
            }
            set
            {
                SpinBoxState state = (SpinBoxState)Command.ControlState;
                Command.ControlState = SpinBoxState.Create(value, state.MinimumValue, state.MaximumValue);
            }
        }
    }
    internal class GoussetCapsule : CommandCapsule
	{
		public const string CommandName = "Weldments_v25r1.Gousset";
		public GoussetCapsule()
			: base(CommandName, Properties.Resources.GoussetText, Properties.Resources.Gousset,
				   Properties.Resources.GoussetHint)
		{ }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;

            GoussetLengthSpinBox.Initialize();
            GoussetLength2SpinBox.Initialize();
            GoussetEpSpinBox.Initialize();


        }
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
                {
                    LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                    string productId = "YOUR_PRODUCT_ID";
                    LexActivator.PermissionFlags permissionFlags = LexActivator.PermissionFlags.LA_USER;
                    LexActivator.SetProductId(productId, permissionFlags);
                    int retval = LexActivator.IsLicenseGenuine();
                    int retval1 = LexActivator.IsTrialGenuine();
                    if (retval == LexStatusCodes.LA_OK || retval1 == LexStatusCodes.LA_OK)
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
                    string text = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                    MessageBox.Show(text);
                }

        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
		{
            // set the tool for the current window
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            window.SetTool(new Gousset());
        }
        private class Gousset : Tool
        {

            #region State
            private double GoussetHeigth;
            private double GoussetGapLength;            
            public Gousset()
                : base(InteractionMode.Solid) { }

            /// <summary>
            /// xml Options for the EventHandler
            /// </summary>
            public override string OptionsXml
            {
                get { return Resources.GoussetOptions; }
            }

            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }
            #endregion

            #region Selection
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // only face selections are valid
                return docObject as IDesignFace;
            }
            protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }
            #endregion

            #region BeamBuilder
            void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                layout.AddButton(SpaceClaim.Api.V22.Command.GetCommand("Weldments_v25r1.GoussetValidate"));
                SetToolGuideLayout(layout);
            }

            /// <summary>
            /// Reset to initial state
            /// </summary>
            void Reset()
            {
                // when the tool is reset, the preview graphics are cleared
                Rendering = null;

                // default prompt for when the wizard is first activated
                StatusText = Properties.Resources.GussetStatusText;
            }

            protected override void OnEnable(bool enable)
            {
                
            }
            #endregion


        }


    }

}
