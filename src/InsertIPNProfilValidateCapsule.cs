/*
 * Sweeps a standard IPN cross-section, imported from a STEP file named by the IPN profile combo
 * box, along the design curves selected in the active window, and files the solids on a "tube"
 * layer. All edits run in one write-block task started from OnExecute. The IPN sweep combo box
 * chooses between one solid along every selected curve as a single path ("Oui"/"Yes") and one
 * solid per curve ("Non"/"No"). Each solid comes from an imported component placed at a curve
 * start. The edges of its body become the profile before that body is deleted. Afterwards the IPN
 * insert command is executed.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Window = SpaceClaim.Api.V22.Window;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using SpaceClaim.Api.V22;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertIPNProfilValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertIPNProfilValidate";

        public InsertIPNProfilValidateCapsule()
            : base(CommandName, Resources.InsertIPNProfilValidateText, Resources.InsertSquareProfilValidateImage, Resources.InsertIPNProfilValidateHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            Window wnd = Window.ActiveWindow;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            InsertIPNProfilValidate();
        }

        private static void InsertIPNProfilValidate()
        {
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part mainPart = (Part)window.Document.MainPart;
            // ExecuteTask wraps every change below in a single undoable task, as model edits
            // require a write block.
            WriteBlock.ExecuteTask("GWeldments_v25r1.InsertIPNProfilValidate", (Task)(() =>
            {
                // A copy of the selection, so clearing the window selection later leaves this list
                // intact.
                ICollection<IDocObject> selection = new List<IDocObject>(window.ActiveContext.GetSelection<IDesignCurve>());
                Layer currentLayer = doc.GetLayer("tube");            
                System.Drawing.Color backgroundColor = Settings.Default.CB_colorText;
                
                // Reuses an existing "tube" layer by name and creates it, coloured from the
                // settings, only on first use.
                if (currentLayer == null)
                {
                    currentLayer = Layer.Create(doc, "tube", backgroundColor);
                }

                List<IDocObject> selectedList = new List<IDocObject>();
                List<ITrimmedCurve> TrimmedCurveList = new List<ITrimmedCurve>();

                // Requires at least one selected curve; when the combo text is neither of the four
                // handled values, no branch runs.
                if ((InsertIPNBalayageComboBox.Command.Text == "Oui" || InsertIPNBalayageComboBox.Command.Text == "Yes") && selection.Count > 0)
                {
                    foreach (IDesignCurve ic in selection)
                    {
                        TrimmedCurveList.Add(ic.Shape);
                    }
                    Window.ActiveWindow.ActiveContext.Selection = null;

                    Point point1 = TrimmedCurveList[0].StartPoint;
                    Point point2 = TrimmedCurveList[0].EndPoint;
                    CurveEvaluation startEval = TrimmedCurveList[0].Geometry.ProjectPoint(point1);
                    // The tangent comes from the underlying geometry's parameter direction and is
                    // flipped when the trimmed curve is reversed. Example: a curve starting at
                    // (0,0,0) and ending at (0,0,1), on geometry that runs toward -Z, gives -Z,
                    // negated to +Z.
                    Direction dir = TrimmedCurveList[0].IsReversed ? -startEval.Tangent : startEval.Tangent;
                    // Origin at the first curve's start and Z along the path, so the profile plane
                    // below is square to the path there.
                    Frame newFrame = Frame.Create(point1, dir);

                    string dossier_parent = Settings.Default.folderPerso;
                    // Example: combo text IPN120 gives
                    // <folderPerso>/profil_standard/IPN/IPN120.stp; a file must exist at that
                    // path.
                    string file_ipn = dossier_parent + "/profil_standard/IPN/" +  InsertIPNProfilComboBox.Command.Text + ".stp";

                    ImportOptions importOption = ImportOptions.Create();
                    importOption.ImportCurves = true;
                    IComponent component = Component.CreateFromFile(mainPart, file_ipn, importOption);

                    CustomPartProperty.Create(component.Content.Master, "classification", "tube");

                    // Positions the component so that its origin and Z axis match the curve frame.
                    Matrix matrix = Matrix.CreateMapping(newFrame);
                    ((ITransformable)component).Transform(matrix);

                    ICollection<IDesignBody> colDesignBody1 = component.Content.Bodies;
                    ICollection<IDesignEdge> colDesignEdge2 = null;

                    // Each pass replaces the variable, so only the last body's edges are used as
                    // the profile.
                    foreach (IDesignBody db1 in colDesignBody1)
                    {
                        colDesignEdge2 = db1.Edges;
                    } 

                    List<ITrimmedCurve> TrimmedCurveList_IPN = new List<ITrimmedCurve>();
                    foreach (IDesignEdge edge1 in colDesignEdge2)
                    {
                        TrimmedCurveList_IPN.Add(edge1.Shape);
                    }

                    // Deleting the imported bodies is done only after their edge shapes are
                    // copied.
                    foreach (IDesignBody db1 in colDesignBody1)
                    {
                        db1.Delete();
                    }

                    Plane plane1 = Plane.Create(newFrame);
                    Profile profile1 = new Profile(plane1, TrimmedCurveList_IPN);
                    // The whole selection is one sweep path in this mode, so the curves are
                    // expected to connect in order from the first curve.
                    Body body1 = Body.SweepProfile(profile1, TrimmedCurveList);
                    // The solid is created in the component's master part.
                    DesignBody solid1 = DesignBody.Create(component.Content.Master, "solid", body1);
                    solid1.Layer = currentLayer;

                    ICollection<ICoordinateSystem> colCoordinateSystems = component.Content.CoordinateSystems;
                    List<Frame> listFrame = new List<Frame>();
                    foreach (ICoordinateSystem item in colCoordinateSystems)
                    {
                        listFrame.Add(item.Frame);
                    }
                    // listFrame[0] needs the imported file to hold at least one coordinate system;
                    // the inverse mapping expresses the solid relative to that frame in the
                    // master.
                    Matrix matrix2 = Matrix.CreateMapping(listFrame[0]);
                    solid1.Transform(matrix2.Inverse);

                }

                if (InsertIPNBalayageComboBox.Command.Text == "Non" || InsertIPNBalayageComboBox.Command.Text == "No")
                {
                    foreach (IDesignCurve ic in selection)
                    {
                        // Cleared on each pass so that each solid sweeps only along its own curve.
                        TrimmedCurveList.Clear();
                        TrimmedCurveList.Add(ic.Shape);
                        Window.ActiveWindow.ActiveContext.Selection = null;

                        Point point1 = ic.Shape.StartPoint;
                        Point point2 = ic.Shape.EndPoint;
                        CurveEvaluation startEval = ic.Shape.Geometry.ProjectPoint(point1);
                        Direction dir = ic.Shape.IsReversed ? -startEval.Tangent : startEval.Tangent;
                        Frame newFrame = Frame.Create(point1, dir);

                        string dossier_parent = Settings.Default.folderPerso;
                        string file_ipn = dossier_parent + "/profil_standard/IPN/" + InsertIPNProfilComboBox.Command.Text + ".stp";

                        ImportOptions importOption = ImportOptions.Create();
                        importOption.ImportCurves = true;
                        IComponent component = Component.CreateFromFile(mainPart, file_ipn, importOption);

                        CustomPartProperty.Create(component.Content.Master, "classification", "tube");

                        Matrix matrix = Matrix.CreateMapping(newFrame);
                        ((ITransformable)component).Transform(matrix);

                        ICollection<IDesignBody> colDesignBody1 = component.Content.Bodies;
                        ICollection<IDesignEdge> colDesignEdge2 = null;

                        foreach (IDesignBody db1 in colDesignBody1)
                        {
                            colDesignEdge2 = db1.Edges;
                        }

                        List<ITrimmedCurve> TrimmedCurveList_IPN = new List<ITrimmedCurve>();
                        foreach (IDesignEdge edge1 in colDesignEdge2)
                        {
                            TrimmedCurveList_IPN.Add(edge1.Shape);
                        }

                        foreach (IDesignBody db1 in colDesignBody1)
                        {
                            db1.Delete();
                        }

                        Plane plane1 = Plane.Create(newFrame);
                        Profile profile1 = new Profile(plane1, TrimmedCurveList_IPN);
                        Body body1 = Body.SweepProfile(profile1, TrimmedCurveList);
                        DesignBody solid1 = DesignBody.Create(component.Content.Master, "solid", body1);
                        solid1.Layer = currentLayer;

                        ICollection<ICoordinateSystem> colCoordinateSystems = component.Content.CoordinateSystems;
                        List<Frame> listFrame = new List<Frame>();
                        foreach (ICoordinateSystem item in colCoordinateSystems)
                        {
                          listFrame.Add(item.Frame);
                        }

                        Matrix matrix2 = Matrix.CreateMapping(listFrame[0]);
                        solid1.Transform(matrix2.Inverse);
                    }
                }

                // Executes the command registered as InsertIPNProfil once all solids are built.
                Command.Execute("Weldments_v25r1.InsertIPNProfil");

            }));
        }
    }
}
