/*
 * Builds solid beam bodies by sweeping an HEB profile, read from a STEP file, along design curves
 * selected in the active window. The steps mirror the HEA validate command but use the HEB folder
 * and HEB combo boxes. This version reads the live selection and keeps only design curves, and in
 * sweep mode it restarts the tool and stops when no curve is selected. Inside one write block it
 * prepares the "tube" layer, then sweeps one profile along all curves or one profile per curve.
 * Each sweep imports the profile as a component, moves it to the path start, takes its body edges
 * as the outline and replaces that body with the swept solid.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertHEBProfilValidateCapsule : CommandCapsule
    {
        /// <summary>
        /// The HEB selection tool's guide button presumably resolves this name, so it must stay in
        /// step with that tool.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.InsertHEBProfilValidate";

        public InsertHEBProfilValidateCapsule()
            : base(CommandName, Properties.Resources.InsertHEBProfilValidateText, Properties.Resources.InsertSquareProfilValidateImage, Properties.Resources.InsertHEBProfilValidateHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            Window activeWin = Window.ActiveWindow;
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            // The static method does all the work, reading its inputs from the active window and
            // the HEB combo boxes.
            InsertHEBProfilValidate();
        }

        private static void InsertHEBProfilValidate()
        {
            Document doc = Window.ActiveWindow.Document;
            Window myWindow = Window.ActiveWindow;
            // Root, the main part, is captured by the lambda and becomes the parent of every
            // imported profile component.
            Part root = myWindow.Document.MainPart;
            // Document edits must run inside a write block, so the whole build is one task under
            // the given name.
            WriteBlock.ExecuteTask("GWeldments_v25r1.InsertHEBProfilValidate", (Task)(() =>
            {
                // gets the current selection
                ICollection<IDocObject> docobject_selectionTest = myWindow.ActiveContext.Selection;
                Layer layer1 = doc.GetLayer("tube");
                System.Drawing.Color AttColor = Properties.Settings.Default.CB_colorText;
                // The "tube" layer is created only when missing, with the colour in setting
                // CB_colorText. This happens before the empty-selection check, so the layer can
                // appear even when nothing is built.
                if (layer1 == null)
                {

                    layer1 = Layer.Create(doc, "tube", AttColor);
                }
                List<IDocObject> docobject_selection_System = new List<IDocObject>();
                List<ITrimmedCurve> newItems = new List<ITrimmedCurve>();
                #region profilAvecBalayage
                // Sweep mode is chosen by either "Oui" or "Yes". The two modes are separate ifs,
                // so other texts build nothing.
                if (InsertHEBBalayageComboBox.Command.Text == "Oui" || InsertHEBBalayageComboBox.Command.Text == "Yes")
                {
                    // OfType keeps only design curves, so faces or bodies mixed into the selection
                    // are skipped. The remaining curves form one path in selection order.
                    foreach (IDesignCurve docobject_selection_1 in docobject_selectionTest.OfType<IDesignCurve>())
                    {
                        newItems.Add(docobject_selection_1.Shape);
                    }
                    // With no curves, the tool command is re-executed and the lambda returns
                    // before any import, so the final Execute below is not reached a second time.
                    if (newItems.Count == 0)
                    {
                        Command.Execute("Weldments_v25r1.InsertHEBProfil");
                        return;
                    }
                    // The curve shapes are already held in newItems, so the window selection can
                    // be cleared before building.
                    Window.ActiveWindow.ActiveContext.Selection = (ICollection<IDocObject>)null;
                    Point startPoint = newItems[0].StartPoint;
                    Point endPoint = newItems[0].EndPoint;
                    CurveEvaluation startEval = newItems[0].Geometry.ProjectPoint(startPoint);
                    // The geometry tangent is negated for a reversed trimmed curve, so the frame's
                    // Z axis follows the direction the path actually runs from its start point.
                    Direction vector = newItems[0].IsReversed ? -startEval.Tangent : startEval.Tangent;
                    Frame createFrame = Frame.Create(startPoint, vector);
                    //récupération du type de profil
                    string folderPerso = Properties.Settings.Default.folderPerso;
                    // The HEB combo box text names the file. Text X resolves to folderPerso +
                    // "/profil_standard/HEB/X.stp".
                    string fileNameTestImportHEB = folderPerso + "/profil_standard/HEB/" + InsertHEBProfilComboBox.Command.Text + ".stp";
                    //importation du profil
                    ImportOptions importOptions = ImportOptions.Create();
                    importOptions.ImportCurves = true;
                    // ImportCurves is on. The file becomes a component under the main part, and
                    // its master is tagged classification = tube next.
                    IComponent importedComponentHEB = Component.CreateFromFile(root, fileNameTestImportHEB, importOptions);
                    CustomPartProperty.Create(importedComponentHEB.Content.Master, "classification", "tube");
                    //déplacement du profil
                    Matrix transform_HEB = Matrix.CreateMapping(createFrame);
                    ((ITransformable)importedComponentHEB).Transform(transform_HEB);
                    //récupération de la trancheHEB
                    ICollection<IDesignBody> bodiesTrancheHEB = importedComponentHEB.Content.Bodies;
                    ICollection<IDesignEdge> edgesHEB = null;
                    // If several bodies are imported, only the last one's edges are kept. At least
                    // one body is needed for edgesHEB to be set.
                    foreach (IDesignBody designBodyHEB in bodiesTrancheHEB)
                    {
                        edgesHEB = designBodyHEB.Edges;
                    }
                    List<ITrimmedCurve> curvesHEB = new List<ITrimmedCurve>();
                    foreach (IDesignEdge edgeHEB in edgesHEB)
                    {
                        curvesHEB.Add(edgeHEB.Shape);
                    }
                    //suppression de l'import
                    foreach (IDesignBody designBodyHEB in bodiesTrancheHEB)
                    {
                        // Bodies are removed after their edge curves were copied, so only the
                        // outline survives as profile input.
                        designBodyHEB.Delete();
                    }
                    //Création du plan
                    Plane planHEB = Plane.Create(createFrame);
                    // The profile plane uses the same frame as the component move. The sweep then
                    // adds a body named "solid" to the component's master on the tube layer.
                    Profile profileHEB = new Profile(planHEB, (IList<ITrimmedCurve>)curvesHEB);
                    //balayage
                    SpaceClaim.Api.V22.Modeler.Body bodyHEB = SpaceClaim.Api.V22.Modeler.Body.SweepProfile(profileHEB, (ICollection<ITrimmedCurve>)newItems);
                    //création du nouveau body
                    DesignBody profilHEB = DesignBody.Create(importedComponentHEB.Content.Master, "solid", bodyHEB);
                    // changement du layer 
                    profilHEB.Layer = layer1;
                    //revient à l'origine
                    ICollection<ICoordinateSystem> coordinateSystemsHEB = importedComponentHEB.Content.CoordinateSystems;
                    List<Frame> frameCoordinatesHEB = new List<Frame>();
                    // The first imported coordinate system is required; with none, index 0 does
                    // not exist.
                    foreach (ICoordinateSystem coordinateSystemHEB in coordinateSystemsHEB)
                    {
                        frameCoordinatesHEB.Add(coordinateSystemHEB.Frame);
                    }
                    // Only the new body is transformed by the inverse mapping of that frame, which
                    // re-expresses it relative to the part's own axes.
                    Matrix transformHEB = Matrix.CreateMapping(frameCoordinatesHEB[0]);
                    profilHEB.Transform(transformHEB.Inverse);
                }

                #endregion


                #region profilSansBalayage
                // "Non" or "No" builds one beam per curve: two selected curves give two components
                // with one solid each.
                if (InsertHEBBalayageComboBox.Command.Text == "Non" || InsertHEBBalayageComboBox.Command.Text == "No")
                {
                    foreach (IDesignCurve docobject_selection_1 in docobject_selectionTest.OfType<IDesignCurve>())
                    {
                        // newItems is emptied on each pass, so each sweep path is exactly one
                        // curve.
                        newItems.Clear();
                        newItems.Add(docobject_selection_1.Shape);
                        // The selection is cleared on every pass, while the loop walks the design
                        // curves taken from it.
                        Window.ActiveWindow.ActiveContext.Selection = (ICollection<IDocObject>)null;
                        Point startPoint = docobject_selection_1.Shape.StartPoint;
                        Point endPoint = docobject_selection_1.Shape.EndPoint;
                        CurveEvaluation startEval = docobject_selection_1.Shape.Geometry.ProjectPoint(startPoint);
                        // The direction at the start point is computed per curve, so each beam
                        // follows its own curve.
                        Direction vector = docobject_selection_1.Shape.IsReversed ? -startEval.Tangent : startEval.Tangent;
                        Frame createFrame = Frame.Create(startPoint, vector);
                        //récupération du type de profil
                        string folderPerso = Properties.Settings.Default.folderPerso;
                        string fileNameTestImportHEB = folderPerso + "/profil_standard/HEB/" + InsertHEBProfilComboBox.Command.Text + ".stp";
                        //importation du profil
                        ImportOptions importOptions = ImportOptions.Create();
                        importOptions.ImportCurves = true;
                        // The profile file is imported again for every curve, giving each beam a
                        // separate component and placement.
                        IComponent importedComponentHEB = Component.CreateFromFile(root, fileNameTestImportHEB, importOptions);
                        CustomPartProperty.Create(importedComponentHEB.Content.Master, "classification", "tube");
                        //déplacement du profil
                        Matrix transform_HEB = Matrix.CreateMapping(createFrame);
                        ((ITransformable)importedComponentHEB).Transform(transform_HEB);
                        //récupération de la trancheHEB
                        ICollection<IDesignBody> bodiesTrancheHEB = importedComponentHEB.Content.Bodies;
                        ICollection<IDesignEdge> edgesHEB = null;
                        foreach (IDesignBody designBodyHEB in bodiesTrancheHEB)
                        {
                            edgesHEB = designBodyHEB.Edges;
                        }
                        List<ITrimmedCurve> curvesHEB = new List<ITrimmedCurve>();
                        foreach (IDesignEdge edgeHEB in edgesHEB)
                        {
                            curvesHEB.Add(edgeHEB.Shape);
                        }
                        //suppression de l'import
                        foreach (IDesignBody designBodyHEB in bodiesTrancheHEB)
                        {
                            // Each component ends up holding only its swept solid once the
                            // imported body is deleted.
                            designBodyHEB.Delete();
                        }
                        //Création du plan
                        Plane planHEB = Plane.Create(createFrame);
                        Profile profileHEB = new Profile(planHEB, (IList<ITrimmedCurve>)curvesHEB);
                        //balayage
                        SpaceClaim.Api.V22.Modeler.Body bodyHEB = SpaceClaim.Api.V22.Modeler.Body.SweepProfile(profileHEB, (ICollection<ITrimmedCurve>)newItems);
                        //création du nouveau body
                        DesignBody profilHEB = DesignBody.Create(importedComponentHEB.Content.Master, "solid", bodyHEB);
                        // changement du layer 
                        profilHEB.Layer = layer1;
                        //revient à l'origine
                        ICollection<ICoordinateSystem> coordinateSystemsHEB = importedComponentHEB.Content.CoordinateSystems;
                        List<Frame> frameCoordinatesHEB = new List<Frame>();
                        foreach (ICoordinateSystem coordinateSystemHEB in coordinateSystemsHEB)
                        {
                            frameCoordinatesHEB.Add(coordinateSystemHEB.Frame);
                        }
                        Matrix transformHEB = Matrix.CreateMapping(frameCoordinatesHEB[0]);
                        // Same inverse coordinate system transform as the sweep branch, applied
                        // per body.
                        profilHEB.Transform(transformHEB.Inverse);
                    }
                }
                #endregion profilSansBalayage
                // Restarts the HEB selection tool after either mode, including when the combo text
                // matched neither branch.
                Command.Execute("Weldments_v25r1.InsertHEBProfil");
            }));
        }
    }
}
