/*
 * Builds the fixed combo box of profile types from profil_C.txt, found in the folder stored in the
 * settings. The first space-separated token of each line becomes an entry; a blank line yields an
 * empty entry. The first entry is selected. Initialize must run first, because the Command
 * property only looks up the command that Initialize creates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Proximity;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Matrix = SpaceClaim.Api.V22.Geometry.Matrix;
using Curve = SpaceClaim.Api.V22.Geometry.Curve;
using Image = System.Drawing.Image;

namespace SpaceClaim.Api.V22.Examples
{
    static class USprofilCfichierTexteComboBox
    {
        private const string commandName = "Weldments_v25r1.USprofilCfichierTexteType";

        public static void Initialize()
        {
			Command command = SpaceClaim.Api.V22.Command.Create(commandName);
         	var list = new List<string>();

			string[] lines = System.IO.File.ReadAllLines(Properties.Settings.Default.textBoxSpecificProfilPath + @"\profil_C.txt");
			foreach (var line in lines) {
                var line1 = line.Split(' ');
				list.Add(line1[0]);
			}

            // Command resolves through the static property, which looks up the command just
            // created by name.
            Command.ControlState = ComboBoxState.CreateFixed(list, 0);
        }

        public static Command Command
        {
            get { return SpaceClaim.Api.V22.Command.GetCommand(commandName); }
        }

    }
}
