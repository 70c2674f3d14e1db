/*
 * Registers the Weldments_v25r1.InsertUPNProfilType combo box with a fixed list of UPN section
 * names, the first one preselected, and exposes it through Command.
 */
using System.Collections.Generic;
using SpaceClaim.Api.V22;

namespace SpaceClaim.Api.V22.Examples
{
    static class InsertUPNProfilComboBox
    {
        private static readonly string[] items =
{
"UPN60","UPN80","UPN100","UPN120","UPN140","UPN160","UPN180","UPN200","UPN220","UPN240","UPN250","UPN260","UPN280","UPN300","UPN320","UPN350","UPN400"
};


        const string commandName = "Weldments_v25r1.InsertUPNProfilType";
        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            // Initialize builds its own list with the same entries as items, so the two must be
            // edited together to stay alike.
            List<string> comboList = new List<string>()
            {
                "UPN60","UPN80","UPN100","UPN120","UPN140","UPN160","UPN180","UPN200","UPN220","UPN240","UPN250","UPN260","UPN280","UPN300","UPN320","UPN350","UPN400"
            };
            command.ControlState = ComboBoxState.CreateFixed(comboList, 0);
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
