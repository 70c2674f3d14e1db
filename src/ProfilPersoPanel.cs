/*
 * The panel that PanelProfilPersoCapsule opens in a panel tab: it lists the profile files
 * (.scdoc and .stp, in every subfolder) of the personal folder named by the folderPerso setting,
 * by their path relative to that folder. A folder that is not set or does not exist gives an
 * empty list.
 */
#region Using directives

using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

#endregion

namespace SpaceClaim.Api.V22.Examples.UI_Extensions
{
    /// <summary>
    /// Lists the personal profile files.
    /// </summary>
    public class ProfilPersoPanel : UserControl
    {
        #region Fields

        private Label labelFolder;
        private ListBox listBoxProfils;

        #endregion

        #region Constructor

        /// <summary>
        /// Create a new instance of ProfilPersoPanel
        /// </summary>
        public ProfilPersoPanel()
        {
            InitializeComponent();
            LoadProfils();
        }

        #endregion

        #region Component initialization

        private void InitializeComponent()
        {
            this.labelFolder = new Label();
            this.listBoxProfils = new ListBox();
            this.SuspendLayout();

            // labelFolder
            this.labelFolder.AutoSize = true;
            this.labelFolder.Dock = DockStyle.Top;
            this.labelFolder.Name = "labelFolder";

            // listBoxProfils
            this.listBoxProfils.Dock = DockStyle.Fill;
            this.listBoxProfils.IntegralHeight = false;
            this.listBoxProfils.Name = "listBoxProfils";

            // ProfilPersoPanel
            this.Controls.Add(this.listBoxProfils);
            this.Controls.Add(this.labelFolder);
            this.Name = "ProfilPersoPanel";
            this.Size = new Size(250, 400);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Profiles

        /// <summary>
        /// Fills the list with the profile files of the personal folder.
        /// </summary>
        private void LoadProfils()
        {
            string folder = Properties.Settings.Default.folderPerso;
            labelFolder.Text = Properties.Resources.labelProfilPersoFolderText + " " + folder;
            listBoxProfils.Items.Clear();

            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return;

            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (string pattern in new string[] { "*.scdoc", "*.stp" })
            {
                string[] files = Directory.GetFiles(root, pattern, SearchOption.AllDirectories);
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                foreach (string file in files)
                {
                    listBoxProfils.Items.Add(file.Substring(root.Length));
                }
            }
        }

        #endregion
    }
}
