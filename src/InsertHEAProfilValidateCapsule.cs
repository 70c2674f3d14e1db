/*
 * Builds solid beam bodies by sweeping a profile, read from a STEP file, along design curves
 * selected in the active window. Inside one write block it copies the selected curves and makes
 * sure a "tube" layer exists. Depending on the sweep combo box, it then sweeps one profile along
 * all curves together or a separate profile along each curve. Each sweep imports the profile file
 * as a component under the main part, moves it to a frame at the path start, takes the imported
 * body's edges as the outline, deletes that body and adds the swept solid. Finally it re-executes
 * the curve selection tool command so the user can pick again.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

using Point = SpaceClaim.Api.V22.Geometry.Point;
using Matrix = SpaceClaim.Api.V22.Geometry.Matrix;
using SpaceClaim.Api.V22.Miscellaneous;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertHEAProfilValidateCapsule : CommandCapsule
    {
        /// <summary>
        /// The selection tool's guide button looks up this name, so renaming it breaks that button.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.InsertHEAProfilValidate";
        
        public InsertHEAProfilValidateCapsule()
            : base(CommandName, Properties.Resources.InsertHEAProfilValidateText, Properties.Resources.InsertSquareProfilValidateImage, Properties.Resources.InsertHEAProfilValidateHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            Window activeWin = Window.ActiveWindow;
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            // All the work is in the static method, which reads everything it needs from the
            // active window and the combo boxes.
            InsertHEAProfilValidate();
        }

        private static void InsertHEAProfilValidate()
        {
            // The window, its document and its main part are taken before the task starts and
            // captured by the lambda. Root is the part that receives every imported component.
            Document doc = Window.ActiveWindow.Document;
            Window myWindow = Window.ActiveWindow;
            Part root = myWindow.Document.MainPart;
            // The API requires document changes to run inside a write block. ExecuteTask runs the
            // lambda as one task under the given name.
            WriteBlock.ExecuteTask("GWeldments_v25r1.InsertHEAProfilValidate", (Task)(() =>
            {
                // gets the current selection
                ICollection<IDocObject> docobject_selectionTest = new List<IDocObject>(myWindow.ActiveContext.GetSelection<IDesignCurve>());
                // The layer is looked up by name and created only if absent, using the colour in
                // setting CB_colorText, so repeated runs share one "tube" layer.
                Layer layer1 = doc.GetLayer("tube");
                System.Drawing.Color AttColor = Properties.Settings.Default.CB_colorText;
                if (layer1 == null)
                {
                    layer1 = Layer.Create(doc, "tube", AttColor);
                }
                List<IDocObject> docobject_selection_System = new List<IDocObject>();
                List<ITrimmedCurve> newItems = new List<ITrimmedCurve>();
                #region profilAvecBalayage
                // Sweep mode accepts the French or the English answer and needs at least one
                // curve. With an empty selection nothing is built, and only the tool is restarted
                // at the end.
                if ((InsertHEABalayageComboBox.Command.Text == "Oui" || InsertHEABalayageComboBox.Command.Text == "Yes") && docobject_selectionTest.Count > 0)
                {
                    // Every selected curve joins one path in selection order, so a single profile
                    // is swept along all of them into one body.
                    foreach (IDesignCurve docobject_selection_1 in docobject_selectionTest)
                    {
                        newItems.Add(docobject_selection_1.Shape);
                    }
                    // The curves were copied into a new list, so clearing the window selection
                    // here does not empty the collection already read.
                    Window.ActiveWindow.ActiveContext.Selection = (ICollection<IDocObject>)null;
                    Point startPoint = newItems[0].StartPoint;
                    Point endPoint = newItems[0].EndPoint;
                    CurveEvaluation startEval = newItems[0].Geometry.ProjectPoint(startPoint);
                    // The tangent comes from the underlying geometry, so it is negated when the
                    // trimmed curve runs the other way. Example: the geometry tangent at the start
                    // is +X and the curve is reversed, so the curve travels toward -X and the
                    // vector becomes -X.
                    Direction vector = newItems[0].IsReversed ? -startEval.Tangent : startEval.Tangent;
                    // Frame.Create with one direction makes that tangent the frame's Z axis, so a
                    // plane built from this frame is perpendicular to the path at its start.
                    Frame createFrame = Frame.Create(startPoint, vector);
                    //récupération du type de profil
                    string folderPerso = Properties.Settings.Default.folderPerso;
                    // The combo box text is the file name without extension. Text X reads
                    // folderPerso + "/profil_standard/HEA/X.stp".
                    string fileNameTestImportHEA = folderPerso + "/profil_standard/HEA/" + InsertHEAProfilComboBox.Command.Text + ".stp";
                    //importation du profil
                    ImportOptions importOptions = ImportOptions.Create();
                    // ImportCurves is switched on, so curve geometry in the file is brought in
                    // along with the bodies.
                    importOptions.ImportCurves = true;
                    // The import becomes a component under the main part. Its master part later
                    // receives the swept body and the classification property.
                    IComponent importedComponentHEA = Component.CreateFromFile(root, fileNameTestImportHEA, importOptions);
                    CustomPartProperty.Create(importedComponentHEA.Content.Master, "classification", "tube");
                    //déplacement du profil
                    Matrix transform_HEA = Matrix.CreateMapping(createFrame);
                    ((ITransformable)importedComponentHEA).Transform(transform_HEA);
                    //récupération de la trancheHEA
                    ICollection<IDesignBody> bodiesTrancheHEA = importedComponentHEA.Content.Bodies;
                    ICollection<IDesignEdge> edgesHEA = null;
                    // Only the last body's edges survive this loop. The file must contain at least
                    // one body, or edgesHEA stays null.
                    foreach (IDesignBody designBodyHEA in bodiesTrancheHEA)
                    {
                        edgesHEA = designBodyHEA.Edges;
                    }
                    List<ITrimmedCurve> curvesHEA = new List<ITrimmedCurve>();
                    foreach (IDesignEdge edgeHEA in edgesHEA)
                    {
                        curvesHEA.Add(edgeHEA.Shape);
                    }
                    //suppression de l'import
                    foreach (IDesignBody designBodyHEA in bodiesTrancheHEA)
                    {
                        // The imported bodies are deleted only after their edge curves have been
                        // copied into curvesHEA, so only the outline is kept.
                        designBodyHEA.Delete();
                    }
                    //Création du plan
                    Plane planHEA = Plane.Create(createFrame);
                    // The outline lies on a plane from the same frame the component was moved to.
                    // Sweeping it along newItems gives one solid, which is added to the
                    // component's master as body "solid" on the tube layer.
                    Profile profileHEA = new Profile(planHEA, (IList<ITrimmedCurve>)curvesHEA);
                    //balayage
                    SpaceClaim.Api.V22.Modeler.Body bodyHEA = SpaceClaim.Api.V22.Modeler.Body.SweepProfile(profileHEA, (ICollection<ITrimmedCurve>)newItems);
                    //création du nouveau body
                    DesignBody profilHEA = DesignBody.Create(importedComponentHEA.Content.Master, "solid", bodyHEA);
                    // changement du layer 
                    profilHEA.Layer = layer1;
                    //revient à l'origine
                    ICollection<ICoordinateSystem> coordinateSystemsHEA = importedComponentHEA.Content.CoordinateSystems;
                    // Only the first coordinate system's frame is used, so the imported file must
                    // provide at least one.
                    List<Frame> frameCoordinatesHEA = new List<Frame>();
                    foreach (ICoordinateSystem coordinateSystemHEA in coordinateSystemsHEA)
                    {
                        frameCoordinatesHEA.Add(coordinateSystemHEA.Frame);
                    }
                    // The swept body receives the inverse of the mapping onto that frame, so
                    // geometry placed relative to the frame is expressed in the part's own axes
                    // again. The component keeps its transform.
                    Matrix transformHEA = Matrix.CreateMapping(frameCoordinatesHEA[0]);
                    profilHEA.Transform(transformHEA.Inverse);
                }
                
                #endregion


                #region profilSansBalayage
                // In this mode each curve gets its own import, profile and body: three selected
                // curves give three components, each holding one solid. Texts other than Oui, Yes,
                // Non or No build nothing in either branch.
                if (InsertHEABalayageComboBox.Command.Text == "Non" || InsertHEABalayageComboBox.Command.Text == "No")
                {
                    foreach (IDesignCurve docobject_selection_1 in docobject_selectionTest)
                    {
                        // Cleared on each pass, so the path holds exactly the current curve.
                        newItems.Clear();
                        newItems.Add(docobject_selection_1.Shape);
                        // Clearing the selection inside the loop does not disturb iteration,
                        // because the loop walks the copied list.
                        Window.ActiveWindow.ActiveContext.Selection = (ICollection<IDocObject>)null;
                        Point startPoint = docobject_selection_1.Shape.StartPoint;
                        Point endPoint = docobject_selection_1.Shape.EndPoint;
                        CurveEvaluation startEval = docobject_selection_1.Shape.Geometry.ProjectPoint(startPoint);
                        // Same direction rule as the sweep branch, applied to the current curve.
                        Direction vector = docobject_selection_1.Shape.IsReversed ? -startEval.Tangent : startEval.Tangent;
                        Frame createFrame = Frame.Create(startPoint, vector);
                        //récupération du type de profil
                        string folderPerso = Properties.Settings.Default.folderPerso;
                        string fileNameTestImportHEA = folderPerso + "/profil_standard/HEA/" + InsertHEAProfilComboBox.Command.Text + ".stp";
                        //importation du profil
                        ImportOptions importOptions = ImportOptions.Create();
                        importOptions.ImportCurves = true;
                        // The file is imported again for every curve, so each body lives in its
                        // own component with its own placement.
                        IComponent importedComponentHEA = Component.CreateFromFile(root, fileNameTestImportHEA, importOptions);
                        CustomPartProperty.Create(importedComponentHEA.Content.Master, "classification", "tube");
                        //déplacement du profil
                        Matrix transform_HEA = Matrix.CreateMapping(createFrame);
                        ((ITransformable)importedComponentHEA).Transform(transform_HEA);
                        //récupération de la trancheHEA
                        ICollection<IDesignBody> bodiesTrancheHEA = importedComponentHEA.Content.Bodies;
                        ICollection<IDesignEdge> edgesHEA = null;
                        foreach (IDesignBody designBodyHEA in bodiesTrancheHEA)
                        {
                            edgesHEA = designBodyHEA.Edges;
                        }
                        List<ITrimmedCurve> curvesHEA = new List<ITrimmedCurve>();
                        foreach (IDesignEdge edgeHEA in edgesHEA)
                        {
                            curvesHEA.Add(edgeHEA.Shape);
                        }
                        //suppression de l'import
                        foreach (IDesignBody designBodyHEA in bodiesTrancheHEA)
                        {
                            // Deleting the imported bodies leaves the component holding only the
                            // solid about to be created.
                            designBodyHEA.Delete();
                        }
                        //Création du plan
                        Plane planHEA = Plane.Create(createFrame);
                        Profile profileHEA = new Profile(planHEA, (IList<ITrimmedCurve>)curvesHEA);
                        //balayage
                        SpaceClaim.Api.V22.Modeler.Body bodyHEA = SpaceClaim.Api.V22.Modeler.Body.SweepProfile(profileHEA, (ICollection<ITrimmedCurve>)newItems);
                        //création du nouveau body
                        DesignBody profilHEA = DesignBody.Create(importedComponentHEA.Content.Master, "solid", bodyHEA);
                        // changement du layer 
                        profilHEA.Layer = layer1;
                        //revient à l'origine
                        ICollection<ICoordinateSystem> coordinateSystemsHEA = importedComponentHEA.Content.CoordinateSystems;
                        List<Frame> frameCoordinatesHEA = new List<Frame>();
                        foreach (ICoordinateSystem coordinateSystemHEA in coordinateSystemsHEA)
                        {
                            frameCoordinatesHEA.Add(coordinateSystemHEA.Frame);
                        }
                        Matrix transformHEA = Matrix.CreateMapping(frameCoordinatesHEA[0]);
                        // The same coordinate system inverse is applied to each curve's body in
                        // its own component.
                        profilHEA.Transform(transformHEA.Inverse);
                    }
                    
                }
                #endregion profilSansBalayage
                // Runs in every mode, including when nothing was built, so the user returns to
                // picking curves.
                Command.Execute("Weldments_v25r1.InsertHEAProfil");
            }));
        }
    }
}
