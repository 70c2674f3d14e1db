using System.Collections.Generic;

//Script pour insérer un profil In avec combobox

namespace SpaceClaim.Api.V22.Examples
{
    internal static class InsertIPEProfilComboBox
    {
        private const string commandName = "Weldments_v25r1.InsertIPEProfilType";

        //Création de la combobox avec les tailles de profilé
        public static void Initialize()
        {
            // set up the control state for the options button
            Command command = Command.Create(commandName);
            string[] tousLesProf = System.IO.File.ReadAllLines(Properties.Settings.Default.textBoxSpecificProfilPath + @"\profil_IPE.txt");
            List<string> ProfIPE = new List<string>();
            int num = 0;
            foreach (var line in tousLesProf)
            {
                num++;

                if (num <= 1)
                    continue;
                var split = line.Split(';');

                if (split[0] != "Name")
                {
                    ProfIPE.Add(split[0]);
                }
            };
            command.ControlState = ComboBoxState.CreateFixed(ProfIPE, 0);
        }

        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }
    }
}
