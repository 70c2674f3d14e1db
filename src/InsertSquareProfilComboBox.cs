/*
 * Fills a fixed combo-box command with profile sizes read from profil_square.txt in the configured
 * profile folder, and gets that command back by name lookup.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SpaceClaim.Api.V22;

namespace SpaceClaim.Api.V22.Examples
{
    static class InsertSquareProfilComboBox
    {

        private const string commandName = "Weldments_v25r1.InsertSquareDrawType";

        public static void Initialize()
        {

            Command typeCommand = Command.Create(commandName);
            List<string> listType = new List<string>();
            // ReadAllLines throws if the file is missing.
            string[] lines = File.ReadAllLines(Properties.Settings.Default.textBoxSpecificProfilPath + @"\profil_square.txt");
            int i = 0;
            foreach (var line in lines)
            {
                i += 1;
                // The first line is skipped. Each later line becomes one item, and index 0
                // preselects the first of them.
                if (i <= 1)
                    continue;
                listType.Add(line);
            }
            typeCommand.ControlState = ComboBoxState.CreateFixed(listType, 0);
        }

        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }
    }
}
