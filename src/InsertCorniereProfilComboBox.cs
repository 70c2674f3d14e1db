/*
 * Fills a fixed combo box with the section names listed in profil_L.txt in the configured profile
 * folder and preselects the first one; other code reads the chosen name through the Command
 * property.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SpaceClaim.Api.V22.Examples
{
    static class InsertCorniereProfilComboBox
    {
        const string commandName = "Weldments_v25r1.InsertCorniereProfilType";

        public static void Initialize()
        {
            var command = Command.Create(commandName);
            List<String> profils = new List<string>();

            // A missing file makes ReadAllLines throw, so the command gets no control state.
            string[] lines = System.IO.File.ReadAllLines(Properties.Settings.Default.textBoxSpecificProfilPath + "\\" + "profil_L" + ".txt");
            int lineNumber = 0;
            foreach (var line in lines)
            {
                lineNumber++;

                // The first line is always skipped, later rows whose first field is "Name" are
                // skipped too, duplicates are kept, and an empty line adds an empty entry.
                if (lineNumber <= 1)
                {
                    continue;
                }

                var values = line.Split(';');
                if (values[0] != "Name")
                {
                    profils.Add(values[0]);
                }
            }

            command.ControlState = ComboBoxState.CreateFixed(profils, 0);
        }


        public static Command Command
        {
            get { return SpaceClaim.Api.V22.Command.GetCommand(commandName); }
        }
    }
}
