/*
 * The control of the add-in's options page (WeldmentsOptionsPage). It edits the settings that
 * nothing else in the add-in edits: the colours of the tube and plate layers and of the curves,
 * the name separator, the check boxes, the folders and paths, and the profile names. LoadOptions
 * reads them from Properties.Settings.Default when the page is shown; SaveOptions writes them
 * back and saves them when OK is pressed. A colour is typed or picked by name ("Red") or as
 * "#RRGGBB"; a colour that cannot be read keeps its previous value.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Settings = SpaceClaim.Api.V22.Examples.Properties.Settings;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// The control shown in the add-in's options page.
    /// </summary>
    class WeldmentsOptionsPageControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Each editor field is assigned once by InitializeComponent and then read and written only
        /// by LoadOptions and SaveOptions. Each control's Name is the name of the Settings property
        /// it edits.
        /// </summary>
        private ComboBox comboBoxColorTube;
        private ComboBox comboBoxColorPlate;
        private ComboBox comboBoxColorCurves;
        private ComboBox comboBoxSeparateur;
        private CheckBox checkBoxOldVersion;
        private CheckBox checkBoxQtyName;
        private CheckBox checkBoxQtySheetMetalParts;
        private CheckBox checkBoxPlatineScript;
        private TextBox textBoxVolume;
        private TextBox textBoxCostLongBarre;
        private TextBox textBoxFolderPerso;
        private TextBox textBoxSpecificProfilPath;
        private TextBox textBoxPathScript;
        private TextBox textBoxNameAddin;
        private TextBox textBoxSquare;
        private TextBox textBoxRectangle;
        private TextBox textBoxRound;
        private TextBox textBoxLsquare;
        private TextBox textBoxLrectangle;
        private TextBox textBoxT;
        private TextBox textBoxHEA;
        private TextBox textBoxHEB;
        private TextBox textBoxUPE;

        #endregion

        #region Constructor

        /// <summary>
        /// Create a new instance of WeldmentsOptionsPageControl
        /// </summary>
        public WeldmentsOptionsPageControl()
        {
            // The fields must exist before LoadOptions or SaveOptions runs, because both
            // dereference every one of them without checking for null. Building the controls here
            // guarantees that for every instance.
            InitializeComponent();
        }

        #endregion

        #region Component initialization

        /// <summary>
        /// Builds two tab pages, and every editor gets one row in a table. The first page has the
        /// colours, separator, numbers and check boxes inside a group box; the second has folders,
        /// paths and profile names. Layout is suspended while the rows are added, and
        /// ResumeLayout(false) applies them without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            TabControl tabControl = new TabControl();
            tabControl.Dock = DockStyle.Fill;

            // onglet 1 : général
            TabPage tabPage1 = new TabPage(Properties.Resources.TapPage1Text);
            GroupBox groupBoxGeneral = new GroupBox();
            groupBoxGeneral.Text = Properties.Resources.groupBoxGeneralText;
            groupBoxGeneral.Dock = DockStyle.Fill;
            TableLayoutPanel general = CreateTable();
            comboBoxColorTube = AddColorBox(general, "CB_colorText", Properties.Resources.colorText);
            comboBoxColorPlate = AddColorBox(general, "CB_color_plateText", Properties.Resources.labelColorPlatesText);
            comboBoxColorCurves = AddColorBox(general, "ComboBoxColorCurves", Properties.Resources.labelColorCurvesText);
            comboBoxSeparateur = AddComboBox(general, "comboBoxSeparateur", Properties.Resources.labelSeparateurText, new string[] { "_", "-", " " });
            textBoxVolume = AddTextBox(general, "txtBoxVolume", "Décimales du volume");
            textBoxCostLongBarre = AddTextBox(general, "textBoxCostLongBarre", "Longueur de barre");
            checkBoxOldVersion = AddCheckBox(general, "checkBoxOldVersionTEXT", Properties.Resources.checkBoxOldVersionText);
            checkBoxQtyName = AddCheckBox(general, "CB_qty_nameText", Properties.Resources.CB_qty_nameText);
            checkBoxQtySheetMetalParts = AddCheckBox(general, "checkBoxQtySheetMetalPartsText", Properties.Resources.checkBoxQtyPlateText);
            checkBoxPlatineScript = AddCheckBox(general, "checkBoxPlatineScript", Properties.Resources.checkBoxPlatineNomenclatureText);
            groupBoxGeneral.Controls.Add(general);
            tabPage1.Controls.Add(groupBoxGeneral);

            // onglet 2 : dossiers et noms des profils
            TabPage tabPage2 = new TabPage(Properties.Resources.TapPage2Text);
            TableLayoutPanel profils = CreateTable();
            textBoxFolderPerso = AddTextBox(profils, "folderPerso", Properties.Resources.labelProfilPersoFolderText);
            textBoxSpecificProfilPath = AddTextBox(profils, "textBoxSpecificProfilPath", Properties.Resources.labelcheminBiblioText);
            textBoxPathScript = AddTextBox(profils, "pathScript", "Dossier des scripts");
            textBoxNameAddin = AddTextBox(profils, "nameAddin", "Nom de l'add-in");
            textBoxSquare = AddTextBox(profils, "profilname_squaretube", Properties.Resources.labelSquareText);
            textBoxRectangle = AddTextBox(profils, "profilname_rectangletube", Properties.Resources.labelRectangleText);
            textBoxRound = AddTextBox(profils, "profilname_roundtube", Properties.Resources.labelRoundText);
            textBoxLsquare = AddTextBox(profils, "profilname_L", Properties.Resources.labelLsquareText);
            textBoxLrectangle = AddTextBox(profils, "profilname_Lrectangle", Properties.Resources.labelLrectangleText);
            textBoxT = AddTextBox(profils, "profilname_T", "T");
            textBoxHEA = AddTextBox(profils, "profilname_HEA", "HEA");
            textBoxHEB = AddTextBox(profils, "profilname_HEB", "HEB");
            textBoxUPE = AddTextBox(profils, "profilname_UPE", "UPE");
            tabPage2.Controls.Add(profils);

            tabControl.TabPages.Add(tabPage1);
            tabControl.TabPages.Add(tabPage2);

            this.Controls.Add(tabControl);
            this.Name = "WeldmentsOptionsPageControl";
            this.Size = new Size(480, 400);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Creates a two-column table (label, editor) that scrolls when it is too long. Each
        /// editor is named after the setting it edits.
        /// </summary>
        private static TableLayoutPanel CreateTable()
        {
            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.AutoScroll = true;
            table.ColumnCount = 2;
            // The first column is only as wide as its widest label, and the 100% column gives all
            // the remaining width to the editors.
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            return table;
        }

        /// <summary>
        /// Appends one row. The row count is raised first, and the label and editor go into the row
        /// just made. On an empty table the first call sets RowCount to 1 and fills row 0. The
        /// third call fills row 2.
        /// </summary>
        private static void AddRow(TableLayoutPanel table, string text, Control editor)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            // Filling the cell makes the editor stretch with the percentage column when the page
            // is resized.
            editor.Dock = DockStyle.Fill;
            table.RowCount++;
            table.Controls.Add(label, 0, table.RowCount - 1);
            table.Controls.Add(editor, 1, table.RowCount - 1);
        }

        private static TextBox AddTextBox(TableLayoutPanel table, string name, string text)
        {
            TextBox textBox = new TextBox();
            textBox.Name = name;
            AddRow(table, text, textBox);
            return textBox;
        }

        /// <summary>
        /// The items are only suggestions and the typed Text is what gets saved.
        /// </summary>
        private static ComboBox AddComboBox(TableLayoutPanel table, string name, string text, string[] items)
        {
            ComboBox comboBox = new ComboBox();
            comboBox.Name = name;
            // DropDown, unlike DropDownList, lets the user type a value that is not in the list.
            // This allows "#FF8000" in a colour box or a separator other than "_", "-" and " ".
            comboBox.DropDownStyle = ComboBoxStyle.DropDown;
            comboBox.Items.AddRange(items);
            AddRow(table, text, comboBox);
            return comboBox;
        }

        /// <summary>
        /// Offers every non-system named colour, in KnownColor enum order.
        /// </summary>
        private static ComboBox AddColorBox(TableLayoutPanel table, string name, string text)
        {
            List<string> names = new List<string>();
            foreach (KnownColor knownColor in Enum.GetValues(typeof(KnownColor)))
            {
                Color color = Color.FromKnownColor(knownColor);
                // KnownColor also lists theme colours such as ControlText. IsSystemColor drops
                // them, so only fixed colours such as "Red" are offered.
                if (!color.IsSystemColor)
                    names.Add(color.Name);
            }
            return AddComboBox(table, name, text, names.ToArray());
        }

        /// <summary>
        /// A check box carries its own text, so it takes no label. It spans both columns of a fresh
        /// row instead of going through AddRow.
        /// </summary>
        private static CheckBox AddCheckBox(TableLayoutPanel table, string name, string text)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Name = name;
            checkBox.Text = text;
            checkBox.AutoSize = true;
            table.RowCount++;
            table.Controls.Add(checkBox, 0, table.RowCount - 1);
            table.SetColumnSpan(checkBox, 2);
            return checkBox;
        }

        #endregion

        #region Load and save

        /// <summary>
        /// Shows the current settings in the controls.
        /// </summary>
        public void LoadOptions()
        {
            Settings settings = Settings.Default;

            // Colours are shown as text through ColorToText, so a colour saved from "#RRGGBB"
            // input shows up as hex again.
            comboBoxColorTube.Text = ColorToText(settings.CB_colorText);
            comboBoxColorPlate.Text = ColorToText(settings.CB_color_plateText);
            comboBoxColorCurves.Text = ColorToText(settings.ComboBoxColorCurves);
            // The separator and the two numeric-looking fields are plain strings in the settings
            // and are copied without parsing.
            comboBoxSeparateur.Text = settings.comboBoxSeparateur;
            textBoxVolume.Text = settings.txtBoxVolume;
            textBoxCostLongBarre.Text = settings.textBoxCostLongBarre;
            checkBoxOldVersion.Checked = settings.checkBoxOldVersionTEXT;
            checkBoxQtyName.Checked = settings.CB_qty_nameText;
            checkBoxQtySheetMetalParts.Checked = settings.checkBoxQtySheetMetalPartsText;
            checkBoxPlatineScript.Checked = settings.checkBoxPlatineScript;

            textBoxFolderPerso.Text = settings.folderPerso;
            textBoxSpecificProfilPath.Text = settings.textBoxSpecificProfilPath;
            textBoxPathScript.Text = settings.pathScript;
            textBoxNameAddin.Text = settings.nameAddin;
            textBoxSquare.Text = settings.profilname_squaretube;
            textBoxRectangle.Text = settings.profilname_rectangletube;
            textBoxRound.Text = settings.profilname_roundtube;
            textBoxLsquare.Text = settings.profilname_L;
            textBoxLrectangle.Text = settings.profilname_Lrectangle;
            textBoxT.Text = settings.profilname_T;
            textBoxHEA.Text = settings.profilname_HEA;
            textBoxHEB.Text = settings.profilname_HEB;
            textBoxUPE.Text = settings.profilname_UPE;
        }

        /// <summary>
        /// Writes the controls back into the settings and saves them.
        /// </summary>
        public void SaveOptions()
        {
            Settings settings = Settings.Default;

            // Each colour falls back to its current setting, so unreadable text leaves that colour
            // unchanged instead of failing the whole save.
            settings.CB_colorText = TextToColor(comboBoxColorTube.Text, settings.CB_colorText);
            settings.CB_color_plateText = TextToColor(comboBoxColorPlate.Text, settings.CB_color_plateText);
            settings.ComboBoxColorCurves = TextToColor(comboBoxColorCurves.Text, settings.ComboBoxColorCurves);
            // Text settings are stored exactly as typed, with no validation. An empty box stores
            // an empty string.
            settings.comboBoxSeparateur = comboBoxSeparateur.Text;
            settings.txtBoxVolume = textBoxVolume.Text;
            settings.textBoxCostLongBarre = textBoxCostLongBarre.Text;
            settings.checkBoxOldVersionTEXT = checkBoxOldVersion.Checked;
            settings.CB_qty_nameText = checkBoxQtyName.Checked;
            settings.checkBoxQtySheetMetalPartsText = checkBoxQtySheetMetalParts.Checked;
            settings.checkBoxPlatineScript = checkBoxPlatineScript.Checked;

            settings.folderPerso = textBoxFolderPerso.Text;
            settings.textBoxSpecificProfilPath = textBoxSpecificProfilPath.Text;
            settings.pathScript = textBoxPathScript.Text;
            settings.nameAddin = textBoxNameAddin.Text;
            settings.profilname_squaretube = textBoxSquare.Text;
            settings.profilname_rectangletube = textBoxRectangle.Text;
            settings.profilname_roundtube = textBoxRound.Text;
            settings.profilname_L = textBoxLsquare.Text;
            settings.profilname_Lrectangle = textBoxLrectangle.Text;
            settings.profilname_T = textBoxT.Text;
            settings.profilname_HEA = textBoxHEA.Text;
            settings.profilname_HEB = textBoxHEB.Text;
            settings.profilname_UPE = textBoxUPE.Text;

            // Until Save runs, the new values are held only in the in-memory Settings.Default.
            settings.Save();
        }

        #endregion

        #region Colours

        /// <summary>
        /// The name of a named colour, else "#RRGGBB".
        /// </summary>
        private static string ColorToText(Color color)
        {
            // A colour created from a name keeps that name, for example "Red". Any other colour is
            // written as HTML hex: FromArgb(255, 128, 0) gives "#FF8000", with the alpha channel
            // dropped.
            return color.IsNamedColor ? color.Name : ColorTranslator.ToHtml(color);
        }

        /// <summary>
        /// Reads a colour name or "#RRGGBB"; keeps <paramref name="previous"/> when the text is
        /// not a colour.
        /// </summary>
        private static Color TextToColor(string text, Color previous)
        {
            // An empty or blank box counts as "no change" instead of being parsed.
            if (string.IsNullOrWhiteSpace(text))
                return previous;
            try
            {
                // Trimming lets " Red " or "#ff8000 " parse. Text that FromHtml cannot read at all
                // throws and ends in the catch below.
                Color color = ColorTranslator.FromHtml(text.Trim());
                // Rejects an empty colour and a colour that has a name but is not a known colour.
                // This keeps a misspelt name like "Redd" from replacing the stored colour.
                if (color.IsEmpty || (color.IsNamedColor && !color.IsKnownColor))
                    return previous;
                return color;
            }
            catch (Exception)
            {
                // Any parse failure falls back to the previous colour, so SaveOptions never throws
                // because of a colour box.
                return previous;
            }
        }

        #endregion
    }
}
