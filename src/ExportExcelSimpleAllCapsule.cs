/*
 * Adds a SpaceClaim command that lists the components of the active assembly in a new Excel
 * workbook. OnUpdate enables the button only when LexActivator reports a genuine license or a
 * genuine trial. OnExecute walks the part tree through WalkParts and counts occurrences per master
 * part. It then drops the main part, sorts the masters by name and writes one row per master from
 * its custom properties. A master without a Qty property, or whose Occ property reads True, gets
 * no row.
 */
using Cryptlex;
using Microsoft.Office.Interop.Excel;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule registered under CommandName with the label All and the Excel icon and hint
    /// resources.
    /// </summary>
    class ExportExcelSimpleAllCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.ExportExcelSimpleAll";
        public ExportExcelSimpleAllCapsule()
            : base(CommandName, "All", Properties.Resources.Excel, Properties.Resources.ExportExcelHint)
        {
        }
        /// <summary>
        /// Runs whenever SpaceClaim refreshes the command state, and only ever changes IsEnabled.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            // Disabled first so that, if LexActivator throws, the empty catch below leaves the
            // command off.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                // Either check returning LA_OK is enough, so a genuine full license or a genuine
                // trial both enable the command.
                int licgenuine = LexActivator.IsLicenseGenuine();
                int trialgenuine = LexActivator.IsTrialGenuine();
                if (licgenuine == LexActivator.LA_OK || trialgenuine == LexActivator.LA_OK)
                {
                    command.IsEnabled = true;
                }
                else
                {
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException)
            {
            }
        }

        /// <summary>
        /// Builds the spreadsheet in a live Excel instance; nothing in this method saves the
        /// workbook to disk.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            Document doc = Window.ActiveWindow.Document;
            Part mainPart = doc.MainPart;
            string LienSource = Window.ActiveWindow.Document.Path;
            string FileInexist = "";
            string Message = "";
            
            // Picks the message text from the installed Windows UI language: French, Italian, or
            // English for any other language.
            CultureInfo current = CultureInfo.InstalledUICulture;
            if (current.ThreeLetterWindowsLanguageName == "FRA")
            {
                Message = "Le fichier doit être sauvegardé afin de continuer.";
            }
            if (current.ThreeLetterWindowsLanguageName == "ITA")
            {
                Message = "Il file deve essere salvato per continuare.";
            }
            if (current.ThreeLetterWindowsLanguageName != "ITA" & current.ThreeLetterWindowsLanguageName != "FRA")
            {
                Message = "File must be saved to continue.";
            }



            var program1680 = Environment.GetEnvironmentVariable("ProgramFiles(x86)") + @"\Microsoft Office\Office16\EXCEL.EXE";
            var program1683 = Environment.GetEnvironmentVariable("ProgramFiles") + @"\Microsoft Office\Office16\EXCEL.EXE";

            // Reads the version of EXCEL.EXE from the 32-bit Program Files folder when it exists
            // there, otherwise from the 64-bit one, and shows it. If neither file exists,
            // GetVersionInfo throws before any counting starts.
            System.Diagnostics.FileVersionInfo version = System.Diagnostics.FileVersionInfo.GetVersionInfo(File.Exists(program1680) ? program1680 : program1683);
            System.Windows.Forms.MessageBox.Show(version.FileVersion);


            // _________________ Comptage des pieces _______________

            Dictionary<Part, int> partsT = new Dictionary<Part, int>();
            // Each occurrence in the tree adds one to its master's count, so a tube inserted three
            // times gives that master a value of 3.
            foreach (IPart iPart in WalkParts(mainPart))
            {
                Part master = iPart.Master;
                int qty;
                if (!partsT.TryGetValue(master, out qty)) qty = 0;
                partsT[master] = ++qty;
            }
            // The walk also yields the main part itself, so it is removed to leave only
            // components; an empty dictionary then means there is nothing to export.
            partsT.Remove(mainPart);
            if (partsT.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Veuillez charger un assemblage avec des composants tubes");
            }
            else
            {

                string NomAssemblage = Window.ActiveWindow.Document.MainPart.Name;


                string NomFeuill = "test";
                string pathstr1 = FileInexist + @"\" + NomFeuill + @".xlsx";
                object misValue = System.Reflection.Missing.Value;
                // Creates an Excel application instance and makes it visible, so the user sees the
                // rows as they are written.
                Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application();
                xlApp.Visible = true;
                object misValue1 = System.Reflection.Missing.Value;
                Workbook xlWorkBook = xlApp.Workbooks.Add(misValue1);
                // Takes the first sheet of the application's worksheets, which belong to the
                // workbook just added and made active.
                Worksheet _Worksheet1 = xlApp.Worksheets[1];
                // Clears rows 6 to 40 across columns A to T before the header goes into row 6.
                Range _Range = (Range)_Worksheet1.Range[_Worksheet1.Cells[6, 1], _Worksheet1.Cells[40, 20]].Cells;
                _Range.ClearContents();

                // LineExcel holds the last written row: the header sits on row 6 and each data row
                // increments it first, so the first part lands on row 7.
                int LineExcel = 6;
                int iExcel = 5;
                int iPieceEx = 5;
                int nbPiece = 0;
                _Worksheet1.Cells[LineExcel, 2] = "Rep";
                _Worksheet1.Cells[LineExcel, 3] = "Designation";
                _Worksheet1.Cells[LineExcel, 4] = "Qté";
                _Worksheet1.Cells[LineExcel, 5] = "Longueur";
                _Worksheet1.Cells[LineExcel, 6] = "Angle1";
                _Worksheet1.Cells[LineExcel, 7] = "Angle2";

                // Orders the masters by part name. The counted quantity in Value is not written;
                // the Qty column comes from the Qty property instead.
                var partsTxx = partsT.OrderBy(d => d.Key.Name).ToDictionary(k => k.Key, v => v.Value);

                string Qty = "";
                string longueur = "";
                string angle1 = "";
                string angle2 = "";
                foreach (KeyValuePair<Part, int> pair in partsTxx)
                {
                    // Counted before the skip checks below, so Rep numbers can leave gaps: if the
                    // first master lacks Qty and the second has it, the second row shows Rep 2.
                    nbPiece = nbPiece + 1;
                    string key1 = pair.Key.Name;

                    // A master without a Qty property gets no row at all.
                    if (pair.Key.CustomProperties.ContainsKey("Qty"))
                        Qty = pair.Key.CustomProperties["Qty"].Value.ToString();      // retrieving value
                    else continue;

                    // An Occ property whose text is True also skips the row.
                    if (pair.Key.CustomProperties.ContainsKey("Occ"))
                        if (pair.Key.CustomProperties["Occ"].Value.ToString() == "True")     // retrieving value
                        continue;

                   


                    // Missing length or angle properties are written as ? rather than skipping the
                    // part.
                    if (pair.Key.CustomProperties.ContainsKey("Longueur"))
                        longueur = pair.Key.CustomProperties["Longueur"].Value.ToString();      // retrieving value
                    else longueur = "?";
                    if (pair.Key.CustomProperties.ContainsKey("Angle1"))
                        angle1 = pair.Key.CustomProperties["Angle1"].Value.ToString();      // retrieving value
                    else angle1 = "?";
                    if (pair.Key.CustomProperties.ContainsKey("Angle2"))
                        angle2 = pair.Key.CustomProperties["Angle2"].Value.ToString();      // retrieving value
                    else angle2 = "?";

                    LineExcel++;

                    _Worksheet1.Cells[LineExcel, 2] = nbPiece;
                    _Worksheet1.Cells[LineExcel, 3] = key1;
                    _Worksheet1.Cells[LineExcel, 4] = Qty;
                    _Worksheet1.Cells[LineExcel, 5] = longueur;
                    _Worksheet1.Cells[LineExcel, 6] = angle1;
                    _Worksheet1.Cells[LineExcel, 7] = angle2;
                }

                // Drops the local references only; the workbook is neither saved nor closed, so it
                // stays open in Excel for the user.
                _Worksheet1 = null;
                xlWorkBook = null;
                xlApp = null;
            }
        }



        /// <summary>
        /// Yields the given part first, then every IPart under it from GetDescendants, so the
        /// caller sees the root as well as each occurrence.
        /// </summary>
        private static IEnumerable<IPart> WalkParts(Part part)
        {
            System.Diagnostics.Debug.Assert(part != null);

            // the whole tree by following this path
            yield return part;
            foreach (IPart descendant in part.GetDescendants<IPart>())
                yield return descendant;
        }
        /// <summary>
        /// For the main part, prefers the document file name without its extension when the
        /// document has a path. Otherwise, and for every other part, it returns the part's own
        /// name.
        /// </summary>
        private static string GetPartName(Part partMaster)
        {
            Document doc = partMaster.Document;
            if (partMaster == doc.MainPart)
            {
                // document name may work better for the main part
                string path = doc.Path;
                if (!string.IsNullOrEmpty(path))
                    return Path.GetFileNameWithoutExtension(path);
            }
            return partMaster.Name;
        }
    }

}
