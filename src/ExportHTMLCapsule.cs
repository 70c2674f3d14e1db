/*
 * Adds a SpaceClaim command that writes the components of the active assembly as an HTML table and
 * opens it. The license check in OnUpdate and the occurrence count through WalkParts work as in
 * the spreadsheet export. Masters are counted, the main part is dropped and the rest are sorted by
 * name. Each master then gets one row whose cells come from its custom properties through
 * PropertyText, HTML-encoded, and the page is written to rapport.html in the temp folder.
 */
using Cryptlex;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;


namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule registered under CommandName with the label Html, reusing the Excel icon and
    /// hint resources.
    /// </summary>
    class ExportHTMLCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.ExportHTML";
        public ExportHTMLCapsule()
            : base(CommandName, "Html", Properties.Resources.Excel, Properties.Resources.ExportExcelHint)
        {
        }
        protected override void OnUpdate(Command command)
        {
            // Starts disabled so that a LexActivatorException, swallowed by the empty catch,
            // leaves the command off.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int licgenuine = LexActivator.IsLicenseGenuine();
                int trialgenuine = LexActivator.IsTrialGenuine();
                // A genuine license or a genuine trial is enough to enable the command.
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

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            Document doc = Window.ActiveWindow.Document;
            Part mainPart = doc.MainPart;
            string LienSource = Window.ActiveWindow.Document.Path;
            string FileInexist = "";
            string Message = "";

            // Message text depends on the installed Windows UI language: French, Italian, or
            // English otherwise.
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


            // _________________ Comptage des pieces _______________

            Dictionary<Part, int> partsT = new Dictionary<Part, int>();
            // Counts occurrences per master, so two instances of one tube give its master a count
            // of 2.
            foreach (IPart iPart in WalkParts(mainPart))
            {
                Part master = iPart.Master;
                int qty;
                if (!partsT.TryGetValue(master, out qty)) qty = 0;
                partsT[master] = ++qty;
            }
            // Removes the main part that WalkParts yields first, so an assembly without components
            // leads to the warning below.
            partsT.Remove(mainPart);


            if (partsT.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Veuillez charger un assemblage avec des composants tubes");
            }
            else
            {

                string NomAssemblage = Window.ActiveWindow.Document.MainPart.Name;


                // Sorts the masters by name for the report. Unlike the spreadsheet export, no
                // master is skipped for a missing Qty or an Occ flag.
                var partsTxx = partsT.OrderBy(d => d.Key.Name).ToDictionary(k => k.Key, v => v.Value);

                List<char> liste_trie = new List<char> { ' ' };

                // création du rapport
                string rapport = "<table cellpadding='5' cellspacing='0' style='border: 1px solid #ccc;font-size: 9pt;font-family:arial'>";
                rapport += "<tr>";
                rapport += "<th style='background-color: #B8DBFD;border: 1px solid #ccc'>Name</th>";
                rapport += "<th style='background-color: #B8DBFD;border: 1px solid #ccc'>Type</th>";
                rapport += "<th style='background-color: #B8DBFD;border: 1px solid #ccc'>Section</th>";
                rapport += "<th style='background-color: #B8DBFD;border: 1px solid #ccc'>Qty</th>";
                rapport += "<th style='background-color: #B8DBFD;border: 1px solid #ccc'>Length</th>";
                rapport += "<th style='background-color: #B8DBFD;border: 1px solid #ccc'>Angle1</th>";
                rapport += "<th style='background-color: #B8DBFD;border: 1px solid #ccc'>Angle2</th>";
                rapport += "</tr>";
                // Every value passes through HtmlEncode, so a name containing < or & shows as text
                // instead of breaking the markup.
                foreach (KeyValuePair<Part, int> pair in partsTxx)
                {
                    rapport += "<tr>";
                    rapport += "<td style='width:120px;border: 1px solid #ccc'>" + WebUtility.HtmlEncode(pair.Key.Name.ToString()) + "</td>";
                    rapport += "<td style='width:120px;border: 1px solid #ccc'>" + WebUtility.HtmlEncode(PropertyText(pair.Key, "ProfilName")) + "</td>";
                    rapport += "<td style='width:120px;border: 1px solid #ccc'>" + WebUtility.HtmlEncode(PropertyText(pair.Key, "ProfilSection")) + "</td>";
                    rapport += "<td style='width:120px;border: 1px solid #ccc'>" + WebUtility.HtmlEncode(PropertyText(pair.Key, "Qty")) + "</td>";
                    rapport += "<td style='width:120px;border: 1px solid #ccc'>" + WebUtility.HtmlEncode(PropertyText(pair.Key, "Longueur")) + "</td>";
                    rapport += "<td style='width:120px;border: 1px solid #ccc'>" + WebUtility.HtmlEncode(PropertyText(pair.Key, "Angle1")) + "</td>";
                    rapport += "<td style='width:120px;border: 1px solid #ccc'>" + WebUtility.HtmlEncode(PropertyText(pair.Key, "Angle2")) + "</td>";
                }
                rapport += "<img src = C:\\temp\\01.glb>";
                rapport += "</table>";
                // The file name is fixed, so each run overwrites the previous report in the temp
                // folder.
                string strFilePath = Path.Combine(Path.GetTempPath(), "rapport.html");
                File.WriteAllText(strFilePath, rapport);
                // Opened only after WriteAllText has returned, so the viewer reads the complete
                // file.
                System.Diagnostics.Process.Start(strFilePath);
            }

        }



        /// <summary>
        /// Returns the property's value as text, or ? when the part has no property of that name.
        /// The Qty cell therefore shows the Qty property, not the counted occurrences.
        /// </summary>
        private static string PropertyText(Part part, string name)
        {
            // "?" for a part that lacks the property, as the spreadsheet export writes
            return part.CustomProperties.ContainsKey(name) ? part.CustomProperties[name].Value.ToString() : "?";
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
        /// For the main part, returns the document file name without its extension when the
        /// document has a path. Otherwise, and for all other parts, it returns the part's own name.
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
