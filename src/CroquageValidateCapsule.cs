/*
 * Divides the single selected curve into CroquageNB pieces separated by CroquageNB+1 equal gaps.
 * There is a gap at each end, so pieces and gaps together span the whole curve. The gaps are kept
 * as red design curves. Each piece is created, replaced by a straight chord between its end
 * points, and then deleted. The original curve is hidden and the chords are left selected before
 * InsertSquareDraw runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.AddInLibrary.UI;
using DesignCurve = SpaceClaim.Api.V22.DesignCurve;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using System.Windows;
using SpaceClaim.AddInLibrary;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;

namespace SpaceClaim.Api.V22.Examples
{
    class CroquageValidateCapsule : CommandCapsule
    {
        public const string CommandName = "Weldments_v25r1.CroquageValidate";
        public CroquageValidateCapsule()
            : base(CommandName,
            Resources.ValidateText,
            Resources.Validate, // 4 the command icon 
            Resources.ValidateHint)
        {
        }
        protected override void OnUpdate(Command command)
        {
            // Enabled only while exactly one trimmed curve is selected, matching the single-curve
            // assumption below.
            command.IsEnabled = SpaceClaim.AddInLibrary.SpaceClaimExtensions.GetAllSelectedITrimmedCurves(Window.ActiveWindow).Count == 1;
        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            CroquageValidate();
        }
        private static void CroquageValidate()
        {
            Window window = Window.ActiveWindow;
            Document doc = window.Document;
            int CroquageNB = CroquageNBSpinBox.Value;

            #region Create
            Window w = Window.ActiveWindow;
            Part part = w.ActiveContext.ActivePart.Master;
            ICollection<IDocObject> selection = w.ActiveContext.Selection;
            List<IDocObject> lstAllCurveOutToolWeld = new List<IDocObject>();
            List<IDocObject> lstAllCurveToolWeld = new List<IDocObject>();
            List<IDocObject> lstCurveCroquagetoolWeld = new List<IDocObject>();
            List<ITrimmedCurve> _outerTrimmedCurve = new List<ITrimmedCurve>();
            foreach (IDocObject d in selection)
            {
                lstAllCurveToolWeld.Add(d);
            }
            // The first selected object must be a design curve; any other type gives null and the
            // next line throws.
            IDesignCurve designCurve_selected = lstAllCurveToolWeld[0] as IDesignCurve;//conversion de type pour changer la forme
            designCurve_selected.Master.SetVisibility(null, false);
            
            double parameter = 0;
            // TryParse leaves the gap at 0 on non-numeric text instead of throwing; the value is
            // then scaled by 0.001, so "2" gives 0.002.
            double cvsgmtGap; double.TryParse(CroquageGapTextBox.Command.Text, out cvsgmtGap); cvsgmtGap *= 0.001;
            var obj = SpaceClaim.AddInLibrary.SpaceClaimExtensions.GetAllSelectedITrimmedCurves(Window.ActiveWindow).ToArray();
            if (obj.Length != 1) Debug.Fail("Need exactly one curves");
            ITrimmedCurve itrimmedcurve = obj[0];
            // Gap expressed as a fraction of the curve's length: 0.002 on a length of 1.0 stays
            // 0.002.
            double cvsgmtGNB = cvsgmtGap / itrimmedcurve.Length;
            // Pieces share what the N+1 gaps leave: with N=4 and a gap of 0.002, (1 − 5×0.002)/4 =
            // 0.2475, and 4×0.2475 + 5×0.002 = 1; the span drops to zero or below once the gaps
            // alone cover the curve.
            double cvsgmtSNB = (1 - cvsgmtGNB * (CroquageNB + 1)) / CroquageNB;
            SpaceClaim.Api.V22.Geometry.Plane plane1 = itrimmedcurve as Plane;
            SpaceClaim.Api.V22.Geometry.Plane plane2 = itrimmedcurve.GetGeometry<Plane>();
            // One more gap than pieces, so both curve ends get a gap.
            foreach (int i in Enumerable.Range(1, CroquageNB+1))
            {
                // Each gap covers [p, p+gap], and p steps by span+gap; in the example the gaps
                // start at 0, 0.2495, 0.499, 0.7485 and 0.998, so the last ends exactly at 1.
                Interval IntervalCroquage1 = Interval.Create(itrimmedcurve.Bounds.GetParameter(parameter),itrimmedcurve.Bounds.GetParameter(parameter +cvsgmtGNB ));
                CurveSegment CroquageEmpl1 = CurveSegment.Create(itrimmedcurve.GetGeometry<SpaceClaim.Api.V22.Geometry.Curve>(), IntervalCroquage1);
                DesignCurve DCempl1 = DesignCurve.Create(part, CroquageEmpl1);
                // Gap curves are coloured red and stay in the part, since they go into no list and
                // are not deleted later.
                DCempl1.SetColor(null, Color.Red);
                parameter += cvsgmtSNB + cvsgmtGNB;
            }
            // Restarts from the curve start so the pieces interleave with the gaps just laid out.
            parameter = 0;
            foreach (int i in Enumerable.Range(1, CroquageNB))
            {
                // Each piece starts just after its leading gap: in the example 0.002–0.2495, then
                // 0.2515–0.499, and so on up to 0.998.
                Interval IntervalCroquage1 = Interval.Create(itrimmedcurve.Bounds.GetParameter(parameter+cvsgmtGNB ), itrimmedcurve.Bounds.GetParameter(parameter+cvsgmtSNB+cvsgmtGNB));
                CurveSegment CroquageEmpl1 = CurveSegment.Create(itrimmedcurve.GetGeometry<SpaceClaim.Api.V22.Geometry.Curve>(), IntervalCroquage1);
                DesignCurve DCempl1 = DesignCurve.Create(part, CroquageEmpl1);
                parameter += cvsgmtSNB+cvsgmtGNB;
                lstAllCurveOutToolWeld.Add(DCempl1);
            }
            foreach (int i in Enumerable.Range(0, lstAllCurveOutToolWeld.Count())) //contours
            {
                // The first two CurvePoint children of each piece become the chord's ends.
                CurvePoint[] _curvePoint = lstAllCurveOutToolWeld[i].GetChildren<CurvePoint>().ToArray();
                CurvePoint _curvePoint1 = _curvePoint[0];
                CurvePoint _curvePoint2 = _curvePoint[1];
                Point OutPoint1 = Point.Create(_curvePoint1.Position.X, _curvePoint1.Position.Y, _curvePoint1.Position.Z);
                Point OutPoint2 = Point.Create(_curvePoint2.Position.X, _curvePoint2.Position.Y, _curvePoint2.Position.Z);
                ITrimmedCurve _lineSegment = CurveSegment.Create(OutPoint1, OutPoint2);
                _outerTrimmedCurve.Add(_lineSegment);
                DesignCurve _designCurve = DesignCurve.Create(part, _lineSegment);
                lstCurveCroquagetoolWeld.Add(_designCurve);
            }                       
            // The curved pieces are deleted only after their end points have been copied into the
            // chords.
            foreach (SpaceClaim.Api.V22.DesignCurve a in lstAllCurveOutToolWeld)
            {
                a.Delete(); //effacer les petites courbes de contour
            }
            #endregion
            
            // Selecting the chords makes them the input of InsertSquareDraw.
            w.ActiveContext.Selection = lstCurveCroquagetoolWeld;
            Command.Execute("Weldments_v25r1.InsertSquareDraw");
        }
    }
}
