/*
 * Creates a shared fixed combo box command that lists rectangle section entries read from a text
 * file in the configured profile folder. The command is created only once and is found again by
 * name.
 */
using SpaceClaim.Api.V22.Extensibility;
using System.Collections.Generic;
using System.IO;
using SpaceClaim.Api.V22.Examples.Properties;

namespace SpaceClaim.Api.V22.Examples
{
    static class InsertRectangleProfilComboBox
    {
        
        const string commandName = "Weldments_v25r1.InsertRectangleProfilType";
       
        public static void Initialize()
        {
            if (Command.GetCommand(commandName) != null)
                return; // shared by the draw and library rectangle tools


            Command comboBox = Command.Create(commandName);

 
            List<string> type = new List<string> { };
            // Reading the file throws when it is absent, as File.ReadAllLines does.
            string[] lines = File.ReadAllLines(Settings.Default.textBoxSpecificProfilPath + @"\profil_rectangle.txt");
            int ligne = 0;

            foreach (string line in lines)
            {
                ligne++;
                // The first line is skipped. Every later line is added whole as an item, without
                // splitting on separators.
                if (ligne <= 1)
                {
                    continue;
                }
                type.Add(line);

            }
            // The first entry is shown by default.
            comboBox.ControlState = ComboBoxState.CreateFixed(type, 0);
        }
        
        public static Command Command
        {
            get
            {
                return Command.GetCommand(commandName);
            }
        }
    }
}
