/*
 * Adds a licence-gated SpaceClaim command that writes a tube cut list into a new, visible Excel
 * workbook. OnUpdate enables it only when LexActivator reports a genuine licence or a genuine
 * trial. OnExecute walks the main part and its descendants through WalkParts and counts each
 * distinct master except the main part. If none remain it stops with a message; otherwise it
 * writes one row per master, sorted by name. Rows come from the Qty, Longueur, Angle1 and Angle2
 * custom properties, and parts without Qty or with Occ set to True are skipped. It neither
 * requires a saved document nor filters by part type or caps the row count.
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
    class ExportExcelSimpleCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier under which the base capsule registers this command, reusing the same text,
        /// icon and hint resources as the sheet-metal export.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.ExportExcelSimple";

        public ExportExcelSimpleCapsule()
          : base(CommandName, Resources.ExportExcelText,Resources.Excel, Resources.ExportExcelHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            #region Cryptlex

            // Starts disabled, so a LexActivatorException, which the empty catch swallows, leaves
            // the command unavailable.
            command.IsEnabled = false;
            try
            {
                // Product data and product id are set before the genuineness checks, which run
                // against them.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);


                int status = LexActivator.IsLicenseGenuine();

                int statusTrial = LexActivator.IsTrialGenuine();

                // Either a genuine licence or a genuine trial enables the command; every other
                // status disables it.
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

                // Chooses a French, Italian or English save prompt from the installed Windows UI
                // language, with English for every code except FRA and ITA.
                CultureInfo ci = CultureInfo.InstalledUICulture;
                if (ci.ThreeLetterWindowsLanguageName == "FRA")
                {
                    messageDocSaved = "Le fichier doit être sauvegardé afin de continuer.";
                }
                if (ci.ThreeLetterWindowsLanguageName == "ITA")
                {
                    messageDocSaved = "Il file deve essere salvato per continuare.";
                }

                if (ci.ThreeLetterWindowsLanguageName != "ITA" & ci.ThreeLetterWindowsLanguageName != "FRA")
                {
                    messageDocSaved = "File must be saved to continue.";
                }

                // Every master is counted here whatever its part type, so the list is not limited
                // to body parts.
                Dictionary<Part, int> allBodyParts = new Dictionary<Part, int>();
                foreach (IPart part in WalkParts(mainPart))
                {
                    // Occurrences are reduced to their master, so several instances of one tube
                    // share a single entry.
                    Part partMaster = part.Master;
                        int count;
                        if (!allBodyParts.TryGetValue(partMaster, out count))
                            count = 0;
                        allBodyParts[partMaster] = ++count;
                }

                // WalkParts always yields the main part first; removing it leaves only the
                // components.
                allBodyParts.Remove(mainPart);
                  
                // With only the main part in the tree nothing is left to list, so the export stops
                // before Excel is started.
                if(allBodyParts.Count==0)
                {
                    MessageBox.Show("Veuillez charger un assemblage avec des composants tubes");
                    return;

                }

                string nameAssemblytest1 = Window.ActiveWindow.Document.MainPart.Name;
               
                string nameFile = "test";
                string completePath = lastFolder + @"\" + nameFile + ".xlsx";

                object missing = Missing.Value;
                // Excel is made visible and left open with an unsaved workbook for the user.
                Excel.Application excelApp = new Excel.Application();
                excelApp.Visible = true;              
                Excel.Workbook wb = excelApp.Workbooks.Add(missing);
                Excel.Worksheet sheet1 = excelApp.Worksheets[1];

                // Clears rows 6 to 40 in columns A to T of the first sheet before the header is
                // written.
                Excel.Range nameValue = sheet1.Range[sheet1.Cells[6, 1], sheet1.Cells[40, 20]];
                nameValue.ClearContents();

                int internCounter = 6;
                int debutTableauRapide = 5;
                int debutTableauRapideNumerotation = 5;
                int lineNr = 0;

                //on met les entetes
                sheet1.Cells[internCounter, 2] = "Rep";
                sheet1.Cells[internCounter, 3] = "Designation";
                sheet1.Cells[internCounter, 4] = "Qté";
                sheet1.Cells[internCounter, 5] = "Longueur";
                sheet1.Cells[internCounter, 6] = "Angle1";
                sheet1.Cells[internCounter, 7] = "Angle2";

                // Sorts by name with no cap, so more than 34 listed parts run below row 40, past
                // the cleared block.
                Dictionary<Part, int> count1 = allBodyParts.OrderBy(d => d.Key.Name).ToDictionary(k => k.Key, v => v.Value);
              
                // These are declared outside the loop, but each one is assigned on every row that
                // gets written, so no value carries over from an earlier part.
                string qty = "";
                string longueur = "";
                string angle1 = "";
                string angle2 = "";



                foreach (var item in count1)
                {
                    // The row number advances before the skip checks, so skipped parts leave gaps:
                    // if the second of three parts is skipped, the rows read 1 and 3.
                    lineNr++;
                    string nomce = item.Key.Name;

                    if (item.Key.CustomProperties.ContainsKey("Qty"))
                    {
                        qty = item.Key.CustomProperties["Qty"].Value.ToString();
                        
                    }
                    else 
                    {
                        // A part without Qty is skipped silently and the loop moves on to the next
                        // part.
                        continue;
                    }
                    if (item.Key.CustomProperties.ContainsKey("Occ"))
                    {
                        // Occ is compared as text, so only a value whose string form is exactly
                        // True excludes the part.
                        if (item.Key.CustomProperties["Occ"].Value.ToString() == "True")
                        {
                            continue;
                        }

                    }

                    if (item.Key.CustomProperties.ContainsKey("Longueur"))
                    {
                        longueur = item.Key.CustomProperties["Longueur"].Value.ToString();
                    }
                    else
                    {
                        // A missing length is written as ?, and the row is still output; the two
                        // angles below follow the same rule.
                        longueur = "?";
                    }
                    if (item.Key.CustomProperties.ContainsKey("Angle1"))
                    {
                        angle1 = item.Key.CustomProperties["Angle1"].Value.ToString();
                    }
                    else
                    {
                        angle1 = "?";
                    }
                    if (item.Key.CustomProperties.ContainsKey("Angle2"))
                    {
                        angle2 = item.Key.CustomProperties["Angle2"].Value.ToString();
                    }
                    else
                    {
                        angle2 = "?";
                    }
                
                    // The counter advances first, so the first listed part lands in row 7 under
                    // the row 6 header.
                    internCounter++;
                    sheet1.Cells[internCounter, 2] = lineNr;
                    sheet1.Cells[internCounter, 3] = nomce;
                    sheet1.Cells[internCounter, 4] = qty;
                    sheet1.Cells[internCounter, 5] = longueur;
                    sheet1.Cells[internCounter, 6] = angle1;
                    sheet1.Cells[internCounter, 7] = angle2;
                }

                // Drops the local references to the Excel objects, while Excel keeps running with
                // the filled sheet.
                sheet1 = null;
                wb = null;
                excelApp = null;

            }
        
        /// <summary>
        /// Yields the given part and then every IPart descendant from GetDescendants; the assertion
        /// runs only in debug builds.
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
        /// Frame; an unsaved main part or any other part gives its name.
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
