using System;
using System.Configuration;
using System.IO;

namespace SpaceClaim.Api.V22.Examples.Properties {
    
    // This class allows you to handle specific events on the settings class:
    //  The SettingChanging event is raised before a setting's value is changed.
    //  The PropertyChanged event is raised after a setting's value is changed.
    //  The SettingsLoaded event is raised after the setting values are loaded.
    //  The SettingsSaving event is raised before the setting values are saved.
    internal sealed partial class Settings {
        
        public Settings() {
            // Les dossiers des profils sont relatifs au dossier du complément tant que
            // l'utilisateur ne les a pas changés dans les options.
            this.SettingsLoaded += this.SettingsLoadedEventHandler;
            this.SettingsSaving += this.SettingsSavingEventHandler;
        }
        
        private void SettingsLoadedEventHandler(object sender, SettingsLoadedEventArgs e) {
            this.textBoxSpecificProfilPath = ResolveFolder(this.textBoxSpecificProfilPath);
            this.folderPerso = ResolveFolder(this.folderPerso);
        }
        
        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e) {
            // Mono écrit un réglage qui n'a pas été modifié comme une valeur vide :
            // chaque valeur est redonnée à elle-même pour être écrite telle quelle.
            foreach (SettingsPropertyValue value in this.PropertyValues) {
                value.PropertyValue = value.PropertyValue;
            }
        }
        
        /// <summary>
        /// Gives a relative folder as a folder under the add-in's own folder; an absolute or empty value is kept.
        /// </summary>
        private static string ResolveFolder(string folder) {
            if (string.IsNullOrEmpty(folder) || Path.IsPathRooted(folder)) {
                return folder;
            }
            // CodeBase donne le dossier d'où le complément est chargé, même quand il est copié ailleurs pour l'exécution.
            string assemblyPath = new Uri(typeof(Settings).Assembly.CodeBase).LocalPath;
            return Path.Combine(Path.GetDirectoryName(assemblyPath), folder);
        }
    }
}
