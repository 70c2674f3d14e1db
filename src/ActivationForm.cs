/*
 * The licence activation window that the "activation" command (activationCapsule in Capsule.cs)
 * opens. The user types the licence key and clicks the button: the key is handed to LexActivator
 * (SetLicenseKey, then ActivateLicense) with the same product data and product ID calls that the
 * capsules make before their licence checks, and the window shows the status it gets back or the
 * error code and message of a LexActivatorException.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Cryptlex;

#endregion

namespace SpaceClaim.Api.V22.Examples.UI_Extensions
{
    /// <summary>
    /// The licence activation window.
    /// </summary>
    public class ActivationForm : Form
    {
        #region Fields

        private Label labelKey;
        private TextBox textBoxKey;
        private Button buttonActivate;
        private Label labelStatus;

        #endregion

        #region Constructor

        /// <summary>
        /// Create a new instance of ActivationForm
        /// </summary>
        public ActivationForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Component initialization

        private void InitializeComponent()
        {
            this.labelKey = new Label();
            this.textBoxKey = new TextBox();
            this.buttonActivate = new Button();
            this.labelStatus = new Label();
            this.SuspendLayout();

            // labelKey
            this.labelKey.AutoSize = true;
            this.labelKey.Location = new System.Drawing.Point(12, 15);
            this.labelKey.Name = "labelKey";
            this.labelKey.Text = "Clé de licence :";

            // textBoxKey
            this.textBoxKey.Location = new System.Drawing.Point(12, 35);
            this.textBoxKey.Name = "textBoxKey";
            this.textBoxKey.Size = new Size(360, 20);

            // buttonActivate
            this.buttonActivate.Location = new System.Drawing.Point(297, 65);
            this.buttonActivate.Name = "buttonActivate";
            this.buttonActivate.Size = new Size(75, 23);
            this.buttonActivate.Text = "Activer";
            this.buttonActivate.UseVisualStyleBackColor = true;
            this.buttonActivate.Click += new EventHandler(this.buttonActivate_Click);

            // labelStatus
            this.labelStatus.Location = new System.Drawing.Point(12, 100);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(360, 40);

            // ActivationForm
            this.AcceptButton = this.buttonActivate;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 151);
            this.Controls.Add(this.labelKey);
            this.Controls.Add(this.textBoxKey);
            this.Controls.Add(this.buttonActivate);
            this.Controls.Add(this.labelStatus);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivationForm";
            this.Text = Properties.Resources.activationCommandText;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Activation

        /// <summary>
        /// Hands the key to LexActivator and shows the result.
        /// </summary>
        private void buttonActivate_Click(object sender, EventArgs e)
        {
            string key = textBoxKey.Text.Trim();
            if (key.Length == 0)
            {
                labelStatus.Text = "Saisir une clé de licence";
                return;
            }

            string obtainedLexLicenseStatus;
            try
            {
                // Set the Product Access Token
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                // Set the Release Version GUID - This is mandatory
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                LexActivator.SetLicenseKey(key);
                int status = LexActivator.ActivateLicense();
                if (status == LexStatusCodes.LA_OK)
                {
                    obtainedLexLicenseStatus = "License is activated: " + status;
                }
                else
                {
                    obtainedLexLicenseStatus = "License is not activated: " + status;
                }
            }
            catch (LexActivatorException ex)
            {
                obtainedLexLicenseStatus = "Error code: " + ex.Code + " Error message: " + ex.Message;
            }

            labelStatus.Text = obtainedLexLicenseStatus;
            MessageBox.Show(obtainedLexLicenseStatus);
        }

        #endregion
    }
}
