/*
 * This sets up two combo-box commands, each opening on its first entry. One lists T profile names
 * read from profil_T.txt in the profile folder given in settings. The other offers the two sweep
 * choices from resources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SpaceClaim.Api.V22;
using Display = SpaceClaim.Api.V22.Display;
using Geom = SpaceClaim.Api.V22.Geometry;
using Mod = SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Examples;
using SpaceClaim.AddInLibrary;
using SpaceClaim.Api.V22.Examples.Properties;


namespace SpaceClaim.Api.V22.Examples
{
  static class InsertTProfilComboBox
  {
    const string commandName = "Weldments_v25r1.InsertTProfilType";

    public static void Initialize()
    {
      Command command = Command.Create(commandName);
      List<string> filesu3 = new List<string>();
      // This throws if the file is missing. The first line is skipped, as is any line whose first
      // ';' field is "Name". Every other line adds its first field as an entry.
      string[] lignesTexte = File.ReadAllLines(Settings.Default.textBoxSpecificProfilPath + "\\profil_T.txt");
      int j = 0;
      foreach (string s in lignesTexte)
      {
        j++;
        if (j <= 1)
          continue;

        string[] split = s.Split(new Char[] { ';' });
        
        if (split[0] != "Name")
        {
          filesu3.Add(split[0]);
        }
      }
      
      command.ControlState = ComboBoxState.CreateFixed(filesu3, 0);
    }


    public static Command Command
    {
      get { return Command.GetCommand(commandName); }
    }
  }

  static class InsertTBalayageComboBox
  {
    const string commandName = "Weldments_v25r1.InsertTBalayage";

    public static void Initialize()
    {
      Command command = Command.Create(commandName);
      command.ControlState = ComboBoxState.CreateFixed(items, 0);
    }
    public static Command Command
    {
      get { return Command.GetCommand(commandName); }
    }
    private static readonly string[] items =
    {
        Resources.BalayagePasOK,
        Resources.BalayageOK
    };
  }
}
