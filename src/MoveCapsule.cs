using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using System.Windows.Forms;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    #region Definitions

    /// <summary>
    /// Command capsule that starts the move tool once a valid license is found.
    /// </summary>
    internal class MoveCapsule : CommandCapsule
    {
        #region Initialization

        public const string CommandName = "Weldments_v25r1.Move";

        public MoveCapsule()
            : base(
                CommandName,
                Resources.MoveText,
                Resources.Move,
                Resources.MoveHint)
        {
        }

        #endregion

        protected override void OnInitialize(Command command)
        {                                     //Default setting for command in the SpaceClaim UI when addin is starting...
            command.IsEnabled = false;        //Sets command to not execute with clicked menu button
            }


        protected override void OnUpdate(Command command)
        {
            //Is the license valid?
            command.IsEnabled = false;  //False = not enable, True = enable - allow user to execute, we disable execute until we confirm a valid license.
            try
            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                // Check whether the license is genuine and still valid.
                int result = LexActivator.IsLicenseGenuine();
                int result2 = LexActivator.IsTrialGenuine();

                if ((result == (int)LexActivatorErrorCodes.LA_OK) || result2 == (int)LexActivatorErrorCodes.LA_OK)
                {
                    string message = "License is activated: " + result.ToString();
                    command.IsEnabled = true;
                }

                else
                {
                    string message = "License is not activated: " + result.ToString();
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                //Exception  occurred while validating the license, tell us what it is.
                string error = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(error);
            }
        }


        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Move();
        }
        #endregion

        private static void Move()
        {
            Command.Execute("SmtMove");
        }
    }
}
