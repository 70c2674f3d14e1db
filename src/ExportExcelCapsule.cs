/*
 * Adds a licence-gated SpaceClaim command that builds a sheet-metal parts list in a new, visible
 * Excel workbook. OnUpdate enables the command only when LexActivator reports a genuine licence or
 * a genuine trial. OnExecute requires a saved document, walks the main part and its descendants
 * through WalkParts, and keeps each distinct body-type master other than the main part. It sorts
 * these by name and writes up to 34 rows from each part's custom properties and sheet-metal data.
 * Execution stops at the first part missing a required property, and rows already written stay in
 * the workbook.
 */
#define Excel2019
using System;
using System.Drawing;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Diagnostics;
using System.Collections.Generic;
using System.Globalization;
using Cryptlex;
using System.Linq;
using System.Windows.Forms;
using System.IO;


namespace SpaceClaim.Api.V22.Examples
{
    class ExportExcelCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier under which the base capsule registers this command, together with the text,
        /// icon and hint resources.
        /// </summary>
        public const string CommandName = "SheetWorks.ExportExcel";

        public ExportExcelCapsule()
          : base(CommandName, Resources.ExportExcelText,Resources.Excel, Resources.ExportExcelHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            #region Cryptlex

            // Starts disabled, so a LexActivatorException, which the empty catch below swallows,
            // leaves the command unavailable.
            command.IsEnabled = false;
            try
            {
                // Product data and product id are set first because the two genuineness checks
                // below run against them.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);


                int status = LexActivator.IsLicenseGenuine();

                int statusTrial = LexActivator.IsTrialGenuine();

                // A genuine licence or a genuine trial is enough on its own; any other status code
                // disables the command.
                if (status== LexActivator.LA_OK || statusTrial== LexActivator.LA_OK)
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

            #endregion Cryptlex
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {




                Document activeDocument = Window.ActiveWindow.Document;
                Part mainPart = activeDocument.MainPart;

                string path = Window.ActiveWindow.Document.Path;
                string lastFolder = "";
                string messageDocSaved = "";

                // Picks the save prompt from the installed Windows UI language: French for FRA,
                // Italian for ITA, and English for every other code.
                CultureInfo ci = CultureInfo.InstalledUICulture;
                if (ci.ThreeLetterWindowsLanguageName == "FRA")
                {
                    messageDocSaved = "Le fichier doit être sauvegardé afin de continuer.";
                }
                if (ci.ThreeLetterWindowsLanguageName == "ITA")
                {
                    messageDocSaved = "Il file deve essere salvato per continuare.";
                }

                if(ci.ThreeLetterWindowsLanguageName != "ITA" & ci.ThreeLetterWindowsLanguageName != "FRA")
                {
                    messageDocSaved = "File must be saved to continue.";
                }


                // An empty path means the document has never been saved, so the export stops after
                // the prompt and Excel is not started.
                if (path == "")
                {
                    MessageBox.Show(messageDocSaved);
                }
                else
                {
                lastFolder = Settings.Default.folderPerso;
                string nameAssemblytest1 = Window.ActiveWindow.Document.MainPart.Name;
                string nameFile = "test";
                string completePath = lastFolder + @"\" + nameFile + ".xlsx";


                //Opening an Excel file

                Excel.Workbook wb;
                    //Open Excel
                Excel.Application excelApp = new Excel.Application();
                // Excel is made visible and left open for the user; this method never saves the
                // workbook.
                excelApp.Visible = true;

                object missing = Missing.Value;
                // Passing Missing.Value makes Excel create the workbook from its default template.
                wb = excelApp.Workbooks.Add(missing);



                Excel.Worksheet sheet1 = excelApp.Worksheets[1];


                // Clears rows 6 to 40 in columns A to T, the block that holds the header and the
                // at most 34 data rows.
                Excel.Range nameValue = sheet1.Range[sheet1.Cells[6, 1], sheet1.Cells[40, 20]];
                nameValue.ClearContents();

                int internCounter = 6;
                int debutTableauRapide = 5;
                int debutTableauRapideNumerotation = 5;
                int lineNr = 0;

                // Counts how often each body-type master occurs in the tree; the Qty column is
                // filled from a custom property, not from this count.
                Dictionary<Part, int> allBodyParts = new Dictionary<Part, int>();
                foreach (IPart part in WalkParts(mainPart))
                {
                    // Each occurrence is reduced to its master, so repeated instances of one part
                    // share a single entry.
                    Part partMaster = part.Master;
                    if (partMaster.Type == PartType.Body)
                    {
                        int count;
                        if (!allBodyParts.TryGetValue(partMaster, out count))
                            count = 0;
                        allBodyParts[partMaster] = ++count;
                    }
                }

                // WalkParts yields the main part first; removing it keeps the assembly itself off
                // the list when it is a body part.
                allBodyParts.Remove(mainPart);

                // The header goes in row 6, columns B to I, and data rows follow from row 7.
                sheet1.Cells[internCounter, 2] = "Rep";
                sheet1.Cells[internCounter, 3] = "Designation";
                sheet1.Cells[internCounter, 4] = "Qté";
                sheet1.Cells[internCounter, 5] = "Epaisseur";
                sheet1.Cells[internCounter, 6] = "Nb plis";
                sheet1.Cells[internCounter, 7] = "Format";
                sheet1.Cells[internCounter, 8] = "Perimètre";
                sheet1.Cells[internCounter, 9] = "Decoupe";

                // Sorts by name and caps the list at 34 parts so rows 7 to 40 fit the cleared
                // block; with 50 parts, only the first 34 by name are written.
                Dictionary<Part, int> count1 = allBodyParts.OrderBy(d => d.Key.Name).Skip(0).Take(34).ToDictionary(k => k.Key, v => v.Value);

                foreach (var item in count1)
                {
                    // Returns at the first part without Qty, and any rows written before it stay
                    // in the open workbook.
                    if (item.Key.CustomProperties.ContainsKey("Qty") == false)
                    {
                        MessageBox.Show("Veuillez au préalable calculer la quantité");

                        return;
                    }
                    // Sheet format, perimeter and cut values are read as custom properties, and if
                    // any one is missing the export stops.
                    if (item.Key.CustomProperties.ContainsKey("sheet") == false || item.Key.CustomProperties.ContainsKey("perimeter") == false || item.Key.CustomProperties.ContainsKey("decoupe") == false)
                    {
                        MessageBox.Show("Veuillez au préalable ajouter les infos");
                        return;
                    }



                        lineNr++;
                        string nomce=item.Key.Name;
                        string elec = item.Key.CustomProperties["Qty"].Value.ToString();
                        // Thickness is multiplied by 1000, so 0.002 is written as 2; the fold
                        // count is the number of bends in the part's sheet-metal data.
                        string elecTH = (item.Key.SheetMetal.Thickness * 1000).ToString();
                        string nbbend = item.Key.SheetMetal.Bends.Count.ToString();
                        string formatPancarte = item.Key.CustomProperties["sheet"].Value.ToString();
                        string perim = item.Key.CustomProperties["perimeter"].Value.ToString();
                        string decoupe = item.Key.CustomProperties["decoupe"].Value.ToString();

                        // The counter advances before writing, so the first part lands in row 7
                        // just under the header.
                        internCounter++;
                        sheet1.Cells[internCounter, 2] = lineNr;
                        sheet1.Cells[internCounter, 3] = nomce;
                        sheet1.Cells[internCounter, 4] = elec;
                        sheet1.Cells[internCounter, 5] = elecTH;
                        sheet1.Cells[internCounter, 6] = nbbend;
                        sheet1.Cells[internCounter, 7] = formatPancarte;
                        sheet1.Cells[internCounter, 8] = perim;
                        sheet1.Cells[internCounter, 9] = decoupe;
                    }

                // Drops the local references to the Excel objects, while Excel itself keeps
                // running with the workbook open.
                sheet1 = null;
                wb = null;
                excelApp = null;

            }
        }

        /// <summary>
        /// Yields the given part and then every IPart descendant that GetDescendants returns; the
        /// assertion runs only in debug builds.
        /// </summary>
        private static IEnumerable<IPart> WalkParts(Part part)
        {

            Debug.Assert(part != null);
            yield return part;
            foreach (IPart child in part.GetDescendants<IPart>())
                yield return child;
        }

        /// <summary>
        /// For a saved main part it returns the file name without extension, so Frame.scdoc gives
        /// Frame; an unsaved main part or any other part gives the part name.
        /// </summary>
        static string GetPartName(Part partMaster)
        {

            Document doc = partMaster.Document;
            if (partMaster == doc.MainPart)
            {
                string path = doc.Path;
                if (!string.IsNullOrEmpty(path))
                    return Path.GetFileNameWithoutExtension(path);
            }
            return partMaster.Name;
        }
    }
}
