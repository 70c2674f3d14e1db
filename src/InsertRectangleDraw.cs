/*
 * When the licence check passes, this command gives the active window a tool for picking design
 * curves or components. The tool's guide button runs the validate step. Validate parses the
 * rectangle profile combo text as three millimetre values. From them it draws a rounded-rectangle
 * outline in the XY plane around the origin, plus an offset copy one wall thickness away. It maps
 * these section curves onto a frame at the start of the first picked curve, sweeps them along all
 * picked curves, and stores the body in a new part used by a new component. Last, it deletes the
 * helper curves and selects the component.
 */
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using SpaceClaim.AddInLibrary;
using Geom = SpaceClaim.Api.V22.Geometry;
using Mod = SpaceClaim.Api.V22.Modeler;
using Display = SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Examples.Properties;


namespace SpaceClaim.Api.V22.Examples
{
  /// <summary>
  /// Commande Form Beam profil carré
  /// </summary>
  class InsertRectangleDrawBalayageCapsule : CommandCapsule
  {
    public const string CommandName = "Weldments_v25r1.InsertRectangleDrawBalayage";

    public InsertRectangleDrawBalayageCapsule()
        : base(InsertRectangleDrawBalayageCapsule.CommandName, Properties.Resources.SweepText, Properties.Resources.Balayage,
        Properties.Resources.InsertDrawBalayageHint)
    {
    }
    protected override void OnInitialize(Command command)
    {
      // The command starts disabled. OnUpdate enables it only after the licence check.
      command.IsEnabled = false;
      
    }
    protected override void OnUpdate(Command command)
    {
      // ******* SET PRODUCT DATA *********
      command.IsEnabled = false;
      // The command is disabled first and enabled only when the licence check or the trial check
      // returns 0. A licensing exception shows its code and message and leaves the command
      // disabled.
      try
      {
        // Verify License
        Cryptlex.LexActivator.SetProductData(Properties.Resources.Data);
        Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);
        int licenseCheckResult = Cryptlex.LexActivator.IsLicenseGenuine();
        int licenseTrialResult = Cryptlex.LexActivator.IsTrialGenuine();

        if (licenseCheckResult == 0 || licenseTrialResult == 0)
        {
          string licenseCheckMessage = "License is activated: " + licenseCheckResult;
          command.IsEnabled = true; // Ok activé

        }
        else
        {
          string licenseCheckMessage = "License is not activated: " + licenseCheckResult;
          command.IsEnabled = false; // pas activé
        }
      }
      catch (Cryptlex.LexActivatorException ex)
      {
        string activationErrorMessage = "Error code: " + ex.Code + " Error message: " + ex.Message;
        MessageBox.Show(activationErrorMessage);
      }
    }
    protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
    {
      Window window = Window.ActiveWindow;
      if (window == null)
          return;
      window.SetTool(new InsertSquareDraw());
    }

    private class InsertSquareDraw : Tool
    {
      string type;

      public InsertSquareDraw(): base(InteractionMode.Solid) { }

      public override string OptionsXml
      {
        get { return Properties.Resources.InsertRectangleDrawOptions; }
      }
      protected override void OnInitialize()
      {
        Reset();
        InitializeToolGuides();
      }
      /// <summary>
      /// Reset draw
      /// </summary>
      private void Reset()
      {
        Rendering = null;
        // Picks are limited to design curves and components, and AdjustSelection narrows them
        // further.
        SelectionTypes = new Type[] { typeof(DesignCurve), typeof(IComponent) };
        StatusText = Properties.Resources.InsertDrawBalayageHint;
      }
      /// <summary>
      /// Select
      /// </summary>
      /// <param name="docObject"></param>
      /// <returns></returns>
      protected override IDocObject AdjustSelection(IDocObject docObject)
      {
        // Design curves are kept as picked. A component pick resolves to the component itself,
        // falling back to its ancestor component.
        var curveDesign = docObject as IDesignCurve;
        if (curveDesign != null)
          return docObject as IDesignCurve;

        var componentDesign = docObject as IComponent;
        if (componentDesign != null)
          return docObject as IComponent ?? docObject.GetAncestor<IComponent>();
        return null;
      }
      /// <summary>
      /// Select
      /// </summary>
      /// <param name="cursorPos"></param>
      /// <param name="cursorRay"></param>
      /// <returns></returns>
      protected override bool OnClickEvent(Point cursorPos, Geom.Line cursorRay)
      {
        return false;
      }
      /// <summary>
      /// Select
      /// </summary>
      /// <param name="cursorPos"></param>
      /// <param name="cursorRay"></param>
      /// <returns></returns>
      protected override bool OnDragEvent(Point cursorPos, Geom.Line cursorRay)
      {
        return false;
      }
      /// <summary>
      /// bouton
      /// </summary>
      void InitializeToolGuides()
      {
        ToolGuideLayout layout = new ToolGuideLayout();
        layout.AddButton(Command.GetCommand(InsertRectangleDrawBalayageValidateCapsule.CommandName));
        SetToolGuideLayout(layout);
      }
      void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
      {
        // This keeps type in step with the square profile combo while the tool is active.
        type = InsertSquareProfilComboBox.Command.Text;
      }

      protected override void OnEnable(bool enable)
      {

        // The handler is subscribed on enable and unsubscribed on disable, so it is attached only
        // while the tool is active. Removing it with a new delegate works because delegates to the
        // same method on the same instance compare equal.
        if (enable)
        {
          type = InsertSquareProfilComboBox.Command.Text;

          InsertSquareProfilComboBox.Command.TextChanged += new
            EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
        }
        else
        {
          InsertSquareProfilComboBox.Command.TextChanged -= new
            EventHandler<CommandTextChangedEventArgs>(typeCommand_TextChanged);
        }
      }
    }
  }
  /// <summary>
  /// Commande form beam
  /// </summary>
  class InsertRectangleDrawBalayageValidateCapsule : CommandCapsule
  {
    public const string CommandName = "Weldments_v25r1.InsertRectangleDrawBalayageValidate";
    public InsertRectangleDrawBalayageValidateCapsule()
    : base(
    CommandName,
    Properties.Resources.ValidateText,
    Properties.Resources.Validate,
    Properties.Resources.InsertRectangleDrawHint)
    {
    }

    protected override void OnUpdate(Command command)
    {
      Window window = Window.ActiveWindow;

      #region désactive bproche actif partage mpart
      // This only clears the checked state. The enabled state is not changed here.
      command.IsChecked = false;
      #endregion
    }
    protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
    {
      InsertSquareProfilValidate();
    }

    private static void InsertSquareProfilValidate()
    {
      Document doc = Window.ActiveWindow.Document;
      Window window = Window.ActiveWindow;
      Part partmaster = window.Document.MainPart;

      #region ---- enregistre la commande ----
      // The combo text is split on 'x' into the X extent, the Y extent and the wall offset, in
      // millimetres. double.Parse uses the current culture and throws on non-numeric parts, and
      // indexing throws when fewer than three parts exist.
      string text = InsertRectangleProfilComboBox.Command.Text;
      string type = Examples.Properties.Resources.TubeRectangleText + InsertRectangleProfilComboBox.Command.Text;
      string[] textArray = text.Split('x');

      var num1 = double.Parse(textArray[0])*1.0E-3;
      var num2 = double.Parse(textArray[1])*1.0E-3;
      var num3 = double.Parse(textArray[2])*1.0E-3;
      // The corner radius num4 is twice the wall. For "40x20x2", num1 = 0.04, num2 = 0.02, num3 =
      // 0.002 and num4 = 0.004.
      var num4 = double.Parse(textArray[2]) * 1.0E-3*2;

      #endregion


      // p01 to p04 are the corner arc centres, each inset by num4 from its corner. With the
      // example values, p01 = (0.016, 0.006, 0).
      Geom.Point p01 = Geom.Point.Create(+num1/2-num4, +num2/2-num4, 0);
      Geom.Point p02 = Geom.Point.Create(-num1/2+num4, +num2/2-num4, 0);
      Geom.Point p03 = Geom.Point.Create(-num1/2+num4, -num2/2+num4, 0);
      Geom.Point p04 = Geom.Point.Create(+num1/2 - num4, -num2/2+num4, 0);

      // pm01 to pm08 are the tangent points where the arcs meet the straight sides. With the
      // example values, pm01 = (0.02, 0.006, 0) on the right side and pm02 = (0.016, 0.01, 0) on
      // the top side.
      Geom.Point pm01 = Geom.Point.Create(+num1/2, +num2/2 - num4, 0);
      Geom.Point pm02 = Geom.Point.Create(+num1/2- num4, +num2/2, 0);
      Geom.Point pm03 = Geom.Point.Create(-num1/2+num4, +num2/2, 0);
      Geom.Point pm04 = Geom.Point.Create(-num1/2, +num2/2 - num4, 0);
      Geom.Point pm05 = Geom.Point.Create(-num1/2, -num2/2+num4, 0);
      Geom.Point pm06 = Geom.Point.Create(-num1/2+num4, -num2/2, 0);
      Geom.Point pm07 = Geom.Point.Create(+num1/2 - num4, -num2/2, 0);
      Geom.Point pm08 = Geom.Point.Create(+num1/2, -num2/2 + num4, 0);

      // Each arc turns about +Z from its start point to its end point, and each line starts where
      // the previous arc ends. This gives one closed counterclockwise loop: arc1, top edge, arc2,
      // left edge, arc3, bottom edge, arc4, right edge.
      Geom.ITrimmedCurve arc1 = Geom.CurveSegment.CreateArc(p01, pm01, pm02, Geom.Direction.DirZ);
      Geom.ITrimmedCurve Line2 = Geom.CurveSegment.Create(pm02, pm03);
      Geom.ITrimmedCurve arc2 = Geom.CurveSegment.CreateArc(p02, pm03, pm04, Geom.Direction.DirZ);
      Geom.ITrimmedCurve Line3 = Geom.CurveSegment.Create(pm04, pm05);
      Geom.ITrimmedCurve arc3 = Geom.CurveSegment.CreateArc(p03, pm05, pm06, Geom.Direction.DirZ);
      Geom.ITrimmedCurve Line4 = Geom.CurveSegment.Create(pm06, pm07);
      Geom.ITrimmedCurve arc4 = Geom.CurveSegment.CreateArc(p04, pm07, pm08, Geom.Direction.DirZ);
      Geom.ITrimmedCurve Line1 = Geom.CurveSegment.Create(pm08, pm01);

      ICollection<Geom.ITrimmedCurve> curveOnSection = new List<Geom.ITrimmedCurve>();
      curveOnSection.Add(arc1);
      curveOnSection.Add(Line2);
      curveOnSection.Add(arc2);
      curveOnSection.Add(Line3);
      curveOnSection.Add(arc3);
      curveOnSection.Add(Line4);
      curveOnSection.Add(arc4);
      curveOnSection.Add(Line1);

      List<DesignCurve> designcurveOnSection = new List<DesignCurve>();
      foreach (Geom.ITrimmedCurve item in curveOnSection)
      {
        // The outline becomes design curves in the main part, so it can later be moved onto the
        // path frame as objects.
        designcurveOnSection.Add(DesignCurve.Create(partmaster, item));
      }

      ICollection<Geom.ITrimmedCurve> offsetCurveOnSection = new List<Geom.ITrimmedCurve>();
      // Each outline curve is offset in the XY plane by the wall thickness. Offset may return
      // several curves, and all of them are added, so the list holds the outline followed by the
      // second loop.
      foreach (Geom.ITrimmedCurve item in curveOnSection)
      {
        offsetCurveOnSection = item.Offset(Geom.Plane.PlaneXY, -num3);
        foreach (Geom.ITrimmedCurve offsitem in offsetCurveOnSection)
        {
          designcurveOnSection.Add(DesignCurve.Create(partmaster, offsitem));
        }
      }

      #region Contourn du profil
      // The user's picked curves are read before the selection is cleared, and only design curves
      // give path shapes.
      ICollection<IDocObject> selectionCourbe = window.ActiveContext.Selection;

      Layer mylayer3 = doc.GetLayer("tube");
      Color color = Examples.Properties.Settings.Default.CB_colorText;

      // The "tube" layer is reused when it exists. Otherwise it is created in the colour from
      // settings.
      if (mylayer3 == null)
      {
        mylayer3 = Layer.Create(doc, "tube", color);
      }


      List<Geom.ITrimmedCurve> curveSelection = new List<Geom.ITrimmedCurve>();
      List<IDocObject> Selection = new List<IDocObject>();

      foreach (IDocObject selected in selectionCourbe)
      {
        var design = selected as IDesignCurve;
        if (design != null)
          curveSelection.Add(design.Shape);
      }
      // With no curve picked, the helper section curves are deleted and nothing is built.
      if (curveSelection.Count == 0)
      {
        foreach (var item in designcurveOnSection)
        {
          item.Delete();
        }
        return;
      }
      window.ActiveContext.Selection = null;
      #endregion

      #region Creation de la poutre

      // The frame sits at the start of the first picked curve, with its normal along the tangent
      // there. This places the section across the path where the sweep begins.
      var pointMatrix1 = curveSelection[0].StartPoint;
      var pointMatrix2 = curveSelection[0].EndPoint;
      Geom.Direction dirMatrix = curveSelection[0].Geometry.Evaluate(curveSelection[0].Bounds.Start).Tangent;
      Geom.Frame frameMatrix = Geom.Frame.Create(pointMatrix1, dirMatrix);

      #region Creation du composant
      Part newpart = Part.Create(doc, type);

      IComponent cmp = Component.Create(partmaster, newpart);
      #endregion

      #region Matrice
      // The mapping moves the section, drawn around the world origin in XY, onto that frame. The
      // transformed shapes form the profile on the frame's plane.
      Geom.Matrix matriceFrame = Geom.Matrix.CreateMapping(frameMatrix);
      List<Geom.ITrimmedCurve> designoffsitem2 = new List<Geom.ITrimmedCurve>();
      foreach (DesignCurve item in designcurveOnSection)
      {
        item.Transform(matriceFrame);
        designoffsitem2.Add(item.Shape);
      }
      #endregion

      #region Profil de cadre
      SpaceClaim.Api.V22.Geometry.Plane planeProfile = SpaceClaim.Api.V22.Geometry.Plane.Create(frameMatrix);
      Geom.Profile profilecurves = new Geom.Profile(planeProfile, designoffsitem2);
      #endregion

      // The profile is swept along all the picked curves. The body goes into the new part under
      // the new component and is put on the tube layer.
      var designCurveProfile = Mod.Body.SweepProfile(profilecurves, curveSelection);

      DesignBody bourmige = DesignBody.Create(newpart, "solid", designCurveProfile);
      bourmige.Layer = mylayer3;

      // The helper curves are mapped back with the inverse matrix and then deleted below, so the
      // main part keeps none of them.
      foreach (DesignCurve item in designcurveOnSection)
      {
        item.Transform(matriceFrame.Inverse);
      }
      #endregion
      
      Selection.Add(cmp);
      
      #region ---- Supprimme la courbe auxiliaire du profil ----
      foreach (var item in designcurveOnSection)
      {
        item.Delete();
      }
      #endregion

      // The new component becomes the selection, and the originally picked curves become the
      // secondary selection.
      window.ActiveContext.Selection = Selection;
      window.ActiveContext.SecondarySelection = selectionCourbe;
    }
  }
}
