 /*
  * Builds round tube solids by sweeping a profile, read from a STEP file in
  * profil_standard/tube_rond, along the selected design curves. It then re-runs the
  * InsertTubeProfil command so the user can keep picking. InsertTubeBalayageComboBox chooses one
  * sweep along all curves or one tube per curve, and InsertTubeProfilComboBox names the file. Each
  * tube comes from an imported component whose bodies give their edge curves and are then deleted;
  * the swept body goes into that component's master part on the "tube" layer. In the one-sweep
  * mode the path curves are also coloured yellow.
  */
 using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertTubeProfilValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertTubeProfilValidate";

        public InsertTubeProfilValidateCapsule()
            : base(CommandName,

                   Resources.InsertTubeProfilValidateText,

                   Resources.Validate,

                   Resources.InsertTubeProfilValidateHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            Window InsertWindow = Window.ActiveWindow;
        }

        //Execution

        protected override void OnExecute(Command command,

                                          ExecutionContext context,

                                          Rectangle buttonRect)
        {
            InsertTubeProfilValidate();
        }

        /// <summary>
        /// Document, window and main part are read once, before the task, and used by the lambda.
        /// An active window is required.
        /// </summary>
        private static void InsertTubeProfilValidate()
        {

            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part root = window.Document.MainPart;

            // Wrapping all edits in one task named after the command groups the layer, the
            // components and the solids into one operation.
            WriteBlock.ExecuteTask(CommandName, () =>
            {
                //Recupère la sélection
                ICollection<IDocObject> selection = window.ActiveContext.Selection;

                //Définition du layer
                Layer layerTube = doc.GetLayer("tube");
                Color colorText = Settings.Default.CB_colorText;
                // The "tube" layer is created with the CB_colorText color only if it does not
                // exist yet, so later runs reuse it.
                if (layerTube == null)
                {
                    layerTube = Layer.Create(doc, "tube", colorText);
                }

                //Liste pour le groups à venir pour chaque balayage
                List<IDocObject> groups = new List<IDocObject>();
                //Liste pour l'ensemble des balayages
                List<ITrimmedCurve> balayageList = new List<ITrimmedCurve>();



                // Single-path mode needs the text Oui or Yes and at least one selected design
                // curve. Otherwise this block is skipped, and unless the text is Non or No,
                // nothing is built at all.
                if ((InsertTubeBalayageComboBox.Command.Text == "Oui" || InsertTubeBalayageComboBox.Command.Text == "Yes") && selection.OfType<IDesignCurve>().Any())
                {

                    //Récupère toute la sélection
                    foreach (IDesignCurve designCurve in selection.OfType<IDesignCurve>())
                    {
                        // Each path curve's master is set to yellow (RGB 255, 255, 0) as it is
                        // added. The per-curve branch leaves curve colours unchanged.
                        balayageList.Add(designCurve.Shape);
                        // setting color for the curve append 
                        designCurve.Master.SetColor(null, Color.FromArgb(255, 255, 0));
                    }

                    //deselecting
                    Window.ActiveWindow.ActiveContext.Selection = null;

                    Point p1 = balayageList[0].StartPoint;
                    Point p2 = balayageList[0].EndPoint;

                    CurveEvaluation startEval = balayageList[0].Geometry.ProjectPoint(p1);
                    // The geometry's tangent follows its parameterisation. IsReversed flips it
                    // when the trimmed curve runs the other way, so the frame normal follows the
                    // curve from its start point.
                    Direction direction = balayageList[0].IsReversed ? -startEval.Tangent : startEval.Tangent;
                    Frame frame = Frame.Create(p1, direction);

                    string folderPerso = Settings.Default.folderPerso;

                    // For example, a folderPerso of base and a combo text of 33.7x2.6 give
                    // base/profil_standard/tube_rond/33.7x2.6.stp.
                    string path = folderPerso + "/profil_standard/tube_rond/" + InsertTubeProfilComboBox.Command.Text + ".stp";

                    ImportOptions importOptions = ImportOptions.Create();
                    importOptions.ImportCurves = true;

                    IComponent component = Component.CreateFromFile(root, path, importOptions);

                    // The tag goes on the component's master part, the same part that later
                    // receives the swept solid.
                    CustomPartProperty.Create(component.Content.Master, "classification", "tube");

                    // This moves the imported profile from its file origin to the start of the
                    // first curve, turned so that its normal follows the tangent.
                    Matrix matrix = Matrix.CreateMapping(frame);
                    ((ITransformable)component).Transform(matrix);

                    //Récupère le profil contenu dans le components
                    ICollection<IDesignBody> compensationComposer = component.Content.Bodies;

                    ICollection<IDesignEdge> designEdgesOrigin = null;

                    //Récupère les arêtes du profil
                    foreach (IDesignBody designBody in compensationComposer)
                    {
                        // Only the last body's edges survive the loop. The file needs at least one
                        // body, or the edge loop below has nothing to iterate.
                        designEdgesOrigin = designBody.Edges;
                    }
                    List<ITrimmedCurve> cintreAdd = new List<ITrimmedCurve>();
                    //Récupère les courbes des arêtes
                    foreach (IDesignEdge desginEdge in designEdgesOrigin)
                    {
                        // The curves are gathered before the imported bodies are deleted, and only
                        // these curves feed the profile.
                        cintreAdd.Add(desginEdge.Shape);
                    }

                    //Deleting compensationComposer
                    foreach (IDesignBody designBody in compensationComposer)
                    {
                        ((IDeletable)designBody).Delete();
                    }

                    //Créer le plan 
                    Plane planRayon = Plane.Create(frame);

                    // The profile plane passes through the path start with the path tangent as its
                    // normal.
                    Profile profil = new Profile(planRayon, cintreAdd);

                    // In this mode every selected curve is part of balayageList, so one solid
                    // follows them all.
                    Body result = Body.SweepProfile(profil, balayageList);

                    //Creates the Profil Body as a solid
                    DesignBody solid = DesignBody.Create(component.Content.Master, "solid", result);

                    solid.Layer = layerTube;

                    // Creates the Transform
                    ICollection<ICoordinateSystem> coordinateSystems = component.Content.CoordinateSystems;

                    //Recupère les coordonnées du components
                    List<Frame> frameCoordinateSystems = new List<Frame>();
                    foreach (ICoordinateSystem coordinateSystem in coordinateSystems)
                    {
                        frameCoordinateSystems.Add(coordinateSystem.Frame);
                    }

                    //Applique au solid les mêmes coordonnées que le components
                    Matrix matrixtt = Matrix.CreateMapping(frameCoordinateSystems[0]);
                    // The swept solid is built in world space but stored in the master part. The
                    // inverse mapping of the first coordinate system's frame expresses it relative
                    // to that frame, so the component's placement puts it back on the path. The
                    // file must contain at least one coordinate system.
                    solid.Transform(matrixtt.Inverse);

                }


                // Per-curve mode: for Non or No, each selected curve gets its own import,
                // component and solid. For example, two curves give two components.
                if (InsertTubeBalayageComboBox.Command.Text == "Non" || InsertTubeBalayageComboBox.Command.Text == "No")
                {
                    //Récupère toute la sélection
                    foreach (IDesignCurve designCurve in selection.OfType<IDesignCurve>())
                    {

                        // The list is emptied on each pass so that the sweep follows only the
                        // current curve.
                        balayageList.Clear();
                        balayageList.Add(designCurve.Shape);

                        //deselecting
                        Window.ActiveWindow.ActiveContext.Selection = null;

                        Point p1 = designCurve.Shape.StartPoint;
                        Point p2 = designCurve.Shape.EndPoint;

                        // This reads the current curve directly; after the clear, it is also the
                        // one entry of balayageList.
                        CurveEvaluation startEval = designCurve.Shape.Geometry.ProjectPoint(p1);
                        Direction direction = designCurve.Shape.IsReversed ? -startEval.Tangent : startEval.Tangent;
                        Frame frame = Frame.Create(p1, direction);

                        string folderPerso = Settings.Default.folderPerso;
                        string path = folderPerso + "/profil_standard/tube_rond/" + InsertTubeProfilComboBox.Command.Text + ".stp";

                        ImportOptions importOptions = ImportOptions.Create();
                        importOptions.ImportCurves = true;

                        // A new component per curve gives each tube its own master part,
                        // classification tag and coordinate system.
                        IComponent component = Component.CreateFromFile(root, path, importOptions);

                        CustomPartProperty.Create(component.Content.Master, "classification", "tube");

                        Matrix matrix = Matrix.CreateMapping(frame);
                        ((ITransformable)component).Transform(matrix);
                        //Récupère le profil contenu dans le components
                        ICollection<IDesignBody> compensationComposer = component.Content.Bodies;

                        ICollection<IDesignEdge> designEdgesOrigin = null;

                        //Récupère les arêtes du profil
                        foreach (IDesignBody designBody in compensationComposer)
                        {

                            designEdgesOrigin = designBody.Edges;

                        }

                        //Récupère les courbes des arêtes
                        List<ITrimmedCurve> cintreAdd = new List<ITrimmedCurve>();

                        foreach (IDesignEdge desginEdge in designEdgesOrigin)
                        {
                            cintreAdd.Add(desginEdge.Shape);
                        }

                        //Deleting compensationComposer
                        foreach (IDesignBody designBody in compensationComposer)
                        {
                            ((IDeletable)designBody).Delete();
                        }

                        //Créer le plan 
                        Plane planRayon = Plane.Create(frame);

                        Profile profil = new Profile(planRayon, cintreAdd);

                        Body result = Body.SweepProfile(profil, balayageList);

                        //Creates the Profil Body as a solid
                        DesignBody solid = DesignBody.Create(component.Content.Master, "solid", result);

                        solid.Layer = layerTube;

                        // Creates the Transform
                        ICollection<ICoordinateSystem> coordinateSystems = component.Content.CoordinateSystems;

                        //Recupère les coordonnées du components
                        List<Frame> frameCoordinateSystems = new List<Frame>();
                        foreach (ICoordinateSystem coordinateSystem in coordinateSystems)
                        {
                            frameCoordinateSystems.Add(coordinateSystem.Frame);
                        }

                        //Applique au solid les mêmes coordonnées que le components
                        Matrix matrixtt = Matrix.CreateMapping(frameCoordinateSystems[0]);
                        // This is the same inverse mapping as in the single-path branch, applied
                        // with this component's first coordinate system.
                        solid.Transform(matrixtt.Inverse);


                    }
                }



                //Retourne à la commande InsertTubeProfil pour continuer la saisie
                Command.Execute("Weldments_v25r1.InsertTubeProfil");

            });


        }
    }

}
