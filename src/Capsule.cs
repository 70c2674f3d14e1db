/*
 * Defines two commands that each open a window, one showing Form1 and the other ActivationForm.
 * Both reuse the same activation text, image and hint resources, so only their command names tell
 * them apart in the host. Neither is gated by the LexActivator check that the script commands use;
 * each is enabled only while the host has an active window.
 */
#region Using directives

using Cryptlex;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Examples.UI_Extensions;
using SpaceClaim.Api.V22.Extensibility;
using System.Windows.Forms;
using System.Drawing;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    class formCapsule : CommandCapsule
    {
        #region Constructor

        /// <summary>
        /// Must differ from activationCapsule's name even though the label and icon match, because
        /// this string is the key the command is registered and looked up by.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.form";
        /// <summary>
        /// Create a new instance of formCapsule
        /// </summary>
        public formCapsule() : base(CommandName, Properties.Resources.activationCommandText, Properties.Resources.activation, Properties.Resources.activationCommandHint) { }

        #endregion

        #region Update override
        /// <summary>
        /// Update any visible properties of the command button
        /// </summary>
        /// <param name="command"></param>
        protected override void OnUpdate(Command command)
        {
            // Re-evaluated on every update, so with no document window open the button is greyed
            // out.
            command.IsEnabled = Window.ActiveWindow != null; // enable when there is an active window
        }
        #endregion

        #region Execute override
        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="command">The command being run</param>
        /// <param name="context">The execution context of the command</param>
        /// <param name="buttonRect">The rectangle of the control</param>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // A new form is built on every click and Show is non-modal and returns at once, so
            // repeated clicks open several windows side by side.
            Form1 form = new Form1();
            form.Show();
        }
        #endregion
    }

    class activationCapsule : CommandCapsule
    {
        #region Constructor

        public const string CommandName = "Weldments_v25r1.activation";
        /// <summary>
        /// Create a new instance of activationCapsule
        /// </summary>
        public activationCapsule() : base(CommandName, Properties.Resources.activationCommandText, Properties.Resources.activation, Properties.Resources.activationCommandHint) { }

        #endregion

        #region Update override
        /// <summary>
        /// Update any visible properties of the command button
        /// </summary>
        /// <param name="command"></param>
        protected override void OnUpdate(Command command)
        {
 
            // Same rule as formCapsule: enabled only when an active window exists, with no licence
            // check.
            command.IsEnabled = Window.ActiveWindow != null; // enable when there is an active window
        }
        #endregion

        #region Execute override
        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="command">The command being run</param>
        /// <param name="context">The execution context of the command</param>
        /// <param name="buttonRect">The rectangle of the control</param>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {

            // Like formCapsule, each click builds and shows a new non-modal ActivationForm,
            // without looking for one that is already open.
            ActivationForm form = new ActivationForm();
            form.Show();


        }
        #endregion
    }
}
