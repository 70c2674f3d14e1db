/*
 * Builds a fixed combo box of profile names read from the text file "profil_HEA.txt" in the folder
 * set in the user settings. Each line after the first adds its first semicolon-separated field,
 * unless that field is "Name". The first name is selected at start.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;

namespace SpaceClaim.Api.V22.Examples
{
    internal static class InsertHEAProfilComboBox
    {
        private const string commandName = "Weldments_v25r1.InsertHEAProfilType";
        public static void Initialize()
        {

            Command c = Command.Create(commandName);
            // ReadAllLines throws if the folder setting or the file is missing, so Initialize then
            // fails before the combo box gets any items.
            string[] lines = System.IO.File.ReadAllLines(SpaceClaim.Api.V22.Examples.Properties.Settings.Default.textBoxSpecificProfilPath + @"\profil_HEA.txt");
            List<string> Multitype = new List<string>();
            int i = 0;
            foreach (String line in lines)
            {
                i++;
                // The counter skips only the first line of the file; later lines are still checked
                // for a "Name" field.
                if (i <= 1)
                {
                    continue;
                }
                else
                {
                    // An empty line splits into one empty field, which is added as an empty item.
                    String[] subs = line.Split(';');
                    if (subs[0] != "Name")
                    {
                        Multitype.Add(subs[0]);
                    }
                }
            }
            c.ControlState = (ControlState)ComboBoxState.CreateFixed(Multitype, 0);
        }
        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }
    }
}
