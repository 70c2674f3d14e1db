/*
 * Runs the part nomenclature script from the user's personal folder. Unlike the other script
 * commands it has no license check, and it is enabled whenever a window is active.
 */
using System.Drawing;
using System.IO;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Collections;
using System.Collections.Generic;

namespace SpaceClaim.Api.V22.Examples
{
    class ProfilNomenclaturePartCapsule : CommandCapsule
    {

        public const string CommandName = "Weldments_v25r1.ProfilNomenclaturePart";
        public ProfilNomenclaturePartCapsule()
          : base(CommandName, Resources.ProfilNomenclaturePartText, Resources.ProfilNomenclaturePartImage, Resources.ProfilNomenclaturePartHint)
        {

        }

        protected override void OnUpdate(Command command)
        {
            Window window1 = Window.ActiveWindow;

            // Enablement depends only on an open window.
            command.IsEnabled = Window.ActiveWindow != null;

        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            ProfilNomenclaturePart();
        }

        static void ProfilNomenclaturePart()
        {
            // Get the Active Document
            Window window1 = Window.ActiveWindow;
            if (window1 == null)
                return;

            string folderPerso = Properties.Settings.Default.folderPerso;

            // The script is "NomenclaturePart.scscript" under folderPerso plus
            // "/profil_standard/script/".
            PythonRunner.RunPythonFile(Path.Combine(folderPerso + "/profil_standard/script/", "NomenclaturePart.scscript"));


        }



        /// <summary>
        /// Design faces from the active selection, or an empty array with no window.
        /// </summary>
        static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window1 = Window.ActiveWindow;
                if (window1 != null)
                    return window1.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }
        }

        /// <summary>
        /// Secondary selection of the active window, or an empty array.
        /// </summary>
        static ICollection<IDocObject> SelectedAltFace
        {
            get
            {
                Window window1 = Window.ActiveWindow;
                if (window1 != null)
                    return window1.ActiveContext.SecondarySelection;
                return new IDesignFace[0];
            }
        }
    }
}
