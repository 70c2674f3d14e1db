/*
 * Builds a channel cross-section from the size chosen in a combo box and sweeps it along the
 * selected line or circle design curves, putting each body in a new part. The outline is drawn in
 * the XY plane as straight edges plus four tangent fillet circles, cut to shape with
 * SelectFragment, and held as temporary design curves. A second combo box chooses the sweep mode.
 * In one mode, a single body is swept along all selected curves together. In the other, each curve
 * gets its own component with custom properties and tagged end faces, and the curve is coloured so
 * it cannot be used twice. The temporary curves are deleted at the end, and components from the
 * per-curve mode become the selection.
 */
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cryptlex;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class InsertUPNDrawValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.InsertUPNDrawValidate";

        public InsertUPNDrawValidateCapsule()
            : base(CommandName,
                    Properties.Resources.InsertSquareProfilValidateText,
                    Properties.Resources.Validate,
                    Properties.Resources.InsertSquareProfilValidateHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;

            // Enabled only when at least one design curve and no component is selected. Both
            // selection properties return an empty collection when no window is open, so this
            // never dereferences a missing window.
            command.IsEnabled = SelectedDesignCurve.Count != 0 & SelectedComp.Count == 0;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            InsertUPNDrawValidate();
        }

        /// <summary>
        /// Assumes an active window, which it reads without a null check, unlike the selection
        /// properties below.
        /// </summary>
        static void InsertUPNDrawValidate()
        {
            Document com = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;

            Part pare = window.Document.MainPart;

            ICollection<IDocObject> docs = window.ActiveContext.Selection;
            List<ITrimmedCurve> ReducedTraj = new List<ITrimmedCurve>();
            // Every selected object must be a design curve whose geometry type is named Line or
            // Circle. One unsuitable item shows a message and returns before anything is created.
            foreach (IDocObject docObj in docs)
            {
                IDesignCurve docUPN = docObj as IDesignCurve;
                if (docUPN == null || (((ICurveShape)docUPN.Shape).Geometry.GetType().Name != "Line" & ((ICurveShape)docUPN.Shape).Geometry.GetType().Name != "Circle"))
                {
                    MessageBox.Show(Properties.Resources.MessageSelectionCourbeTrajectoire);
                    return;
                }
            }
            // Dimensions in metres for the chosen size. a spans X from -a/2 to a/2, and b is the
            // flange height along Y. c is the y of the inner web face. g and h are how far the
            // inner flange face sits inward at the tip and at the root. e and f set the fillet
            // radii below. Text matching no branch leaves every dimension at zero.
            string profil = InsertUPNProfilComboBox.Command.Text;
            string name = "UPN";
            double a = 0;
            double b = 0;
            double c = 0;
            double e = 0;
            double f = 0;
            double g = 0;
            double h = 0;
            if (profil == "UPN60")
            {
                a = 0.06; c = 0.006; b = 30e-3; g = 4.1051e-3; h = 7.137e-3; e = 3e-3; f = 6e-3;
            }
            if (profil == "UPN80")
            {
                a = 80e-3; c = 6e-3; b = 45e-3; g = 6.2e-3; h = 9.32e-3; e = 4e-3; f = 8e-3;
            }
            if (profil == "UPN100")
            {
                a = 0.100; c = 0.006; b = 0.050; g = 0.0065; h = 0.01002; e = 0.0045; f = 0.0085;
            }
            if (profil == "UPN120")
            {
                a = 120e-3; c = 7e-3; b = 55e-3; g = 6.8e-3; h = 10.64e-3; e = 4.5e-3; f = 9e-3;
            }
            if (profil == "UPN140")
            {
                a = 140e-3; c = 7.5e-3; b = 60e-3; g = 6.2e-3; h = 11.8e-3; e = 4.5e-3; f = 9e-3;
            }
            if (profil == "UPN160")
            {
                a = 0.16; c = 0.0077; b = 0.065; g = 0.0056735; h = 0.0117169; e = 0.0055; f = 0.0105;
            }
            if (profil == "UPN180")
            {
                a = 0.18; c = 0.0077; b = 0.07; g = 0.007226; h = 0.013774; e = 0.0055; f = 0.0105;
            }
            if (profil == "UPN200")
            {
                a = 0.2; c = 0.0082; b = 0.075; g = 0.0079897; h = 0.0150105; e = 0.006; f = 0.012;
            }
            if (profil == "UPN220")
            {
                a = 0.22; c = 0.0087; b = 0.08; g = 0.008253; h = 0.015747; e = 0.0065; f = 0.012;
            }
            if (profil == "UPN240")
            {
                a = 0.24; c = 0.0095; b = 0.085; g = 0.0090165; h = 0.0169519; e = 0.007; f = 0.0135;
            }
            if (profil == "UPN250")
            {
                a = 0.25; c = 0.0092; b = 0.085; g = 0.0090165; h = 0.0169837; e = 0.007; f = 0.0135;
            }
            if (profil == "UPN250")
            {
                a = 0.25; c = 0.0092; b = 0.085; g = 0.0090165; h = 0.0169837; e = 0.007; f = 0.0135;
            }
            if (profil == "UPN260")
            {
                a = 0.26; c = 0.010; b = 0.09; g = 0.008491; h = 0.0168894; e = 0.007; f = 0.0135;
            }
            if (profil == "UPN280")
            {
                a = 0.28; c = 0.010; b = 0.095; g = 0.0107958; h = 0.0197297; e = 0.008; f = 0.015;
            }
            if (profil == "UPN300")
            {
                a = 0.3; c = 0.010; b = 0.1; g = 0.0102703; h = 0.0137297; e = 0.008; f = 0.015;
            }
            if (profil == "UPN320")
            {
                a = 0.32; c = 0.014; b = 0.1; g = 0.0112966; h = 0.0203355; e = 0.008; f = 0.016;
            }
            if (profil == "UPN350")
            {
                a = 0.35; c = 0.014; b = 0.1; g = 0.0112966; h = 0.0203355; e = 0.008; f = 0.016;
            }
            if (profil == "UPN400")
            {
                a = 0.4; c = 0.014; b = 0.11; g = 0.0112718; h = 0.0213618; e = 0.0085; f = 0.017;
            }

            // The outline runs P0 to P7 and back to P0. P0 and P7 lie on the outer web face at y =
            // 0, P1 and P6 are the outer flange tips, P2 and P5 the inner tip corners, and P3 and
            // P4 the inner roots. For UPN100: P0 = (0.05, 0), P1 = (0.05, 0.05), P2 = (0.0435,
            // 0.05), P3 = (0.03998, 0.006).
            Point P0 = Point.Create(a / 2, 0, 0);
            Point P1 = Point.Create(a / 2, b, 0);
            Point P2 = Point.Create(a / 2 - g, b, 0);
            Point P3 = Point.Create(a / 2 - h, c, 0);
            Point P4 = Point.Create(-a / 2 + h, c, 0);
            Point P5 = Point.Create(-a / 2 + g, b, 0);
            Point P6 = Point.Create(-a / 2, b, 0);
            Point P7 = Point.Create(-a / 2, 0, 0);

            ITrimmedCurve A01;
            A01 = CurveSegment.Create(P0, P1);
            ITrimmedCurve A12;
            A12 = CurveSegment.Create(P1, P2);
            ICollection<ITrimmedCurve> A12offset;
            // Each offset copy sits at twice e or f from its edge. A circle tangent to both an
            // edge and its parallel offset therefore has radius e or f. For UPN100 that gives 4.5
            // mm at the tips and 8.5 mm at the roots. The tip edges use negative distances and the
            // inner web edge a positive one.
            A12offset = A12.Offset(Plane.PlaneXY, -e * 2);
            ITrimmedCurve[] A12os;
            A12os = A12offset.ToArray();
            ITrimmedCurve A23;
            A23 = CurveSegment.Create(P2, P3);
            ITrimmedCurve A34;
            A34 = CurveSegment.Create(P3, P4);
            ICollection<ITrimmedCurve> A34offset;
            A34offset = A34.Offset(Plane.PlaneXY, f * 2);
            ITrimmedCurve[] A34off;
            A34off = A34offset.ToArray();
            ITrimmedCurve A45;
            A45 = CurveSegment.Create(P4, P5);
            ITrimmedCurve A56;
            A56 = CurveSegment.Create(P5, P6);
            ICollection<ITrimmedCurve> A56offset;
            A56offset = A56.Offset(Plane.PlaneXY, -e * 2);
            ITrimmedCurve[] A56os;
            A56os = A56offset.ToArray();
            ITrimmedCurve A67;
            A67 = CurveSegment.Create(P6, P7);
            ITrimmedCurve A70;
            A70 = CurveSegment.Create(P7, P0);

            CurveParam A01P;
            // Each CurveParam wraps an edge's unbounded geometry at parameter 0 as a tangency
            // reference. A01P and A01offsetP are built from A12 and its offset.
            A01P = new CurveParam(((ICurveShape)A12).Geometry, 0);
            CurveParam A23P;
            A23P = new CurveParam(((ICurveShape)A23).Geometry, 0);
            CurveParam A34P;
            A34P = new CurveParam(((ICurveShape)A34).Geometry, 0);
            CurveParam A45P;
            A45P = new CurveParam(((ICurveShape)A45).Geometry, 0);
            CurveParam A56P;
            A56P = new CurveParam(((ICurveShape)A56).Geometry, 0);
            CurveParam A01offsetP;
            A01offsetP = new CurveParam(((ICurveShape)A12os[0]).Geometry, 0);
            CurveParam A34offsetP;
            A34offsetP = new CurveParam(((ICurveShape)A34off[0]).Geometry, 0);
            CurveParam A56offsetP;
            A56offsetP = new CurveParam(((ICurveShape)A56os[0]).Geometry, 0);

            Circle c21;
            // One circle for each inner corner. Each is tangent to the two edges meeting there and
            // to an offset line, which sets its radius: e at P2 and P5, f at P3 and P4.
            c21 = Circle.CreateTangentToThree(Plane.PlaneXY, A01P, A23P, A01offsetP);
            Circle c211;
            c211 = Circle.CreateTangentToThree(Plane.PlaneXY, A23P, A34P, A34offsetP);
            Circle c212;
            c212 = Circle.CreateTangentToThree(Plane.PlaneXY, A34P, A45P, A34offsetP);
            Circle c213;
            c213 = Circle.CreateTangentToThree(Plane.PlaneXY, A45P, A56P, A56offsetP);
            ITrimmedCurve a211;
            // The circles become full trimmed curves. ReducedTrajbis then holds every edge and
            // circle, so SelectFragment can split any of them where the others cross it.
            a211 = CurveSegment.Create(c21);
            ITrimmedCurve a212;
            a212 = CurveSegment.Create(c211);
            ITrimmedCurve a213;
            a213 = CurveSegment.Create(c212);
            ITrimmedCurve a214;
            a214 = CurveSegment.Create(c213);

            List<ITrimmedCurve> ReducedTrajbis = new List<ITrimmedCurve>();
            ReducedTrajbis.Add(A01);
            ReducedTrajbis.Add(A12);
            ReducedTrajbis.Add(A23);
            ReducedTrajbis.Add(A34);
            ReducedTrajbis.Add(A45);
            ReducedTrajbis.Add(A56);
            ReducedTrajbis.Add(A67);
            ReducedTrajbis.Add(A70);
            ReducedTrajbis.Add(a211);
            ReducedTrajbis.Add(a212);
            ReducedTrajbis.Add(a213);
            ReducedTrajbis.Add(a214);

            double val001;
            val001 = ((ICurveShape)a211).Geometry.Evaluate(a211.Bounds.Start).Param;
            double val002;
            val002 = ((ICurveShape)a211).Geometry.Evaluate(a211.Bounds.End).Param;
            double val202;
            val202 = ((ICurveShape)a211).Geometry.Evaluate((a211.Bounds.End - a211.Bounds.Start) / 2).Param;
            double val212;
            // val212 is the midpoint of A23's parameter interval. val342 and val453 are half of
            // their edges' interval lengths, and val564 is A56's interval length less 0.001, each
            // taken back as a parameter.
            val212 = (A23.Bounds.Start + A23.Bounds.End) / 2;
            double val342;
            val342 = ((ICurveShape)A34).Geometry.Evaluate((A34.Bounds.End - A34.Bounds.Start) / 2).Param;
            double val453;
            val453 = ((ICurveShape)A45).Geometry.Evaluate((A45.Bounds.End - A45.Bounds.Start) / 2).Param;
            double val564;
            val564 = ((ICurveShape)A56).Geometry.Evaluate(A56.Bounds.End - A56.Bounds.Start - 0.001).Param;

            SelectFragmentResult frag001;
            // SelectFragment splits a curve at its crossings with the other curves in the list and
            // returns the piece containing the given parameter. The circles are sampled at fixed
            // parameters and the inner edges at the values computed above.
            frag001 = a211.SelectFragment(1.8, ReducedTrajbis);
            SelectFragmentResult frag112;
            frag112 = a212.SelectFragment(5, ReducedTrajbis);
            SelectFragmentResult frag200;
            frag200 = a213.SelectFragment(4, ReducedTrajbis);
            SelectFragmentResult frag201;
            frag201 = a214.SelectFragment(0.6, ReducedTrajbis);
            SelectFragmentResult frag011;
            frag011 = A12.SelectFragment(0, ReducedTrajbis);
            SelectFragmentResult frag212;
            frag212 = A23.SelectFragment(val212, ReducedTrajbis);
            SelectFragmentResult frag342;
            frag342 = A34.SelectFragment(val342, ReducedTrajbis);
            SelectFragmentResult frag453;
            frag453 = A45.SelectFragment(val453, ReducedTrajbis);
            SelectFragmentResult frag564;
            frag564 = A56.SelectFragment(val564, ReducedTrajbis);

            List<ITrimmedCurve> ReducedTraj2;
            ReducedTraj2 = new List<ITrimmedCurve>();

            // The twelve curves of the outline. A01, A67 and A70 are added whole, since no fillet
            // touches them; every other curve is replaced by its selected fragment.
            ReducedTraj2.Add(A01);
            ReducedTraj2.Add(frag011.SelectedFragment);
            ReducedTraj2.Add(frag001.SelectedFragment);
            ReducedTraj2.Add(frag112.SelectedFragment);
            ReducedTraj2.Add(frag200.SelectedFragment);
            ReducedTraj2.Add(frag201.SelectedFragment);
            ReducedTraj2.Add(frag212.SelectedFragment);
            ReducedTraj2.Add(frag342.SelectedFragment);
            ReducedTraj2.Add(frag453.SelectedFragment);
            ReducedTraj2.Add(frag564.SelectedFragment);
            ReducedTraj2.Add(A67);
            ReducedTraj2.Add(A70);

            List<DesignCurve> ReducedTraj1 = new List<DesignCurve>();
            foreach (ITrimmedCurve redTra2 in ReducedTraj2)
            {
                // The outline becomes temporary design curves in the main part so they can be
                // moved with Transform. They are deleted on each return below and again at the
                // end.
                ReducedTraj1.Add(DesignCurve.Create(pare, redTra2));
            }

            Layer l3uiv;
            // Reuses a layer named tube, or creates it with the colour from settings. Every swept
            // body is placed on it.
            l3uiv = com.GetLayer("tube");
            Color lb2 = Properties.Settings.Default.CB_colorText;
            if (l3uiv == null)
            {
                l3uiv = Layer.Create(com, "tube", lb2);
            }

            List<IDocObject> ListObject = new List<IDocObject>();
            DesignBody corps = null;

            // Oui or Yes sweeps one outline along all selected curves at once. Non or No sweeps a
            // separate outline for each curve. Any other text creates no body, though the
            // temporary curves are still deleted.
            if (InsertUPNBalayageComboBox.Command.Text == "Oui" || InsertUPNBalayageComboBox.Command.Text == "Yes")
            {
                foreach (IDesignCurve doc in docs)
                {
                    ReducedTraj.Add(doc.Shape);
                }
                Window.ActiveWindow.ActiveContext.Selection = null;
                // The profile frame sits at the start of the first curve, with its normal along
                // the start direction. For a circle that is the tangent at its start parameter;
                // for a line it is the direction from start point to end point.
                Point orig = ReducedTraj[0].StartPoint;
                Point dire1 = ReducedTraj[0].EndPoint;
                Direction dire2;
                if (((ICurveShape)ReducedTraj[0]).Geometry.GetType().Name == "Circle")
                {
                    CurveEvaluation startEval = ((ICurveShape)ReducedTraj[0]).Geometry.Evaluate(ReducedTraj[0].Bounds.Start);
                    orig = startEval.Point;
                    dire2 = startEval.Tangent;
                }
                else
                {
                    Line l = Line.CreateThroughPoints(orig, dire1);
                    dire2 = l.Direction;
                }
                Frame fram = Frame.Create(orig, dire2);
                // A new part named after the profile size is created and instanced once under the
                // main part. The body is added to that part, not to the main part.
                Part part = Part.Create(com, profil);
                IComponent comp = Component.Create(pare, part);

                // The mapping moves the outline, drawn around the XY origin, onto the frame. The
                // inverse is applied after the sweep, returning the shared curves to the origin
                // for any later use.
                Matrix tran = Matrix.CreateMapping(fram);
                List<ITrimmedCurve> traj = new List<ITrimmedCurve>();
                foreach (DesignCurve tra in ReducedTraj1)
                {
                    tra.Transform(tran);
                    traj.Add(tra.Shape);
                }
                Plane pla = Plane.Create(fram);
                Profile pro = new Profile(pla, traj);
                // Every selected curve is passed as the sweep path, so one body follows them all.
                Body sw1 = Body.SweepProfile(pro, ReducedTraj);
                corps = DesignBody.Create(part, "solid", sw1);
                corps.Layer = l3uiv;
                foreach (DesignCurve tra1 in ReducedTraj1)
                {
                    tra1.Transform(tran.Inverse);
                }
            }
            if (InsertUPNBalayageComboBox.Command.Text == "Non" || InsertUPNBalayageComboBox.Command.Text == "No")
            {
                // A master that already has the marker colour has had a profile applied. If any
                // selected curve has it, the whole operation stops before any body is created.
                foreach (IDesignCurve doc in docs)
                {
                    if (doc.Master.GetColor(null) == Properties.Settings.Default.ComboBoxColorCurves)
                    {
                        MessageBox.Show(Properties.Resources.MessageProfilAppliqueText);
                        foreach (DesignCurve deletedoc in ReducedTraj1)
                        {
                            deletedoc.Delete();
                        }
                        return;
                    }
                }
                foreach (IDesignCurve doc in docs)
                {
                    // Each pass sweeps along just this one curve, so the path list is refilled
                    // every time.
                    ReducedTraj.Clear();
                    ReducedTraj.Add(doc.Shape);
                    // Repeats the colour check inside the loop. Here it catches a master coloured
                    // earlier in this same loop; components made for earlier curves remain.
                    if (doc.Master.GetColor(null) == Properties.Settings.Default.ComboBoxColorCurves)
                    {
                        MessageBox.Show(Properties.Resources.MessageProfilAppliqueText);
                        foreach (DesignCurve deletedoc in ReducedTraj1)
                        {
                            deletedoc.Delete();
                        }
                        return;
                    }
                    // Colouring the master marks the curve as used, which the checks above rely on
                    // in later runs.
                    doc.Master.SetColor(null, Properties.Settings.Default.ComboBoxColorCurves);
                    Window.ActiveWindow.ActiveContext.Selection = null;
                    Point orig = ReducedTraj[0].StartPoint;
                    Point dire1 = ReducedTraj[0].EndPoint;

                    CurveEvaluation param = null;
                    Direction dire2 = Direction.Zero;
                    // The frame is chosen by the master's geometry type. Circles use the evaluated
                    // start point and tangent; lines use the direction from start point to end
                    // point.
                    if (((ICurveShape)doc.Master.Shape).Geometry.GetType().Name == "Circle")
                    {
                        param = ((ICurveShape)doc.Shape).Geometry.Evaluate(doc.Shape.Bounds.Start);
                        orig = param.Point;
                        dire2 = param.Tangent;
                    }
                    if (((ICurveShape)doc.Master.Shape).Geometry.GetType().Name == "Line")
                    {
                        orig = ReducedTraj[0].StartPoint;
                        dire1 = ReducedTraj[0].EndPoint;
                        Line l = Line.CreateThroughPoints(orig, dire1);
                        dire2 = l.Direction;
                    }
                    Frame fram = Frame.Create(orig, dire2);
                    Part part = Part.Create(com, profil);
                    IComponent comp = Component.Create(pare, part);

                    // Custom properties on the new part record the classification, the family name
                    // and the chosen size.
                    CustomPartProperty propr1 = CustomPartProperty.Create(comp.Content.Master, "classification", "tube");
                    CustomPartProperty propr2 = CustomPartProperty.Create(comp.Content.Master, "ProfilName", name);
                    CustomPartProperty propr3 = CustomPartProperty.Create(comp.Content.Master, "ProfilSection", profil);
                    Matrix tran = Matrix.CreateMapping(fram);
                    List<ITrimmedCurve> traj = new List<ITrimmedCurve>();

                    foreach (DesignCurve tra in ReducedTraj1)
                    {
                        tra.Transform(tran);
                        traj.Add(tra.Shape);
                    }
                    Plane pla = Plane.Create(fram);
                    Profile pro = new Profile(pla, traj);
                    Body sw1 = Body.SweepProfile(pro, ReducedTraj);
                    corps = DesignBody.Create(part, "solid", sw1);
                    corps.Layer = l3uiv;

                    foreach (DesignCurve tra1 in ReducedTraj1)
                    {
                        tra1.Transform(tran.Inverse);
                    }

                    // Tags planar faces that have exactly twelve edges. With a twelve-curve
                    // outline, these are the sweep's end caps. A face counts as planar when its
                    // geometry's type string equals the full name of Plane.
                    ICollection<DesignFace> bodyface = corps.Faces;
                    foreach (IDesignFace bodyfac in bodyface)
                    {
                        if (((ISurfaceShape)((IHasTrimmedSurface)bodyfac).Shape).Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane")
                            continue;
                        if (bodyfac.Edges.Count == 12)
                        {
                            bodyfac.Master.SetTextAttribute("facetoconnect", "oui");
                            bodyfac.Master.SetTextAttribute("profil", "UPN");
                            bodyfac.Master.SetTextAttribute("coupe", "null");
                        }
                    }
                    // Only this branch adds to ListObject, so after the single-sweep branch the
                    // final selection is an empty list.
                    ListObject.Add(comp);
                }
            }

            foreach (DesignCurve deletedoc in ReducedTraj1)
            {
                deletedoc.Delete();
            }
            // The new components become the primary selection and the original curves the
            // secondary selection.
            Window.ActiveWindow.ActiveContext.Selection = ListObject;
            Window.ActiveWindow.ActiveContext.SecondarySelection = docs;
        }

        /// <summary>
        /// Selected design curves, returned as document objects. When no window is open this is an
        /// empty array, so OnUpdate can count it without a null check.
        /// </summary>
        static ICollection<IDocObject> SelectedDesignCurve
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignCurve>().Cast<IDocObject>().ToList();
                else
                    return new IDesignCurve[] { };
            }
        }

        /// <summary>
        /// Selected components, or an empty array when there is no active window. A non-empty
        /// result disables the validate command.
        /// </summary>
        static ICollection<IComponent> SelectedComp
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IComponent>();
                else
                    return new IComponent[] { };
            }
        }
    }
}
