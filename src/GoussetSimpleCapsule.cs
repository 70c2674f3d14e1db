namespace SpaceClaim.Api.V22.Examples
{
    using System.Drawing;
    using Geometry;
    using Extensibility;
    using Modeler;
    using Display;
    using Unsupported;
    using SpaceClaim.AddInLibrary;
    using System.Windows.Forms;
    using Cryptlex;
    using Microsoft.Win32;
    
    class GoussetSimpleCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.GoussetSimple";

        public GoussetSimpleCapsule()
            : base(CommandName, Properties.Resources.GoussetSimpleText,
                    Properties.Resources.GoussetSimpleSmall, Properties.Resources.GoussetSimpleHint)
        {
        }

        // 
        // OnInitialize is called once, when the add-in loads. The command button state may be updated here.
        //
        protected override void OnInitialize(Command command)
        {
            // 暂时禁用按钮
            command.IsEnabled = false;

            // 初始化界面上的数字框
            GoussetSimpleLengthSpinBox.Initialize();
            GoussetSimpleLength2SpinBox.Initialize();
            GoussetSimpleEpSpinBox.Initialize();
        }

        // 
        // OnUpdate is called when the command state needs to be refreshed. Command.IsEnabled is the typical way
        // to control the state of the command button.
        //
        protected override void OnUpdate(Command command)
        {
            // 暂时禁用按钮
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int ret = LexActivator.IsLicenseGenuine();
                int ret1 = LexActivator.IsTrialGenuine();

                if (ret == 0 || ret1 == 0)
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
                string message = $"Error code: {ex.Code} Error message: {ex.Message}";
                MessageBox.Show(message);
            }
        }

        // 
        // OnExecute is called when the user clicks the button. Typically, a tool will be launched here if the command
        // represents a tool.
        //
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // 运行工具
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            window.SetTool(new GoussetSimple());
        }

        /// <summary>
        /// 简化板工具，用于工具栏按钮的菜单显示。 
        /// </summary>
        private class GoussetSimple : Tool
        {
            private double GoussetSimpleHeigth;
            private double GoussetSimpleGapLength;

            // 工具的选项
            public override string OptionsXml => Properties.Resources.GoussetSimpleOptions;

            public GoussetSimple() : base(InteractionMode.Solid)
            {}

            protected override void OnInitialize()
            {
                // 重置工具，创建工具条图形
                Reset();

                InitializeToolGuides();
            }

            /// <summary>
            /// 检查选择。
            /// </summary>
            /// <param name="docObject"></param>
            /// <returns></returns>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                return docObject as IDesignFace;
            }

            protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false
                    ;
            }

            /// <summary>
            /// 添加工具条。
            /// </summary>
            private void InitializeToolGuides()
            {
                // 开始设置
                ToolGuideLayout toolGuideLayout = new ToolGuideLayout();

                // 添加确定按钮
                toolGuideLayout.AddButton(Command.GetCommand(GoussetSimpleValidateCapsule.CommandName));

                // 添加工具条
                SetToolGuideLayout(toolGuideLayout);
            }

            /// <summary>
            /// 重置工具。
            /// </summary>
            private void Reset()
            {
                // 清空工具的图形
                Rendering = null;

                // 更改状态栏的文字
                StatusText = Properties.Resources.GussetSimpleStatusText;
            }

            /// <summary>
            /// 工具方法。
            /// </summary>
            /// <param name="enable"></param>
            protected override void OnEnable(bool enable)
            {
            }
        }
    }
}
