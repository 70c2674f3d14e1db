/*
 * When the licence check passes, this command switches the active window to a tool that only lets
 * design faces be picked. The tool's single guide button runs the validate command. Validate reads
 * the gap and thickness text commands as millimetres and takes the one selected planar face. On
 * that face's plane it draws a circle sized from the face's largest bounding-box extent minus the
 * gap, and extrudes it by the thickness into a new body in the main part. That body is then
 * selected, and a script moves it into a component.
 */
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Unsupported;
using System;
using System.Diagnostics;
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
  #region "Commandes EmboutRond"
  /// <summary>
  /// zone de saisie Epaisseur
  /// </summary>
  static class EmboutRondEpTextBox
  {
    /// <summary>
    /// The validate command reads this command's text as the thickness in millimetres.
    /// </summary>
    const string commandName = "Weldments_v25r1.EmboutRondEpTextBox";
    /// <summary>
    /// This is the initial thickness text. The validate command reads it as millimetres and
    /// converts it to metres.
    /// </summary>
    const string commandText = "2";
    public static void Initialize()
    {
      Command command = Command.Create(commandName);
      command.Text = commandText;
    }
    public static Command Command
    {
      get { return Command.GetCommand(commandName); }
    }
  }

  /// <summary>
  /// Commande Form Beam profil Emboutrond
  /// </summary>
  class EmboutRondCapsule : CommandCapsule
  {
    public const string CommandName = "Weldments_v25r1.EmboutRond";

    public EmboutRondCapsule()
        : base(CommandName, Properties.Resources.EmboutRondText, Properties.Resources.EmboutRond,
        Properties.Resources.EmboutRondHint)
    {
    }
    protected override void OnInitialize(Command command)
    {
      // Both text commands are created here, so they already exist when the validate step reads
      // their text. The button itself starts disabled until OnUpdate passes the licence check.
      command.IsEnabled = false;
      EmboutRondGapTextBox.Initialize();
      EmboutRondEpTextBox.Initialize();
    }
    protected override void OnUpdate(Command command)
    {
      // ******* SET PRODUCT DATA *********
      command.IsEnabled = false;
      // The command is disabled first and enabled only when the licence check or the trial check
      // returns 0. If the licensing library throws, the command stays disabled and the error code
      // and message are shown in a message box.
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
      window.SetTool(new EmboutRond());
    }

    private class EmboutRond : Tool
    {
      string type;

      public EmboutRond() : base(InteractionMode.Solid) { }

      public override string OptionsXml
      {
        get { return Properties.Resources.EmboutRondOptions; }
      }
      protected override void OnInitialize()
      {
        Reset();
        InitializeToolGuides();
      }
      protected override IDocObject AdjustSelection(IDocObject docObject)
      {
        // Only design faces can be picked. Anything else maps to null and is not selected.
        var faceDesign = docObject as IDesignFace;
        if (faceDesign != null)
          return docObject as IDesignFace;
        else
          return null;
      }
      protected override bool OnClickEvent(Point cursorPos, Geom.Line cursorRay)
      {
        // Returning false reports the click as not handled by this tool. The drag handler below
        // does the same.
        return false;
      }
      protected override bool OnDragEvent(Point cursorPos, Geom.Line cursorRay)
      {
        return false;
      }
      void InitializeToolGuides()
      {
        ToolGuideLayout layout = new ToolGuideLayout();
        // The single guide button runs EmboutRondValidateCapsule, which acts on the current
        // selection.
        layout.AddButton(Command.GetCommand(EmboutRondValidateCapsule.CommandName));
        SetToolGuideLayout(layout);
      }

      void Reset()
      {
        Rendering = null;
        StatusText = Properties.Resources.EmboutRondStatusText;
      }
      void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
      {

      }
    }
  }
  #endregion

  /// <summary>
  /// Commande form beam Emboutrond
  /// </summary>
  class EmboutRondValidateCapsule : CommandCapsule
  {
    public const string CommandName = "Weldments_v25r1.EmboutRondValidate";
    public EmboutRondValidateCapsule()
    : base(
    CommandName,
    Properties.Resources.InsertTubeProfilValidateText,
    Properties.Resources.Validate,
    Properties.Resources.InsertTubeProfilValidateHint)
    {
    }

    protected override void OnUpdate(Command command)
    {
      // The command is enabled only when exactly one design face is selected, which Selection[0]
      // in EmboutRondValidate relies on.
      command.IsEnabled = (Window.ActiveWindow != null && Window.ActiveWindow.GetAllSelectedIDesignFaces().Count == 1 );
    }
    protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
    {
      EmboutRondValidate();
    }

    private static void EmboutRondValidate()
    {
      Document doc = Window.ActiveWindow.Document;
      Window window = Window.ActiveWindow;
      Part partmaster = window.Document.MainPart;

      // All model edits are made inside one WriteBlock task named after this command.
      WriteBlock.ExecuteTask(CommandName, new Task(() =>
      {
        if (window == null)
          return;

        Part part = window.Document.MainPart;
        Debug.Assert(part != null, "part != null");

        double gap;
        double ep;
        // Commas become dots, so either decimal separator parses under the invariant culture:
        // "2,5" gives 2.5. If either text fails to parse, the task returns and nothing is built.
        if (!double.TryParse(Examples.EmboutRondGapTextBox.Command.Text.Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out gap) ||
            !double.TryParse(Examples.EmboutRondEpTextBox.Command.Text.Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out ep))
          return;
        // Entries are millimetres, and multiplying by 1e-3 gives metres, so a gap of 2 becomes
        // 0.002.
        gap = gap * 1.0E-3;
        ep = ep * 1.0E-3;

        Window win = Window.ActiveWindow;
        ICollection<IDocObject> CSelection = win.ActiveContext.Selection;
        List<IDocObject> Selection = new List<IDocObject>();

        foreach (IDocObject io in CSelection)
          if (io is IDesignFace)
            Selection.Add(io);

        IDesignFace face = Selection[0] as IDesignFace;

        Geom.Point point = face.Shape.GetBoundingBox(SpaceClaim.Api.V22.Geometry.Matrix.Identity).Center;
        Geom.PointUV pointUV = face.Shape.BoxUV.Center;
        List<double> SizeFace = new List<double>();
        SizeFace.Add(face.Shape.GetBoundingBox(SpaceClaim.Api.V22.Geometry.Matrix.Identity).Size.X);
        SizeFace.Add(face.Shape.GetBoundingBox(SpaceClaim.Api.V22.Geometry.Matrix.Identity).Size.Y);
        SizeFace.Add(face.Shape.GetBoundingBox(SpaceClaim.Api.V22.Geometry.Matrix.Identity).Size.Z);
        // Sorting and then reversing puts the extents in descending order, so r1 is the largest
        // side of the face's world bounding box. For a size of (0.1, 0.05, 0), r1 = 0.1.
        SizeFace.Sort();
        SizeFace.Reverse();
        double r1 = SizeFace[0];
        double r2 = SizeFace[1];
        Geom.Plane planeF = face.Shape.GetGeometry<Geom.Plane>();
        // Only planar faces produce a body. Any other face ends the task with no change.
        if (planeF == null)
          return;
        // The circle is centred at the middle of the face's UV box, with a radius of half the
        // largest extent minus the gap. An extent of 0.1 with a gap of 0.002 gives a radius of
        // 0.048.
        Geom.Profile profil = new Geom.CircleProfile(planeF, r1/2 - gap, pointUV, 0);

        Geom.ITrimmedSurface currentSurface = face.Shape as Geom.ITrimmedSurface;

        // When the trimmed surface is reversed, the extrusion distance is negated, so the
        // extrusion direction follows the face's orientation rather than the raw plane normal.
        bool isReverse = currentSurface.IsReversed;
        if (isReverse == false)
        {
          ep = ep;
        }
        if (isReverse == true)
        {
          ep = -ep;
        }
        
        Mod.Body tube = Mod.Body.ExtrudeProfile(profil,ep);
        DesignBody dBody = DesignBody.Create(part, Examples.Properties.Resources.EmboutSimpleText, tube);

        // The new body becomes the only selection because the script below acts on the active
        // selection.
        Selection.Clear();

        Selection.Add(dBody);
        Window.ActiveWindow.ActiveContext.Selection = Selection;

        #region transfert body dans composant
        // This runs a script statement that moves the actively selected bodies into a component.
        ScriptEnvironment environment = ScriptEnvironment.GetOrCreate(false);
        Boolean Q = environment.RunCommand("result = ComponentHelper.MoveBodiesToComponent(Selection.GetActive())");
        #endregion
      }
      ));
    }
  }
}
