#region Using directives

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Linq;
using System.Windows.Forms;
using System.Data;

using SpaceClaim.Api.V22.Modeler;

using SpaceClaim.Api.V22.Geometry;
using Cryptlex;

using Point = SpaceClaim.Api.V22.Geometry.Point;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// This capsule contains a command that starts the built-in Select tool.
    /// </summary>

    class SelectCapsule : CommandCapsule
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.Select";
        /// <summary>
        /// Constructs the capsule.
        /// </summary>
        /// 

        public SelectCapsule() : base(CommandName,
                                          Resources.SelectText,
                                          Resources.Select,
                                          Resources.SelectHint)
        { }

        /// <summary>
        /// Sets the initial disabled state of the command.
        /// </summary>
        /// <param name="command">Command the disabled state will apply to.</param>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        /// <summary>
        /// Enables the command when the license is valid.
        /// </summary>
        /// <param name="command">The <see cref="Command"/> being updated.</param>

        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                var isLicenseGenuine = LexActivator.IsLicenseGenuine();
                var isGeniune = LexActivator.IsTrialGenuine();

                if (isLicenseGenuine == 0 || isGeniune == 0)
                {

                    string dw = "License is activated: " + isLicenseGenuine;
                    command.IsEnabled = true;
                }

                else
                {
                    string dw = "License is not activated: " + isLicenseGenuine;
                    command.IsEnabled = false;
                }


            }
            catch (LexActivatorException ex)
            {
                string dw = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(dw);
            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            Select();
        }
       static void Select()
        {
            Command.Execute("Select");
            
        }
     }
}
