/*
 * The plain window that the "form" command (formCapsule in Capsule.cs) opens, a new one on each
 * click, shown non-modally.
 */
#region Using directives

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace SpaceClaim.Api.V22.Examples.UI_Extensions
{
    /// <summary>
    /// A plain window.
    /// </summary>
    public class Form1 : Form
    {
        #region Constructor

        /// <summary>
        /// Create a new instance of Form1
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        #endregion

        #region Component initialization

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 261);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
