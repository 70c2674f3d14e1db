using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Drawing;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Examples;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility.Customization;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertUPNProfilValidateCapsule : CommandCapsule
    {
        #region Fields
        /// <summary>
        /// Name of the command that is exposed to API users.
        /// This name should be used when scripting this tool to execute it using <see cref="Command.Execute()"/>.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.InsertUPNProfilValidate";

        #endregion

        #region Constructor
        /// <summary>
        /// Construct an instance of the command capsule that provides the button and tool guide integration for
        /// this command.
        /// </summary>
        public InsertUPNProfilValidateCapsule() : base(CommandName
            , Resources.InsertUPNProfilValidateText
            , Resources.InsertSquareProfilValidateImage
            , Resources.InsertUPNProfilValidateHint)
        {
        }
        #endregion

        #region OnUpdate
        /// <summary>
        /// Called when the availability of the command should be updated.
        /// This function is also called when the associated control's "Update" event is fired.
        /// </summary>
        /// <param name="command">The associated command object.</param>
        protected override void OnUpdate(Command command)
        {
            Window currentWindow = Window.ActiveWindow;
        }
        #endregion

        #region OnExecute
        /// <summary>
        /// Called when the command is executed.
        /// </summary>
        /// <param name="command">The associated command object.</param>
        /// <param name="context">The command context.</param>
        /// <param name="buttonRect">The screen rectangle of the button that triggered this command.</param>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            //This capsule executes the command

            //Executes method
            InsertUPNProfilValidate();

        }
        #endregion

        #region InsertUPNProfilValidate
        static void InsertUPNProfilValidate()
        {

            //Recovers the document
            Document doc = Window.ActiveWindow.Document;

            //Defines the window
            Window myWindow = Window.ActiveWindow;

            Part root = myWindow.Document.MainPart;

            WriteBlock.ExecuteTask("GWeldments_v25r1.InsertUPNProfilValidate", () =>
            {
                //Retrieves the lines
                ICollection<IDocObject> Selection = myWindow.ActiveContext.Selection;

                //Creates a layer
                Layer layer = doc.GetLayer("tube");
                Color colorCB = Properties.Settings.Default.CB_colorText;
                Color colorCB_plate = Properties.Settings.Default.CB_color_plateText;
                if (layer == null)
                {
                    layer = Layer.Create(doc, "tube", colorCB);
                }
                List<IDocObject> list = new List<IDocObject>();
                List<ITrimmedCurve> selectedCurve = new List<ITrimmedCurve>();


                if ((InsertUPNBalayageComboBox.Command.Text == "Oui" || InsertUPNBalayageComboBox.Command.Text == "Yes") && Selection.OfType<IDesignCurve>().Any())
                {
                    //Retrieves the lines
                    foreach (IDesignCurve curve in Selection.OfType<IDesignCurve>())
                    {

                        selectedCurve.Add(curve.Shape);
                    }

                    //Clears the selection
                    Window.ActiveWindow.ActiveContext.Selection = null;

                    //Creates the sweep

                    //Retrieves the point
                    SpaceClaim.Api.V22.Geometry.Point point0 = selectedCurve[0].StartPoint;
                    SpaceClaim.Api.V22.Geometry.Point point1 = selectedCurve[0].EndPoint;
                    CurveEvaluation startEval = selectedCurve[0].Geometry.ProjectPoint(point0);
                    SpaceClaim.Api.V22.Geometry.Direction curLineDirection = selectedCurve[0].IsReversed ? -startEval.Tangent : startEval.Tangent;
                    Frame frame0 = Frame.Create(point0, curLineDirection);

                    //Gets the path of the file
                    string pathPerso;
                    string UPNPath;
                    pathPerso = Properties.Settings.Default.folderPerso;
                    UPNPath = pathPerso + "/profil_standard/UPN/" + InsertUPNProfilComboBox.Command.Text + ".stp";

                    //UPNPath of the 3D model

                    //Inserts a part
                    ImportOptions options = ImportOptions.Create();

                    //Imports only the curves
                    options.ImportCurves = true;

                    IComponent component = Component.CreateFromFile(root, UPNPath, options);

                    CustomPartProperty custom = CustomPartProperty.Create(component.Content.Master, "classification", "tube");

                    //Moves the component
                    Matrix mapping1 = SpaceClaim.Api.V22.Geometry.Matrix.CreateMapping(frame0);
                    component.Transform(mapping1);

                    ICollection<IDesignBody> bodyDesign = component.Content.Bodies;
                    ICollection<IDesignEdge> Edge1 = (ICollection<IDesignEdge>)null;

                    //Gets edge
                    foreach (IDesignBody bodyDesign2 in bodyDesign)
                    {
                        Edge1 = bodyDesign2.Edges;

                    }

                    List<ITrimmedCurve> selectedCurve2 = new List<ITrimmedCurve>();
                    foreach (IDesignEdge Edge in Edge1)
                    {
                        selectedCurve2.Add(Edge.Shape);
                    }

                    //Deletes the default body
                    foreach (IDesignBody body1 in bodyDesign)
                    {
                        body1.Delete();
                    }

                    Plane plane = Plane.Create(frame0);

                    Profile profile = new Profile(plane, selectedCurve2);

                    SpaceClaim.Api.V22.Modeler.Body bodySweep = SpaceClaim.Api.V22.Modeler.Body.SweepProfile(profile, selectedCurve);

                    //Creates the beam
                    DesignBody sweep = DesignBody.Create(component.Content.Master, "solid", bodySweep);

                    sweep.Layer = layer;

                    //Creates the orientation local reference

                    //recovers all coordinates systems of the part
                    ICollection<ICoordinateSystem> coordinateSystemDesign = component.Content.CoordinateSystems;
                    List<Frame> frames = new List<Frame>();

                    //recovers all the frames
                    foreach (ICoordinateSystem coord in coordinateSystemDesign)
                    {
                        frames.Add(coord.Frame);
                    }

                    //Creates the mapping
                    Matrix mapping2 = Matrix.CreateMapping(frames[0]);


                    //Transformates the body
                    sweep.Transform(mapping2.Inverse);

                };

                if (InsertUPNBalayageComboBox.Command.Text == "Non" || InsertUPNBalayageComboBox.Command.Text == "No")
                {
                    //Retrieves the lines
                    foreach (IDesignCurve curve in Selection.OfType<IDesignCurve>())
                    {
                        selectedCurve.Clear();
                        selectedCurve.Add(curve.Shape);

                        //Clears the selection
                        Window.ActiveWindow.ActiveContext.Selection = null;

                        //Creates the sweep

                        //Retrieves the point
                        SpaceClaim.Api.V22.Geometry.Point point0 = curve.Shape.StartPoint;
                        SpaceClaim.Api.V22.Geometry.Point point1 = curve.Shape.EndPoint;
                        CurveEvaluation startEval = selectedCurve[0].Geometry.ProjectPoint(point0);
                        SpaceClaim.Api.V22.Geometry.Direction curLineDirection = selectedCurve[0].IsReversed ? -startEval.Tangent : startEval.Tangent;
                        Frame frame0 = Frame.Create(point0, curLineDirection);


                        //Gets the path of the file
                        string pathPerso;
                        string UPNPath;
                        pathPerso = Properties.Settings.Default.folderPerso;
                        UPNPath = pathPerso + "/profil_standard/UPN/" + InsertUPNProfilComboBox.Command.Text + ".stp";
                        //UPNPath of the 3D model

                        //Inserts a part
                        ImportOptions options = ImportOptions.Create();

                        //Imports only the curves
                        options.ImportCurves = true;

                        IComponent component = Component.CreateFromFile(root, UPNPath, options);

                        CustomPartProperty custom = CustomPartProperty.Create(component.Content.Master, "classification", "tube");

                        //Moves the component
                        Matrix mapping1 = SpaceClaim.Api.V22.Geometry.Matrix.CreateMapping(frame0);
                        component.Transform(mapping1);

                        ICollection<IDesignBody> bodyDesign = component.Content.Bodies;
                        ICollection<IDesignEdge> Edge1 = (ICollection<IDesignEdge>)null;

                        //Gets edge
                        foreach (IDesignBody bodyDesign2 in bodyDesign)
                        {
                            Edge1 = bodyDesign2.Edges;

                        }

                        List<ITrimmedCurve> selectedCurve2 = new List<ITrimmedCurve>();
                        foreach (IDesignEdge Edge in Edge1)
                        {
                            selectedCurve2.Add(Edge.Shape);
                        }

                        //Deletes the default body
                        foreach (IDesignBody body1 in bodyDesign)
                        {
                            body1.Delete();
                        }

                        Plane plane = Plane.Create(frame0);

                        Profile profile = new Profile(plane, selectedCurve2);

                        SpaceClaim.Api.V22.Modeler.Body bodySweep = SpaceClaim.Api.V22.Modeler.Body.SweepProfile(profile, selectedCurve);

                        //Creates the beam
                        DesignBody sweep = DesignBody.Create(component.Content.Master, "solid", bodySweep);

                        sweep.Layer = layer;

                        //Creates the orientation local reference

                        //recovers all coordinates systems of the part
                        ICollection<ICoordinateSystem> coordinateSystemDesign = component.Content.CoordinateSystems;
                        List<Frame> frames = new List<Frame>();

                        //recovers all the frames
                        foreach (ICoordinateSystem coord in coordinateSystemDesign)
                        {
                            frames.Add(coord.Frame);
                        }

                        //Creates the mapping
                        Matrix mapping2 = Matrix.CreateMapping(frames[0]);


                        //Transformates the body
                        sweep.Transform(mapping2.Inverse);
                    }
                }
                SpaceClaim.Api.V22.Command.Execute("Weldments_v25r1.InsertUPNProfil");
            });
        }

        #endregion
    }
}
