/*
 * A sheet metal form handler whose form comes from a .scdoc template the user picks. CreatePreview
 * asks for the file and stores its path in templatePath. It then previews the first form of the
 * template's main part, labelled with the file name without extension. Cancelling, a part without
 * a sheet metal aspect, or a part with no forms gives a null preview. CreateForm depends on a
 * successful CreatePreview: it reloads the same file and copies its first form onto the substrate
 * at the frame of the profile's plane.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

using Path = System.IO.Path;

namespace SpaceClaim.Api.V22.Examples
{
    class TemplateFormHandler : SheetMetalFormHandler
    {
        /// <summary>
        /// Set in CreatePreview and read in CreateForm, so CreateForm uses the last file the user
        /// picked.
        /// </summary>
        string templatePath;

        public override SheetMetalFormPreview CreatePreview()
        {
            OpenFileDialog dialog = new OpenFileDialog
            {
                Title = "Sheet Metal Form Template",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                RestoreDirectory = true,
                Filter = "Sheet Metal Forms (*.scdoc)|*.scdoc|All files (*.*)|*.*",
                CheckFileExists = true,
                Multiselect = false,
            };
            using (dialog)
            {
                // Cancelling the dialog returns null and leaves templatePath unchanged.
                if (dialog.ShowDialog(Application.MainWindow) != DialogResult.OK)
                    return null;
                templatePath = dialog.FileName;
                Document doc = Document.Load(templatePath);
                SheetMetalAspect smProp = doc.MainPart.SheetMetal;
                if (smProp == null)
                    return null;
                SheetMetalForm form = smProp.Forms.FirstOrDefault();
                if (form == null)
                    return null;
                return new SheetMetalFormPreview(Path.GetFileNameWithoutExtension(templatePath), form.Profile);
            }
        }
        public override SheetMetalForm CreateForm(DesignFace substrate, Profile profile)
        {
            // The template is loaded again here. First() throws if the file no longer holds a
            // form.
            Document doc = Document.Load(templatePath);
            SheetMetalForm form = doc.MainPart.SheetMetal.Forms.First();
            SpaceClaim.Api.V22.Geometry.Frame frame = profile.Plane.Frame;
            // The copy is placed using the frame of the profile's plane, so its position follows
            // where the profile was put on the substrate.
            return form.Copy(substrate, frame);
        }
    }
}
