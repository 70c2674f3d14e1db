/*
 * Builds swept solid T profiles from selected straight lines or circles. The section size comes
 * from a semicolon-separated library file, looked up by the T profile combo box text. The section
 * is drawn as a closed ten-edge outline of temporary design curves in the XY plane. The sweep
 * combo box picks the mode: Oui or Yes sweeps one body along all selected curves together. Non or
 * No makes one component per curve, colours each used curve so it cannot be profiled twice, stores
 * profile properties and tags the end faces. The temporary curves are deleted at the end, and the
 * new components become the selection.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

using ACLI;
using Commands = SpaceClaim.Api.V22.Examples.Properties.Resources;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Settings = SpaceClaim.Api.V22.Examples.Properties.Settings; 
using Cryptlex;
using System.Windows.Forms;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    internal class InsertTDrawValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InserTDrawValidate";

        public InsertTDrawValidateCapsule()
          : base(
            CommandName, Commands.InsertSquareProfilValidateText, Commands.InsertSquareProfilValidateImage, Commands.InsertSquareProfilValidateHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // Enabled while something is selected and no component is among it. The check that
            // every selected item is a line or a circle happens only on execution.
            command.IsEnabled = ((SelectedDesignCurve.Count != 0) & (SelectedComp.Count == 0));
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            InsertTProfilValidate();
        }

        #region profilT

        private static void InsertTProfilValidate()
        {
            Document doc = Window.ActiveWindow.Document;
            Window activeWindow = Window.ActiveWindow;
            Part mainPart2 = activeWindow.Document.MainPart;
            // The separator, the profile name and the library folder all come from user settings;
            // the file read is profil_T.txt in that folder.
            string separateur = Settings.Default.comboBoxSeparateur;
            string lib_xml = Settings.Default.textBoxSpecificProfilPath + "\\profil_T.txt";
            string profilname = Settings.Default.profilname_T;           
            ICollection<IDocObject> selectedObjects = activeWindow.ActiveContext.Selection;
            List<ITrimmedCurve> SourceShape = new List<ITrimmedCurve>();
            foreach (IDocObject selectedObject in selectedObjects)
            {
                IDesignCurve item = selectedObject as IDesignCurve;
                // && binds tighter than ||, so a null item is rejected before its geometry is
                // read. Any curve whose geometry is neither Line nor Circle aborts the whole
                // command with a message, before anything is created.
                if ((item == null) || (item.Shape.Geometry.GetType().Name != "Line") && (item.Shape.Geometry.GetType().Name != "Circle"))
                {
                    System.Windows.Forms.MessageBox.Show(Commands.MessageSelectionCourbeTrajectoire);
                    return;
                }
            }
            string type = InsertTProfilComboBox.Command.Text;
            double a0 = 0 ;
            double h = 0 ;
            double rayon = 0 ;
            char[] delimiterChars = { ',' };
            // If the file is missing or no line matches, a0, h and rayon all stay 0.
            if (File.Exists(lib_xml))
            {
                using (StreamReader file = new StreamReader(lib_xml))
                {
                    while (!file.EndOfStream)
                    {                          
                        string currentLine = file.ReadLine();                          
                        // Each line is read as name;a0;h;rayon. The name must equal the combo text
                        // exactly, and if several lines match, the last one wins.
                        string[] splitLine = currentLine.Split(';');
                        if (splitLine[0].Equals(type))
                        {
                            // Values are parsed with the invariant culture and scaled by 0.001, so
                            // a field of 40 gives 0.04 whatever the user's decimal separator.
                            a0 = double.Parse(splitLine[1], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            h = double.Parse(splitLine[2], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                            rayon = double.Parse(splitLine[3], System.Globalization.CultureInfo.InvariantCulture) * 0.001;
                        }
                    }
                }
            }
            // The section outline has its top edge on y = 0, centred on x = 0. It is a flange a0
            // wide and h thick, plus a web h wide reaching down to y = -a0, joined by fillets of
            // radius rayon. For a0 = 0.04, h = 0.005 and rayon = 0.004, the web spans x = -0.0025
            // to 0.0025, the flange underside sits at y = -0.005 and fillet centre pt1 is at
            // (-0.0065, -0.009).
            Point pt1 = Point.Create((-h / 2) - rayon, -h - rayon, 0);
            Point pt2 = Point.Create((h / 2) + rayon, -h - rayon, 0);
            Point pt3 = Point.Create(-a0 / 2, 0, 0);
            Point pt4 = Point.Create(-a0 / 2, -h, 0);
            Point pt5 = Point.Create((-h / 2) - rayon, -h, 0);
            Point pt6 = Point.Create(-h / 2, -h - rayon, 0);
            Point pt7 = Point.Create(-h / 2, -a0, 0);
            Point pt8 = Point.Create(h / 2, -a0, 0);
            Point pt9 = Point.Create(h / 2, -h - rayon, 0);
            Point pt10 = Point.Create((h / 2) + rayon, -h, 0);
            Point pt11 = Point.Create(a0 / 2, -h, 0);
            Point pt12 = Point.Create(a0 / 2, 0, 0);
            // Eight straight edges are chained from pt3 around to pt12 and back to pt3, leaving
            // gaps at pt5–pt6 and pt9–pt10 for the arcs.
            ITrimmedCurve acc1 = CurveSegment.Create(pt3, pt4);
            ITrimmedCurve acc2 = CurveSegment.Create(pt4, pt5);
            ITrimmedCurve acc3 = CurveSegment.Create(pt6, pt7);
            ITrimmedCurve acc4 = CurveSegment.Create(pt7, pt8);
            ITrimmedCurve acc5 = CurveSegment.Create(pt8, pt9);
            ITrimmedCurve acc6 = CurveSegment.Create(pt10, pt11);
            ITrimmedCurve acc7 = CurveSegment.Create(pt11, pt12);
            ITrimmedCurve acc8 = CurveSegment.Create(pt12, pt3);
            // Fillet arcs centred at pt1 and pt2 close the outline, giving ten edges in all; the
            // face filter further down relies on that count.
            ITrimmedCurve arc1 = CurveSegment.CreateArc(pt1, pt5, pt6, -Geometry.Direction.DirZ);
            ITrimmedCurve arc2 = CurveSegment.CreateArc(pt2, pt9, pt10, -Geometry.Direction.DirZ);
            List<ITrimmedCurve> splineAxis = new List<ITrimmedCurve>();
            splineAxis.Add(acc1);
            splineAxis.Add(acc2);
            splineAxis.Add(acc3);
            splineAxis.Add(acc4);
            splineAxis.Add(acc5);
            splineAxis.Add(acc6);
            splineAxis.Add(acc7);
            splineAxis.Add(acc8);
            splineAxis.Add(arc1);
            splineAxis.Add(arc2);
            // The section is held as design curves in the main part so Transform can move it into
            // each sweep frame. They are deleted at the end of the method.
            List<DesignCurve> b = new List<DesignCurve>();
            foreach (ITrimmedCurve item in splineAxis)
            {
                b.Add(DesignCurve.Create(mainPart2, item));
            }
            Layer layer_tube = doc.GetLayer("tube");
            Color color = Settings.Default.CB_colorText;
            // The tube layer is reused if it exists; otherwise it is created with the colour from
            // settings.
            if (layer_tube == null)
            {
                layer_tube = Layer.Create(doc, "tube", color);
            }
            List<IDocObject> _4_ = new List<IDocObject>();
            //sweep profile
            DesignBody designBody = null;
            // The sweep combo box is accepted in either French or English text. Any other text
            // builds no body at all.
            if ((InsertTBalayageComboBox.Command.Text == "Oui") || (InsertTBalayageComboBox.Command.Text == "Yes"))
            {
                // Every selected curve goes into one path, so a single body is swept along all of
                // them.
                foreach (IDesignCurve item in selectedObjects)
                {
                    SourceShape.Add(item.Shape);
                }                
                Window.ActiveWindow.ActiveContext.Selection = null;
                Point p1 = SourceShape[0].StartPoint;
                Point p2 = SourceShape[0].EndPoint;
                // The frame sits at the start of the first curve. A closed curve such as a full
                // circle has equal start and end points, so its start tangent is used instead of
                // the chord direction.
                Direction d1 = p1 == p2 ? SourceShape[0].Geometry.Evaluate(SourceShape[0].Bounds.Start).Tangent : Geometry.Line.CreateThroughPoints(p1, p2).Direction;
                Frame fr1 = Frame.Create(p1, d1);
                // In this mode the part is named by the section type alone, and its component is
                // not added to the final selection.
                Part part = Part.Create(doc, type);
                Component comp = Component.Create(mainPart2, part);
                // Maps the XY-plane section into the frame, so the profile lies across the path at
                // its start.
                Matrix matFrame1 = Matrix.CreateMapping(fr1);
                List<ITrimmedCurve> listcurve = new List<ITrimmedCurve>();
                foreach (DesignCurve item in b)
                {
                    item.Transform(matFrame1);
                    listcurve.Add(item.Shape);
                }
                Plane P1 = Plane.Create(fr1);
                Profile profile = new Profile(P1, listcurve);
                Body body = Body.SweepProfile(profile, SourceShape);
                designBody = DesignBody.Create(part, "solid", body);
                designBody.Layer = layer_tube;
                foreach (DesignCurve item in b)
                {
                    item.Transform(matFrame1.Inverse);
                }
            }
            if ((InsertTBalayageComboBox.Command.Text == "Non") || (InsertTBalayageComboBox.Command.Text == "No"))
            {
                foreach (IDesignCurve item in selectedObjects)
                {
                    // This first pass rejects the whole batch, before anything is built, if any
                    // selected curve already carries the profiled colour.
                    if (item.Master.GetColor(null) == Settings.Default.ComboBoxColorCurves)
                    {
                        System.Windows.Forms.MessageBox.Show(Commands.MessageProfilAppliqueText);
                        foreach (DesignCurve item1 in b)
                        {
                            item1.Delete();
                        }
                        return;
                    }
                }
                foreach (IDesignCurve item in selectedObjects)
                {
                    // Here each curve is its own sweep path, giving one component per curve.
                    SourceShape.Clear();
                    SourceShape.Add(item.Shape);
                    if (item.Master.GetColor(null) == Settings.Default.ComboBoxColorCurves)
                    {
                        System.Windows.Forms.MessageBox.Show(Commands.MessageProfilAppliqueText);
                        foreach (DesignCurve item1 in b)
                        {
                            item1.Delete();
                        }
                        return;
                    }
                    // Colouring marks the curve as profiled, which is exactly what the colour
                    // checks test on later runs.
                    item.Master.SetColor(null, Settings.Default.ComboBoxColorCurves);
                    Window.ActiveWindow.ActiveContext.Selection = null;
                    Point p1 = SourceShape[0].StartPoint;
                    Point p2 = SourceShape[0].EndPoint;
                    CurveEvaluation CE = null;
                    Direction mCourbe_Dir = Direction.Zero;
                    // For a circle the frame starts at the start parameter and follows the tangent
                    // there. For a line it starts at the start point and follows the chord.
                    if (item.Master.Shape.Geometry.GetType().Name == "Circle")
                    {
                        CE = item.Shape.Geometry.Evaluate(item.Shape.Bounds.Start);                        
                        p1 = CE.Point;
                        mCourbe_Dir = CE.Tangent;
                    }
                    if (item.Master.Shape.Geometry.GetType().Name == "Line")
                    {
                        p1 = SourceShape[0].StartPoint;
                        p2 = SourceShape[0].EndPoint;
                        Line L1 = Geometry.Line.CreateThroughPoints(p1, p2);
                        mCourbe_Dir = L1.Direction;
                    }
                    Frame fr1 = Frame.Create(p1, mCourbe_Dir);
                    // The part name is the profile name, the separator and the section type joined
                    // in that order.
                    Part part = Part.Create(doc, profilname + separateur + type);
                    Component comp = Component.Create(mainPart2, part);
                    CustomPartProperty.Create(comp.Content.Master, "classification", "tube");
                    CustomPartProperty.Create(comp.Content.Master, "ProfilName", profilname);
                    CustomPartProperty.Create(comp.Content.Master, "ProfilSection", type);
                    Matrix matFrame1 = Matrix.CreateMapping(fr1);
                    List<ITrimmedCurve> listcurve = new List<ITrimmedCurve>();
                    foreach (DesignCurve item1 in b)
                    {
                        item1.Transform(matFrame1);
                        listcurve.Add(item1.Shape);
                    }
                    Plane P1 = Plane.Create(fr1);
                    Profile profile = new Profile(P1, listcurve);
                    Body body = Body.SweepProfile(profile, SourceShape);
                    designBody = DesignBody.Create(part, "solid", body);
                    designBody.Layer = layer_tube;
                    foreach (DesignCurve item1 in b)
                    {
                        // Restoring the section to the XY plane is required, because the next
                        // curve's mapping assumes it starts there.
                        item1.Transform(matFrame1.Inverse);
                    }
                    //mise a jours infos des faces pour les connections
                    ICollection<DesignFace> desginFaces = designBody.Faces;
                    // The swept section has eight lines and two arcs, so its planar cap faces have
                    // ten edges and are the ones tagged here.
                    foreach (var aface in desginFaces)
                    {
                        //seulement une surface plane
                        if (aface.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane") continue;
                        //seulement surface avec 10 cotés
                        if (aface.Edges.Count != 10) continue;
                        aface.Master.SetTextAttribute("facetoconnect", "oui");
                        aface.Master.SetTextAttribute("profil", "T");
                        aface.Master.SetTextAttribute("coupe", "null");
                    }
                    // Only components from this mode are collected for the final selection.
                    _4_.Add(comp);
                }
            }
            // The temporary section curves are removed whichever mode ran.
            foreach (DesignCurve item1 in b)
            {
                item1.Delete();
            }
            // New components become the primary selection, and the originally selected curves the
            // secondary one.
            Window.ActiveWindow.ActiveContext.Selection = _4_;
            Window.ActiveWindow.ActiveContext.SecondarySelection = selectedObjects;
        }
        #endregion

        /// <summary>
        /// Returns the whole selection, whatever its types; InsertTProfilValidate checks the types
        /// itself.
        /// </summary>
        private static ICollection<IDocObject> SelectedDesignCurve
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                {
                    return window.ActiveContext.Selection;
                }
                return new IDesignCurve[0];
            }
        }

        /// <summary>
        /// Returns the components in the selection; any present keeps the validate command
        /// disabled.
        /// </summary>
        private static ICollection<IComponent> SelectedComp
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                {
                    return window.ActiveContext.GetSelection<IComponent>();
                }
                return new IComponent[0];
            }
        }
    }
}
