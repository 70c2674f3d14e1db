namespace SpaceClaim.Api.V22.Examples
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using SpaceClaim.Api.V22.Extensibility;
    using SpaceClaim.Api.V22.Geometry;

    /// <summary>
    /// Represents the insert type UPE combobox during the load of the Add-In. Creation of list element for profil name variable
    /// </summary>
    internal static class InsertUPEProfilComboBox
    {

        private const string commandName = "Weldments_v25r1.InsertUPEProfilType";

        /// <summary>
        /// Creates a combobox for UPE profile type and set its contents.
        /// </summary>
        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            //reads the .txt for profil_UPE
            List<string> profilType = new List<string>();
            string[] lines = File.ReadAllLines(Properties.Settings.Default.textBoxSpecificProfilPath + "\\profil_UPE.txt");
            int i = 0; //ligne
            foreach (string line in lines)
            {
                i++;
                if (i <= 1)
                { continue; }
                string[] values = line.Split(';');
                if (values[0] != "Name") { profilType.Add(values[0]); }
            }

            command.ControlState = ComboBoxState.CreateFixed(profilType, 0);
        }

        /// <summary>
        /// Gets the command for the combobox.
        /// </summary>
        public static Command Command
        {
            get
            {
                return Command.GetCommand(commandName);
            }
        }
    }
}
