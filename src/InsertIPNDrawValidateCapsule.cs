/*
 * Builds an I-shaped section with filleted inner corners from a hard-coded size table and sweeps
 * it along the selected lines or circles, creating each solid in a new part placed as a component
 * of the main part. The section name and the sweep mode come from the text of two combo-box
 * commands. InsertIPNDrawValidate first rejects any selection that is not a line or circle design
 * curve. It then draws the outline in the world XY plane around the origin as temporary design
 * curves. It moves those curves onto a plane perpendicular to each path, sweeps them, and moves
 * them back, deleting them once every sweep is done. OnUpdate allows the command only when
 * something is selected and no component is part of the selection.
 */
namespace SpaceClaim.Api.V22.Examples
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using SpaceClaim.Api.V22;
    using SpaceClaim.Api.V22.Extensibility;
    using SpaceClaim.Api.V22.Geometry;
    using SpaceClaim.Api.V22.Modeler;
    using Point = SpaceClaim.Api.V22.Geometry.Point;


    /// <summary>
    /// Represents the InsertIPNDrawValidateCapsule that is loaded during the load of the Add-In.
    /// </summary>
    internal class InsertIPNDrawValidateCapsule : CommandCapsule
    {
        /// <summary>
        /// Passed to the CommandCapsule base as the command's name, together with the text, image
        /// and hint resources.
        /// </summary>
        public const string CommandName = "Weldments_v25r1.InsertIPNDrawValidate";

        /// <summary>
        /// Initializes a new instance of the <see cref="InsertIPNDrawValidateCapsule"/> class.
        /// </summary>
        public InsertIPNDrawValidateCapsule()
            : base(
                CommandName,
                Properties.Resources.InsertSquareProfilValidateText,
                Properties.Resources.InsertSquareProfilValidateImage,
                Properties.Resources.InsertSquareProfilValidateHint)
        {
        }

        /// <summary>
        /// This method is called when the state of the command needs to be updated.
        /// </summary>
        /// <param name="command">The command to update.</param>
        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // SelectedDesignCurve returns the whole selection, not only curves, so the button is
            // enabled for any non-empty selection that contains no component; the curve type is
            // checked only when the command runs.
            command.IsEnabled = (SelectedDesignCurve.Count != 0) && (SelectedComp.Count == 0);
        }

        /// <summary>
        /// This method is called when the command is executed.
        /// </summary>
        /// <param name="command">The command being executed.</param>
        /// <param name="context">A context object that that can be used to parameterize the behavior of the command.</param>
        /// <param name="buttonRect">If executed from a button, the rectangle of the button.</param>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // All of the work is in the static method, so execution does not use the command,
            // context or button rectangle.
            InsertIPNDrawValidate();
        }

        /// <summary>
        /// Inserts a profile while redrawing it.
        /// </summary>
        private static void InsertIPNDrawValidate()
        {
            // The document, window and main part are all read from the active window, and the
            // generated part and component are created in that same document and main part.
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part MyPart = window.Document.MainPart;
            // The selection is read once here; the same collection drives validation, the sweep
            // paths and, at the end, the secondary selection.
            ICollection<IDocObject> selections = window.ActiveContext.Selection;
            // Holds the sweep path: every selected curve in the "Yes" mode, or just the current
            // curve in the "No" mode.
            List<ITrimmedCurve> MyCurve = new List<ITrimmedCurve>();

            // Validation runs over the whole selection before any geometry is created, so one
            // invalid item stops the command with no changes to the document.
            foreach (IDocObject item in selections)
            {
                IDesignCurve curve = item as IDesignCurve;
                // Geometry types are compared by runtime class name, so only objects whose
                // geometry class is named exactly Line or Circle pass; a non-curve item gives a
                // null cast and fails the same way.
                if (curve == null || (curve.Shape.Geometry.GetType().Name != "Line" && curve.Shape.Geometry.GetType().Name != "Circle"))
                {
                    MessageBox.Show(Properties.Resources.MessageSelectionCourbeTrajectoire);
                    return;//on ne continue pas si la courbe n'est pas droite ou un cercle
                }
            }

            //On initialise les paramètres généraux de l'I nominé myIPN (myHeight, myFlangeWidth, myFlangeThickness,myWebThickness, myInternalRatio, myTwo) :
            string nomSectionIPN = InsertIPNProfilComboBox.Command.Text;
            int myTwo = 3;
            // Stored later as the ProfilName property of each generated component.
            string myIPN = "IPN";
            double myHeight = 0, myFlangeWidth = 0, myFlangeThickness = 0, myWebThickness = 0, myInternalRatio = 0, myDemiEpaisseurAme = 0, myDemiEpaisseurSemelle = 0;
            // Each row sets seven section values for one exact section name. If the combo text
            // matches none of the names, every value stays zero and the outline is drawn from
            // zeros.
            if (nomSectionIPN == "IPN100") { myHeight = 0.100; myFlangeThickness = 0.0045000000000000005; myFlangeWidth = 0.050; myWebThickness = 0.00505; myInternalRatio = 0.0082350; myDemiEpaisseurAme = 0.00270; myDemiEpaisseurSemelle = 0.0045000000000000005; }
            if (nomSectionIPN == "IPN120") { myHeight = 0.120; myFlangeThickness = 0.0050999999999999995; myFlangeWidth = 0.058; myWebThickness = 0.00567; myInternalRatio = 0.009373; myDemiEpaisseurAme = 0.0031000000000000003; myDemiEpaisseurSemelle = 0.0050999999999999995; }
            if (nomSectionIPN == "IPN140") { myHeight = 0.140; myFlangeThickness = 0.0057; myFlangeWidth = 0.066; myWebThickness = 0.0062900000000000005; myInternalRatio = 0.0105110; myDemiEpaisseurAme = 0.00340; myDemiEpaisseurSemelle = 0.0057; }
            if (nomSectionIPN == "IPN160") { myHeight = 0.160; myFlangeThickness = 0.0063; myFlangeWidth = 0.074; myWebThickness = 0.00691; myInternalRatio = 0.011649; myDemiEpaisseurAme = 0.0038; myDemiEpaisseurSemelle = 0.0063; }
            if (nomSectionIPN == "IPN180") { myHeight = 0.180; myFlangeThickness = 0.006900000000000001; myFlangeWidth = 0.082; myWebThickness = 0.00753; myInternalRatio = 0.012787000000000001; myDemiEpaisseurAme = 0.0040999999999999995; myDemiEpaisseurSemelle = 0.006900000000000001; }
            if (nomSectionIPN == "IPN200") { myHeight = 0.200; myFlangeThickness = 0.0075; myFlangeWidth = 0.090; myWebThickness = 0.008150000000000001; myInternalRatio = 0.013925000000000002; myDemiEpaisseurAme = 0.0045000000000000005; myDemiEpaisseurSemelle = 0.0075; }
            if (nomSectionIPN == "IPN220") { myHeight = 0.220; myFlangeThickness = 0.0081; myFlangeWidth = 0.098; myWebThickness = 0.00877; myInternalRatio = 0.015063000000000002; myDemiEpaisseurAme = 0.004900000000000001; myDemiEpaisseurSemelle = 0.0081; }
            if (nomSectionIPN == "IPN240") { myHeight = 0.240; myFlangeThickness = 0.0087; myFlangeWidth = 0.1060; myWebThickness = 0.00939; myInternalRatio = 0.016201; myDemiEpaisseurAme = 0.005200000000000001; myDemiEpaisseurSemelle = 0.0087; }
            if (nomSectionIPN == "IPN260") { myHeight = 0.260; myFlangeThickness = 0.0094; myFlangeWidth = 0.1130; myWebThickness = 0.010145; myInternalRatio = 0.0173970; myDemiEpaisseurAme = 0.0056; myDemiEpaisseurSemelle = 0.0094; }
            if (nomSectionIPN == "IPN280") { myHeight = 0.280; myFlangeThickness = 0.0101; myFlangeWidth = 0.11900000000000001; myWebThickness = 0.011035; myInternalRatio = 0.018658; myDemiEpaisseurAme = 0.0060999999999999995; myDemiEpaisseurSemelle = 0.0101; }
            if (nomSectionIPN == "IPN300") { myHeight = 0.300; myFlangeThickness = 0.0108; myFlangeWidth = 0.125; myWebThickness = 0.011824999999999999; myInternalRatio = 0.019819; myDemiEpaisseurAme = 0.006500000000000001; myDemiEpaisseurSemelle = 0.0108; }

            //Traçage du contour de l'I en repère local : On commence en bas à droite et on tourne dans le sens inverse des aiguilles d'une montre jusqu'à refermer le contour
            Point _0_position = Point.Create((myFlangeWidth / 2), 0, 0);
            // Worked example for IPN100: _0 is (0.025, 0), _1 is (0.025, 0.00505), _2 is (0.00225,
            // 0.008235), _3 is (0.00225, 0.091765), _4 is (0.025, 0.09495) and _5 is (0.025, 0.1),
            // with _6 to _11 mirrored to negative x.
            Point _1_position = Point.Create((myFlangeWidth / 2), myWebThickness, 0);
            Point _2_position = Point.Create(myFlangeThickness / 2, myInternalRatio, 0);
            Point _3_position = Point.Create(myFlangeThickness / 2, myHeight - myInternalRatio, 0);
            Point _4_position = Point.Create(myFlangeWidth / 2, myHeight - myWebThickness, 0);
            Point _5_position = Point.Create(myFlangeWidth / 2, myHeight, 0);
            Point _6_position = Point.Create(-myFlangeWidth / 2, myHeight, 0);
            Point _7_position = Point.Create(-myFlangeWidth / 2, myHeight - myWebThickness, 0);
            Point _8_position = Point.Create(-myFlangeThickness / 2, myHeight - myInternalRatio, 0);
            Point _9_position = Point.Create(-myFlangeThickness / 2, myInternalRatio, 0);
            Point _10_position = Point.Create(-myFlangeWidth / 2, myWebThickness, 0);
            Point _11_position = Point.Create(-myFlangeWidth / 2, 0, 0);
            // Each segment joins one point to the next, and _l_profile runs from _11 back to _0,
            // so the twelve segments form a closed loop with no gaps.
            ITrimmedCurve _a_profile = CurveSegment.Create(_0_position, _1_position);
            ITrimmedCurve _b_profile = CurveSegment.Create(_1_position, _2_position);
            ITrimmedCurve _c_profile = CurveSegment.Create(_2_position, _3_position);
            ITrimmedCurve _d_profile = CurveSegment.Create(_3_position, _4_position);
            ITrimmedCurve _e_profile = CurveSegment.Create(_4_position, _5_position);
            ITrimmedCurve _f_profile = CurveSegment.Create(_5_position, _6_position);
            ITrimmedCurve _g_profile = CurveSegment.Create(_6_position, _7_position);
            ITrimmedCurve _h_profile = CurveSegment.Create(_7_position, _8_position);
            ITrimmedCurve _i_profile = CurveSegment.Create(_8_position, _9_position);
            ITrimmedCurve _j_profile = CurveSegment.Create(_9_position, _10_position);
            ITrimmedCurve _k_profile = CurveSegment.Create(_10_position, _11_position);
            ITrimmedCurve _l_profile = CurveSegment.Create(_11_position, _0_position);
            //traçage du contour intérieur de l'IPN décalé de la moitié de l'épaisseur de l'âme ou de la semelle
            ICollection<ITrimmedCurve> _a_offset_plus = _a_profile.Offset(Plane.PlaneXY, -myDemiEpaisseurAme);
            // The web-side segments _a, _e, _g and _k are offset by the negative half value, and
            // _c and _i by the positive one. The sign chooses the side of each segment in the XY
            // plane. Only the first curve of each result is used below, so every offset must yield
            // at least one curve, or indexing [0] throws.
            ITrimmedCurve[] _a_offset_plus_curve = System.Linq.Enumerable.ToArray(_a_offset_plus);
            ICollection<ITrimmedCurve> _c_offset_plus = _c_profile.Offset(Plane.PlaneXY, myDemiEpaisseurSemelle);
            ITrimmedCurve[] _c_offset_plus_curve = System.Linq.Enumerable.ToArray(_c_offset_plus);
            ICollection<ITrimmedCurve> _e_offset_plus = _e_profile.Offset(Plane.PlaneXY, -myDemiEpaisseurAme);
            ITrimmedCurve[] _e_offset_plus_curve = System.Linq.Enumerable.ToArray(_e_offset_plus);
            ICollection<ITrimmedCurve> _g_offset_plus = _g_profile.Offset(Plane.PlaneXY, -myDemiEpaisseurAme);
            ITrimmedCurve[] _g_offset_plus_curve = System.Linq.Enumerable.ToArray(_g_offset_plus);
            ICollection<ITrimmedCurve> _i_offset_plus = _i_profile.Offset(Plane.PlaneXY, myDemiEpaisseurSemelle);
            ITrimmedCurve[] _i_offset_plus_curve = System.Linq.Enumerable.ToArray(_i_offset_plus);
            ICollection<ITrimmedCurve> _k_offset_plus = _k_profile.Offset(Plane.PlaneXY, -myDemiEpaisseurAme);
            ITrimmedCurve[] _k_offset_plus_curve = System.Linq.Enumerable.ToArray(_k_offset_plus);
            //On cherche les milieux des arcs
            CurveParam _a_param, _b_param, _c_param, _d_param, _e_param, _g_param, _h_param, _i_param, _j_param, _k_param;
            // Each CurveParam pairs the unbounded geometry of a segment with a parameter value;
            // all of them use 0 except _j, which uses 1.
            _a_param = new CurveParam(_a_profile.Geometry, 0);
            _b_param = new CurveParam(_b_profile.Geometry, 0);
            _c_param = new CurveParam(_c_profile.Geometry, 0);
            _d_param = new CurveParam(_d_profile.Geometry, 0);
            _e_param = new CurveParam(_e_profile.Geometry, 0);
            _g_param = new CurveParam(_g_profile.Geometry, 0);
            _h_param = new CurveParam(_h_profile.Geometry, 0);
            _i_param = new CurveParam(_i_profile.Geometry, 0);
            _j_param = new CurveParam(_j_profile.Geometry, 1);
            _k_param = new CurveParam(_k_profile.Geometry, 0);
            CurveParam _a_offset_plus_param = new CurveParam(_a_offset_plus_curve[0].Geometry, 0);
            CurveParam _c_offset_plus_param = new CurveParam(_c_offset_plus_curve[0].Geometry, 0);
            CurveParam _e_offset_plus_param = new CurveParam(_e_offset_plus_curve[0].Geometry, 0);
            CurveParam _g_offset_plus_param = new CurveParam(_g_offset_plus_curve[0].Geometry, 0);
            CurveParam _i_offset_plus_param = new CurveParam(_i_offset_plus_curve[0].Geometry, 0);
            CurveParam _k_offset_plus_param = new CurveParam(_k_offset_plus_curve[0].Geometry, 0);
            // Each circle is solved tangent to two adjacent outline segments and one offset curve,
            // which gives a round at one inner corner. circle_0 to circle_3 sit at points _1 to _4
            // on the right, and circle_4 to circle_7 sit at _7 to _10 on the left. The outer
            // corners _0, _5, _6 and _11 stay sharp.
            Circle circle_0 = Circle.CreateTangentToThree(Plane.PlaneXY, _a_param, _b_param, _a_offset_plus_param);
            Circle circle_1 = Circle.CreateTangentToThree(Plane.PlaneXY, _b_param, _c_param, _c_offset_plus_param);
            Circle circle_2 = Circle.CreateTangentToThree(Plane.PlaneXY, _c_param, _d_param, _c_offset_plus_param);
            Circle circle_3 = Circle.CreateTangentToThree(Plane.PlaneXY, _d_param, _e_param, _e_offset_plus_param);
            Circle circle_4 = Circle.CreateTangentToThree(Plane.PlaneXY, _g_param, _h_param, _g_offset_plus_param);
            Circle circle_5 = Circle.CreateTangentToThree(Plane.PlaneXY, _h_param, _i_param, _i_offset_plus_param);
            Circle circle_6 = Circle.CreateTangentToThree(Plane.PlaneXY, _i_param, _j_param, _i_offset_plus_param);
            Circle circle_7 = Circle.CreateTangentToThree(Plane.PlaneXY, _j_param, _k_param, _k_offset_plus_param);

            //On intègre l'ensemble dans la variable ITrimmedCurve _Weldment_v25r1
            var circleCurveShape_0 = CurveSegment.Create(circle_0);
            var circleCurveShape_1 = CurveSegment.Create(circle_1);
            var circleCurveShape_2 = CurveSegment.Create(circle_2);
            var circleCurveShape_3 = CurveSegment.Create(circle_3);
            var circleCurveShape_4 = CurveSegment.Create(circle_4);
            var circleCurveShape_5 = CurveSegment.Create(circle_5);
            var circleCurveShape_6 = CurveSegment.Create(circle_6);
            var circleCurveShape_7 = CurveSegment.Create(circle_7);

            // This collection of 12 segments and 8 circles is only the set of cutting curves for
            // SelectFragment: each curve is split wherever the others cross it.
            ICollection<ITrimmedCurve> _Weldment_v25r1 = new List<ITrimmedCurve>();
            _Weldment_v25r1.Add(_a_profile);
            _Weldment_v25r1.Add(_b_profile);
            _Weldment_v25r1.Add(_c_profile);
            _Weldment_v25r1.Add(_d_profile);
            _Weldment_v25r1.Add(_e_profile);
            _Weldment_v25r1.Add(_f_profile);
            _Weldment_v25r1.Add(_g_profile);
            _Weldment_v25r1.Add(_h_profile);
            _Weldment_v25r1.Add(_i_profile);
            _Weldment_v25r1.Add(_j_profile);
            _Weldment_v25r1.Add(_k_profile);
            _Weldment_v25r1.Add(_l_profile);
            _Weldment_v25r1.Add(circleCurveShape_0);
            _Weldment_v25r1.Add(circleCurveShape_1);
            _Weldment_v25r1.Add(circleCurveShape_2);
            _Weldment_v25r1.Add(circleCurveShape_3);
            _Weldment_v25r1.Add(circleCurveShape_4);
            _Weldment_v25r1.Add(circleCurveShape_5);
            _Weldment_v25r1.Add(circleCurveShape_6);
            _Weldment_v25r1.Add(circleCurveShape_7);
            //On récupère les milieux des courbes 
            double mid_a = (_a_profile.Bounds.End + circleCurveShape_0.Bounds.Start) / 2;
            double mid_b = (_b_profile.Bounds.End + _b_profile.Bounds.Start) / 2;
            double mid_c = (_c_profile.Bounds.End + _c_profile.Bounds.Start) / 2;
            double mid_d = (_d_profile.Bounds.End + _d_profile.Bounds.Start) / 2;
            double mid_e = (_e_profile.Bounds.End + _e_profile.Bounds.Start) / 2;
            double mid_g = (_g_profile.Bounds.End + _g_profile.Bounds.Start) / 2;
            double mid_h = (_h_profile.Bounds.End + _h_profile.Bounds.Start) / 2;
            double mid_i = (_i_profile.Bounds.End + _i_profile.Bounds.Start) / 2;
            double mid_j = (_j_profile.Bounds.End + _j_profile.Bounds.Start) / 2;
            double mid_k = (_k_profile.Bounds.End + _k_profile.Bounds.Start) / 2;


            //On ajoute les départs et fins de chaque courbe
            SelectFragmentResult _a_sel = circleCurveShape_0.SelectFragment(1, _Weldment_v25r1);
            SelectFragmentResult _b_sel = circleCurveShape_1.SelectFragment(4, _Weldment_v25r1);
            SelectFragmentResult _c_sel = circleCurveShape_2.SelectFragment(3, _Weldment_v25r1);
            SelectFragmentResult _d_sel = circleCurveShape_3.SelectFragment(5, _Weldment_v25r1);
            SelectFragmentResult _e_sel = circleCurveShape_4.SelectFragment(4, _Weldment_v25r1);
            SelectFragmentResult _f_sel = circleCurveShape_5.SelectFragment(1, _Weldment_v25r1);
            SelectFragmentResult _g_sel = circleCurveShape_6.SelectFragment(5, _Weldment_v25r1);
            SelectFragmentResult _h_sel = circleCurveShape_7.SelectFragment(3, _Weldment_v25r1);

            // Each of the ten outline segments next to a round is cut back to the piece that
            // contains its middle parameter. This removes the short ends beyond the tangent
            // points, so the straight pieces meet the arcs.
            SelectFragmentResult _i_sel = _a_profile.SelectFragment(mid_a, _Weldment_v25r1);
            SelectFragmentResult _j_sel = _b_profile.SelectFragment(mid_b, _Weldment_v25r1);
            SelectFragmentResult _k_sel = _c_profile.SelectFragment(mid_c, _Weldment_v25r1);
            SelectFragmentResult _l_sel = _d_profile.SelectFragment(mid_d, _Weldment_v25r1);
            SelectFragmentResult _m_sel = _e_profile.SelectFragment(mid_e, _Weldment_v25r1);
            SelectFragmentResult _n_sel = _g_profile.SelectFragment(mid_g, _Weldment_v25r1);
            SelectFragmentResult _o_sel = _h_profile.SelectFragment(mid_h, _Weldment_v25r1);
            SelectFragmentResult _p_sel = _i_profile.SelectFragment(mid_i, _Weldment_v25r1);
            SelectFragmentResult _q_sel = _j_profile.SelectFragment(mid_j, _Weldment_v25r1);
            SelectFragmentResult _r_sel = _k_profile.SelectFragment(mid_k, _Weldment_v25r1);



            // The final outline holds 20 curves: 8 arcs, 10 trimmed segments, and the untrimmed
            // flange edges _f_profile and _l_profile, which have no rounds. This matches the
            // 20-edge count used by the face test further down.
            List<ITrimmedCurve> curveFragments = new List<ITrimmedCurve>();
            curveFragments.Add(_a_sel.SelectedFragment);
            curveFragments.Add(_b_sel.SelectedFragment);
            curveFragments.Add(_c_sel.SelectedFragment);
            curveFragments.Add(_d_sel.SelectedFragment);
            curveFragments.Add(_e_sel.SelectedFragment);
            curveFragments.Add(_f_sel.SelectedFragment);
            curveFragments.Add(_g_sel.SelectedFragment);
            curveFragments.Add(_h_sel.SelectedFragment);
            curveFragments.Add(_i_sel.SelectedFragment);
            curveFragments.Add(_j_sel.SelectedFragment);
            curveFragments.Add(_k_sel.SelectedFragment);
            curveFragments.Add(_l_sel.SelectedFragment);
            curveFragments.Add(_m_sel.SelectedFragment);
            curveFragments.Add(_n_sel.SelectedFragment);
            curveFragments.Add(_o_sel.SelectedFragment);
            curveFragments.Add(_p_sel.SelectedFragment);
            curveFragments.Add(_q_sel.SelectedFragment);
            curveFragments.Add(_r_sel.SelectedFragment);
            curveFragments.Add(_f_profile);
            curveFragments.Add(_l_profile);


            // on crée les courbes du profil dans la part principale
            List<DesignCurve> curves = new List<DesignCurve>();
            // The outline is created as real design curves in the main part so it can be moved
            // with Transform for each sweep; all of these curves are deleted before the method
            // returns.
            foreach (ITrimmedCurve curve_item in curveFragments)
            {
                curves.Add(DesignCurve.Create(MyPart, curve_item));
            }

            //////
            //Gestion des couleurs mapping
            Layer layer = doc.GetLayer("tube");
            Color col = Properties.Settings.Default.CB_colorText;
            // An existing "tube" layer is reused as it is. The color from settings is applied only
            // when the layer has to be created.
            if (layer == null) { layer = Layer.Create(doc, "tube", col); }


            //ON SEPARE EN 2 parties en fonction du menuband :

            List<IDocObject> list = new List<IDocObject>();
            // Receives the last body created; each body is also kept in its own part and
            // component.
            DesignBody d_body = null;

            //Binaire Non oui sur le balayage :
            if (InsertIPNBalayageComboBox.Command.Text == "Oui" || InsertIPNBalayageComboBox.Command.Text == "Yes")
            {

                // "Yes" mode: every selected curve joins a single path, and one solid is swept
                // along all of them. The cast cannot fail here because validation already required
                // design curves.
                foreach (IDesignCurve curve in selections)
                {
                    MyCurve.Add(curve.Shape);
                }
                Window.ActiveWindow.ActiveContext.Selection = null;

                //Création d'un repère
                Point point1 = MyCurve[0].StartPoint;
                // The frame origin is the start point of the first selected curve. Its normal is
                // the tangent at the start parameter for a circle, or the start-to-end direction
                // for a line, so the section is placed perpendicular to the path where the path
                // begins.
                Point point2 = MyCurve[0].EndPoint;

                Direction normal;
                if (MyCurve[0].Geometry is Circle)
                {
                    normal = MyCurve[0].Geometry.Evaluate(MyCurve[0].Bounds.Start).Tangent;
                }
                else
                {
                    SpaceClaim.Api.V22.Geometry.Line line = SpaceClaim.Api.V22.Geometry.Line.CreateThroughPoints(point1, point2);
                    normal = line.Direction;
                }
                Frame frame = Frame.Create(point1, normal);

                //Création de la part et du composant
                Part part = Part.Create(doc, nomSectionIPN);
                // A new part named after the section is created and placed in the main part as a
                // component. The classification, name and section properties are written on the
                // component's master part.
                var component = Component.Create(MyPart, part);

                CustomPartProperty.Create(component.Content.Master, "classification", "tube");
                CustomPartProperty.Create(component.Content.Master, "ProfilName", myIPN);
                CustomPartProperty.Create(component.Content.Master, "ProfilSection", nomSectionIPN);

                //Mapping et taille et orientation
                Matrix matrix = Matrix.CreateMapping(frame);
                //Liste des profils qui sera utilisée dans le sweep
                List<ITrimmedCurve> curveList = new List<ITrimmedCurve>();

                // CreateMapping(frame) moves the outline from the world XY plane at the origin
                // onto the frame. The shapes are read after the transform, so the profile and its
                // plane agree.
                foreach (DesignCurve curve in curves)
                {
                    curve.Transform(matrix);
                    curveList.Add(curve.Shape);
                }
                //Utilisation du profil pour le sweep
                Plane plane = Plane.Create(frame);//crée un plan
                Profile profile = new Profile(plane, curveList);//crée un profile avec les coordonnées du plan et les courbes intégrées dans curvelist
                // The sweep runs along MyCurve, which holds all selected curves in this mode, and
                // the body is placed in the new part on the "tube" layer.
                Body profileBody = SpaceClaim.Api.V22.Modeler.Body.SweepProfile(profile, MyCurve);
                d_body = DesignBody.Create(part, "solid", profileBody);
                d_body.Layer = layer;

                //retour à la position originale de la courbe
                foreach (DesignCurve curve in curves)
                {
                    // The inverse mapping puts the design curves back at the origin, the state
                    // every sweep expects before it applies its own mapping.
                    curve.Transform(matrix.Inverse);
                }
                //Attribution des composants à la liste
                list.Add(component);
            }

            //Encore un sweep mais qui utilise une var = nécessaire pour la réapparition des ports
            if (InsertIPNBalayageComboBox.Command.Text == "Non" || InsertIPNBalayageComboBox.Command.Text == "No")
            {
                // "No" mode: the whole selection is checked first. If any curve already carries
                // the marker color, a message is shown, the temporary outline is deleted and
                // nothing is swept.
                foreach (IDesignCurve curve in selections)
                {
                    if (curve.Master.GetColor(null) == Properties.Settings.Default.ComboBoxColorCurves)
                    {
                        MessageBox.Show(Properties.Resources.MessageProfilAppliqueText);
                        foreach (DesignCurve profil_curve in curves)
                        {
                            profil_curve.Delete();
                        }
                        return;
                    }
                }

                // Each selected curve is swept on its own and gets its own part and component.
                foreach (IDesignCurve curve in selections)
                {

                    // MyCurve is cleared so this sweep's path is only the current curve.
                    MyCurve.Clear(); MyCurve.Add(curve.Shape);
                    //Création d'un repère
                    Point point1 = MyCurve[0].StartPoint;
                    Point point2 = MyCurve[0].EndPoint;
                    CurveEvaluation evaluation = null;
                    Direction normal = Direction.Zero;
                    Color? selectedColor = curve.Master.GetColor(null);
                    Color curvesColor = Properties.Settings.Default.ComboBoxColorCurves;
                    if (selectedColor == curvesColor)
                    {
                        MessageBox.Show(Properties.Resources.MessageProfilAppliqueText);
                        foreach (DesignCurve profil_curve in curves)
                        {
                            profil_curve.Delete();
                        }
                        return;
                    }
                    else
                    {
                        // The curve is recolored with the marker color, so a later run of this
                        // command on the same curve is refused by the checks above.
                        curve.Master.SetColor(null, Properties.Settings.Default.ComboBoxColorCurves);
                    }
                    Window.ActiveWindow.ActiveContext.Selection = null;

                    // For a circle the frame origin and normal come from evaluating the curve at
                    // its start parameter. For a line they come from its start and end points,
                    // with the origin at the start point.
                    if (curve.Master.Shape.Geometry.GetType().Name == "Circle")
                    {
                        evaluation = curve.Shape.Geometry.Evaluate(curve.Shape.Bounds.Start);
                        point1 = evaluation.Point;
                        normal = evaluation.Tangent;
                    }
                    if (curve.Master.Shape.Geometry.GetType().Name == "Line")
                    {
                        point1 = MyCurve[0].StartPoint;
                        point2 = MyCurve[0].EndPoint;
                        SpaceClaim.Api.V22.Geometry.Line line = SpaceClaim.Api.V22.Geometry.Line.CreateThroughPoints(point1, point2);
                        normal = line.Direction;
                    }
                    Frame frame = Frame.Create(point1, normal);

                    //Création de la part et du composant
                    Part part = Part.Create(doc, nomSectionIPN);
                    var component = Component.Create(MyPart, part);
                    CustomPartProperty.Create(component.Content.Master, "classification", "tube");
                    CustomPartProperty.Create(component.Content.Master, "ProfilName", myIPN);
                    CustomPartProperty.Create(component.Content.Master, "ProfilSection", nomSectionIPN);

                    //Mapping et taille et orientation
                    Matrix matrix = Matrix.CreateMapping(frame);
                    //Liste des profils qui sera utilisée dans le sweep
                    List<ITrimmedCurve> curveList = new List<ITrimmedCurve>();

                    foreach (DesignCurve profil_curve in curves)
                    {
                        profil_curve.Transform(matrix);
                        curveList.Add(profil_curve.Shape);
                    }
                    //Utilisation du profil pour le sweep
                    Plane plane = Plane.Create(frame);//crée un plan
                    Profile profile = new Profile(plane, curveList);//crée un profile avec les coordonnées du plan et les courbes intégrées dans curvelist
                    Body profileBody = SpaceClaim.Api.V22.Modeler.Body.SweepProfile(profile, MyCurve);
                    d_body = DesignBody.Create(part, "solid", profileBody);
                    d_body.Layer = layer;

                    //Chaque face de l'I est définie comme pouvant se connecter
                    //attribue aux faces planes ayant 20 arêtes les attributs facetoconnect, profil et coupe
                    ICollection<DesignFace> faces = d_body.Faces;
                    // Only planar faces with exactly 20 edges get the attributes, which matches
                    // the 20-curve outline. All other faces are skipped.
                    foreach (IDesignFace face in faces)
                    {
                        if (face.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane" || ((face.Edges.Count == 20) == false))
                        {
                            continue;
                        }
                        else
                        {
                            // The attributes are stored as text on the master face, so they belong
                            // to the part definition and not to a single occurrence.
                            face.Master.SetTextAttribute("facetoconnect", "oui");
                            face.Master.SetTextAttribute("profil", "IPN");
                            face.Master.SetTextAttribute("coupe", "null");
                        }
                    }
                    //renvoie au point d'origine
                    foreach (DesignCurve profil_curve in curves)
                    {
                        // The curves must return to the origin before the next iteration, because
                        // each iteration applies its own mapping to their current position.
                        profil_curve.Transform(matrix.Inverse);
                    }

                    //Attribution des composants à la liste
                    list.Add(component);

                }
            }
            // This runs in both modes. If the sweep combo text is none of "Oui", "Yes", "Non" or
            // "No", neither branch runs, and the command only creates and then deletes the
            // outline, leaving an empty selection.
            foreach (DesignCurve curve_item in curves)
            {
                curve_item.Delete();
            }


            //Sélection et mise en lumière des composants
            Window.ActiveWindow.ActiveContext.Selection = list;
            // The originally selected path curves become the secondary selection, while the new
            // components become the primary selection.
            Window.ActiveWindow.ActiveContext.SecondarySelection = selections;
        }

        //Sélectionne toutes les parts sélectionnées
        static ICollection<IDocObject> SelectedDesignCurve
        {
            // Returns the entire active selection, not just curves, despite the property's type
            // name.
            get
            {
                Window window = Window.ActiveWindow;
                // With no active window this returns an empty array, which keeps OnUpdate from
                // failing and leaves the command disabled.
                return window != null ? window.ActiveContext.Selection : Array.Empty<IDesignCurve>();
            }
        }
        //sélectionne tous les composants sélectionnés
        static ICollection<IComponent> SelectedComp
        {
            get
            {
                Window window = Window.ActiveWindow;
                // GetSelection<IComponent>() returns only the selected objects that are
                // components, and an empty array is returned when there is no window.
                return window != null ? window.ActiveContext.GetSelection<IComponent>() : Array.Empty<IComponent>();
            }
        }
    }
}
