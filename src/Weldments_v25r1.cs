/*
 * Registers a SpaceClaim add-in that puts a large set of weldment, profile, junction, gusset,
 * plate and bill-of-materials commands on the ribbon. It also registers an options page, two
 * selection handlers, several property displays, a file type and two sheet-metal form handlers.
 * The host reaches this code through the IExtensibility, ICommandExtensibility and
 * IRibbonExtensibility members. Initialize walks the shared capsules array and initializes each
 * command, then adds the other extensions. GetCustomUI returns one of two ribbon XML resources,
 * chosen by a user setting stored in Settings.Default. The nested selection handlers turn a single
 * selected bend or form into a wider selection of related siblings under the same parent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.LicensingCore;

using SpaceClaim.Api.V22.Examples.Properties;
using SCA = SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Unsupported;
using SpaceClaim.Api.V22.LicensingCore.Examples;


namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Add-in entry point. As an AddIn implementing the three extensibility interfaces, its
    /// Connect, Initialize and GetCustomUI are the only hooks through which the host loads the
    /// add-in, creates its commands and builds its ribbon. All of its state is the readonly
    /// capsules array. The nested handler classes keep no state between calls.
    /// </summary>
    public class Weldments_v25r1 : AddIn, IExtensibility, ICommandExtensibility, IRibbonExtensibility
    {
		
		#region Command definition
		/// <summary>
		/// Every command the add-in exposes, initialized in array order by Initialize. Plain
		/// CommandCapsule entries get only a command name and a display text taken from Resources;
		/// the "QtyText" entry uses the literal "Qty" instead. Several entries reuse the same
		/// resource text under different names, so two commands can show the same label. The
		/// derived capsule types carry their own behaviour, defined in their own classes. A capsule
		/// left out of this array is never initialized, so any ribbon element or code that refers
		/// to its command name has nothing to bind to. The names all start with "Weldments_v25r1.",
		/// and the ribbon XML and Connect refer to commands by these full names.
		/// </summary>
		readonly CommandCapsule[] capsules =
			{
				new CommandCapsule("Weldments_v25r1.RibbonTab", Resources.RibbonTabText),
                new CommandCapsule("Weldments_v25r1.RibbonBetaTab", Resources.RibbonBetaTabText),
                new CommandCapsule("Weldments_v25r1.DrawTab", Resources.DrawTabText),
                new CommandCapsule("Weldments_v25r1.EditTab", Resources.EditTabText),
                new CommandCapsule("Weldments_v25r1.JunctionTab", Resources.JunctionTabText),
                new CommandCapsule("Weldments_v25r1.ManualJunctionTab", Resources.ManualJunctionTabText),	
                new CommandCapsule("Weldments_v25r1.PartGroup", Resources.PartGroupText), 
                new CommandCapsule("Weldments_v25r1.CurvesGroup", Resources.CurvesGroupText), 
                new CommandCapsule("Weldments_v25r1.InsertProfilBalayage", Resources.InsertProfilBalayageText),
                new CommandCapsule("Weldments_v25r1.InsertSquareBalayage", Resources.InsertProfilBalayageText),
                new CommandCapsule("Weldments_v25r1.InsertSquareProfilGroupText", Resources.InsertSquareProfilGroupText),
                new CommandCapsule("Weldments_v25r1.InsertRectangleProfilGroupText", Resources.InsertRectangleProfilGroupText),
                new CommandCapsule("Weldments_v25r1.InsertIPEProfilGroupText", Resources.InsertIPEProfilGroupText),
                new CommandCapsule("Weldments_v25r1.InsertHEAProfilGroupText", Resources.InsertHEAProfilGroupText),
                new CommandCapsule("Weldments_v25r1.InsertHEBProfilGroupText", Resources.InsertHEBProfilGroupText),
                new CommandCapsule("Weldments_v25r1.InsertIPNProfilGroupText", Resources.InsertIPNProfilGroupText),
                new CommandCapsule("Weldments_v25r1.InsertUPNProfilGroupText", Resources.InsertUPNProfilGroupText),
                new CommandCapsule("Weldments_v25r1.InsertTubeProfilGroupText", Resources.InsertTubeProfilGroupText),
                new CommandCapsule("Weldments_v25r1.InsertCorniereProfilGroupText", Resources.InsertCorniereProfilGroupText),
                new CommandCapsule("Weldments_v25r1.InsertCorniereRectangleProfilGroupText", Resources.InsertCorniereRectangleProfilGroupText),
                new CommandCapsule("Weldments_v25r1.InsertTProfilGroupText", Resources.InsertTProfilGroupText),
                new CommandCapsule("Weldments_v25r1.InsertProfilConnectionText", Resources.InsertProfilConnectionText),
                new CommandCapsule("Weldments_v25r1.BalayageOk", Resources.BalayageOK),
                new CommandCapsule("Weldments_v25r1.BalayagePasOk", Resources.BalayagePasOK),
                new CommandCapsule("Weldments_v25r1.Layer", Resources.LayerText),
                new CommandCapsule("Weldments_v25r1.Divers", Resources.DiversText),
                new CommandCapsule("Weldments_v25r1.Suppress", Resources.SuppressText),
                new CommandCapsule("Weldments_v25r1.PlatineText", Resources.PlatineText),
                new CommandCapsule("Weldments_v25r1.PlatineLongueurText", Resources.LongueurText),
                new CommandCapsule("Weldments_v25r1.PlatineLargeurText", Resources.PlatineLargeurText),
                new CommandCapsule("Weldments_v25r1.PlatineHauteurText", Resources.PlatineHauteurText),
                new CommandCapsule("Weldments_v25r1.PlatineRayonText", Resources.PlatineRayonText),
                new CommandCapsule("Weldments_v25r1.PlatineHoleText", Resources.PlatineHoleText),
                new CommandCapsule("Weldments_v25r1.PlatineSettingsText", Resources.PlatineSettingsText),
                new CommandCapsule("Weldments_v25r1.PlatineDiametreText", Resources.PlatineDiametreText),
                new CommandCapsule("Weldments_v25r1.PlatineDistText", Resources.PlatineDistText),
                new CommandCapsule("Weldments_v25r1.PlatineDistanceText", Resources.PlatineDistanceText),
                new CommandCapsule("Weldments_v25r1.PlatineChanfreinText", Resources.PlatineChanfreinText),
                new CommandCapsule("Weldments_v25r1.PlatineChanfreinLongueurText", Resources.PlatineChanfreinLongueurText),
                new CommandCapsule("Weldments_v25r1.PlatineChanfreinLargeurText", Resources.PlatineChanfreinLargeurText),
                new CommandCapsule("Weldments_v25r1.PlatineChanfreinHauteurText", Resources.PlatineChanfreinHauteurText),
                new CommandCapsule("Weldments_v25r1.PlatineChanfreinDimensionText", Resources.PlatineChanfreinDimensionText),
                new CommandCapsule("Weldments_v25r1.PlatineCongeText", Resources.PlatineCongeText),
                new CommandCapsule("Weldments_v25r1.PlatineCongeLongueurText", Resources.PlatineCongeLongueurText),
                new CommandCapsule("Weldments_v25r1.PlatineCongeLargeurText", Resources.PlatineCongeLargeurText),
                new CommandCapsule("Weldments_v25r1.PlatineCongeHauteurText", Resources.PlatineCongeHauteurText),
                new CommandCapsule("Weldments_v25r1.PlatineCongeRayonText", Resources.PlatineCongeRayonText),
                new CommandCapsule("Weldments_v25r1.PlatineCongeDiameterText", Resources.PlatineCongeDiameterText),
                new CommandCapsule("Weldments_v25r1.OpenTab", Resources.OpenSTEPtabText),
                new CommandCapsule("Weldments_v25r1.MoveTab", Resources.MoveTabText),
                new CommandCapsule("Weldments_v25r1.GoussetLongueurText", Resources.GoussetLongueurText),
                new CommandCapsule("Weldments_v25r1.GoussetLongueur2Text", Resources.GoussetLongueur2Text ),  
                new CommandCapsule("Weldments_v25r1.GoussetEpText", Resources.GoussetEpText),
                new CommandCapsule("Weldments_v25r1.GoussetSimpleLongueurText", Resources.GoussetLongueurText),
                new CommandCapsule("Weldments_v25r1.GoussetSimpleLongueur2Text", Resources.GoussetLongueur2Text),  
                new CommandCapsule("Weldments_v25r1.GoussetSimpleEpText", Resources.GoussetEpText),
                new CommandCapsule("Weldments_v25r1.GoussetPlatLongueurText", Resources.GoussetPlatLongueurText),
                new CommandCapsule("Weldments_v25r1.GoussetPlatLongueur2Text", Resources.GoussetPlatLongueur2Text),
                new CommandCapsule("Weldments_v25r1.GoussetPlatEpText", Resources.GoussetPlatEpText),
                new CommandCapsule("Weldments_v25r1.GoussetPlatChanfreinText", Resources.GoussetPlatChanfreinText),
                new CommandCapsule("Weldments_v25r1.GoussetPlatRetourText", Resources.GoussetPlatRetourText),	
                new CommandCapsule("Weldments_v25r1.EmboutSimpleEpText", Resources.EmboutSimpleEpText),
                new CommandCapsule("Weldments_v25r1.EmboutSimpleGapText", Resources.EmboutSimpleGapText),
                new CommandCapsule("Weldments_v25r1.EmboutSimpleRoundText", Resources.EmboutSimpleRoundText ),
                new CommandCapsule("Weldments_v25r1.EmboutRondEpText", Resources.EmboutRondEpText),
                new CommandCapsule("Weldments_v25r1.EmboutRondGapText", Resources.EmboutRondGapText),	
                new CommandCapsule("Weldments_v25r1.TenonLongueurText", Resources.TenonLongueurText),
                new CommandCapsule("Weldments_v25r1.OrientationTab", Resources.OrientationTab),
                new CommandCapsule("Weldments_v25r1.ConnectionTab", Resources.ConnectionTab),
                new CommandCapsule("Weldments_v25r1.PlatineTab", Resources.PlatineTab),
                new CommandCapsule("Weldments_v25r1.BomTab", Resources.BomTabText),
                new CommandCapsule("Weldments_v25r1.checkBox1", Resources.checkBox1Text),
                new CommandCapsule("Weldments_v25r1.label1", Resources.label1Text),
                new CommandCapsule("Weldments_v25r1.label2", Resources.label2Text),
                new CommandCapsule("Weldments_v25r1.Width", Resources.WidthText),
                new CommandCapsule("Weldments_v25r1.Height", Resources.HeightText),
                new CommandCapsule("Weldments_v25r1.AddHole", Resources.AddHoleText),
                new CommandCapsule("Weldments_v25r1.PlatineDegazageText", Resources.PlatineDegazageText),
                new CommandCapsule("Weldments_v25r1.AddHoleDegazage", Resources.AddHoleDegazageText),
                new CommandCapsule("Weldments_v25r1.AddRound", Resources.AddRoundText),
                new CommandCapsule("Weldments_v25r1.BalayageCheckBoxText", Resources.BalayageCheckBoxText),
                new CommandCapsule("Weldments_v25r1.CroquageNB", Resources.CroquageNBText),
                new CommandCapsule("Weldments_v25r1.CroquageGap", Resources.CroquageGapText),
                new CommandCapsule("Weldments_v25r1.QtyText", "Qty"),
                new CommandCapsule("Weldments_v25r1.LongueurText", Resources.LongueurText),	
                new CommandCapsule("Weldments_v25r1.Gap", Resources.GapText),
                new OpenSTEPCapsule(),  
                new BreakStructureCapsule(), 
                new BreakStructureCCapsule(),
                new ClassifyScriptCapsule(),
                new MoveToLayerDiversCapsule(),
                new MoveToLayerSheetMetalCapsule(),
                new MoveToLayerTubeCapsule(),
                new MoveToLayer0Capsule(),
                new MoveAllToLayer0Capsule(),
                new CopyEdgesCapsule(),
                new LayerCurveCapsule(),
                new ProfilRemoveCurvesCapsule(), 
                new InsertCorniereSquareDrawCapsule(),
                new InsertCorniereSquareDrawValidateCapsule(),
                new InsertCorniereRectangleDrawCapsule(),
                new InsertCorniereRectangleDrawValidateCapsule(),
                new InsertSquareDrawCapsule(),
                new InsertSquareDrawValidateCapsule(),
                new InsertSquareDrawBalayageCapsule(),
                new InsertSquareDrawBalayageValidateCapsule(),
                new InsertRectangleDrawCapsule(),
                new InsertRectangleDrawValidateCapsule(),
                new InsertRectangleDrawBalayageCapsule(),
                new InsertRectangleDrawBalayageValidateCapsule(),
                new InsertHEADrawCapsule(),
                new InsertHEADrawValidateCapsule(),
                new InsertHEBDrawCapsule(),
                new InsertHEBDrawValidateCapsule(),
                new InsertIPEDrawCapsule(),
                new InsertIPNDrawCapsule(),
                new InsertIPNDrawValidateCapsule(),
                new InsertIPEDrawValidateCapsule(),
                new InsertUPNDrawCapsule(),
                new InsertUPNDrawValidateCapsule(),
                new InsertTubeDrawCapsule(),
                new InsertTubeDrawValidateCapsule(),
                new SuppressColorCapsule(),
                new ProfilConnectBodySelBiseauCapsule(),
                new ProfilConnectBodySelDroitCapsule(),
                new ProfilConnectBodySelDroitTCapsule(),
                new ProfilConnectUpToCapsule(),
                new ProfilBiseauTGCapsule(),
                new ProfilBiseauTGValidateCapsule(),
                new ProfilConnectBiseauBodyCapsule(),
                new ProfilConnectDroitBodyCapsule(),
                new ProfilConnectCoinBodyCapsule(),
                new ProfilConnectCCapsule(),
                new ProfilCutCapsule(),
                new GoussetCapsule(),
                new GoussetValidateCapsule(),
                new GoussetPlatCapsule(),
                new GoussetPlatValidateCapsule(),
                new GoussetSimpleCapsule(),
                new GoussetSimpleValidateCapsule(),
                new EmboutSimpleCapsule(),
                new EmboutSimpleValidateCapsule(),
                new BomAllCapsule(),
                new BomAllImportedCapsule(),
                new CreateTableQtyCapsule(),
                new ExportExcelSimpleCapsule(),
                new PanelProfilPersoCapsule(),
                new ProfilRotateDrawCapsule(),
                new ProfilConnectToolGuideCapsule(),
                new ProfilConnectToolGuideValidateCapsule(),
                new ProfilRotateCapsule(),
                new ProfilAlignCapsule(),
                new ProfilMoveCapsule(),
                new ProfilFaceAlignCapsule(),
                new ProfilIdentificationCapsule(),
                new ProfilNomenclatureBodyCapsule(),
                new ProfilNomenclaturePartCapsule(),
                new activationCapsule(),
                new CreateStructureCapsule(),
                new IdentifyCCapsule(),
                new IdentifyBodyCompCapsule(),  
                new IdentifyBodyCompV2Capsule(),  
                new IdentifyBodyCompScriptV3Capsule(),  
                new IdentifyBodyCompScriptV4Capsule(),
                new IdentifyBodyCompScriptV9Capsule(),  
                new IdentifyBodyCapsule(),
                new NomenclaturePartWeldmentCCapsule(),
                new NomenclaturePartWeldmentC_IdentificationCapsule(),
                new ProfilPlacementCentreCapsule(),
                new ProfilPlacementCentreBasCapsule(),
                new ProfilPlacementCentreHautCapsule(),
                new ProfilPlacementDroiteBasCapsule(),
                new ProfilPlacementDroiteCentreCapsule(),
                new ProfilPlacementDroiteHautCapsule(),
                new ProfilPlacementGaucheBasCapsule(),
                new ProfilPlacementGaucheCentreCapsule(),    
                new ProfilPlacementGaucheHautCapsule(), 
                new IdentifySameTubeCompCapsule(),  
                new IdentifySameTubeCompPlacementCapsule(),    
                new WeldmentQtyCapsule(), 
                new WeldmentQtySimpleCapsule(), 
                new DeleteCustomPropertiesCapsule(),
                new RemoveEmptyLayerCapsule(),
                new CreateTableQtyStructureCapsule(),
                new WeldmentQtyNameCapsule(),
                new WeldmentQtyPropCapsule(),
                new CreateStructureScriptCapsule(),
                new WeldmentQtySymCapsule(),
                new WeldmentQtySymBodyCapsule(),
                new WeldmentQtySymListeCapsule(),
                new PlatineCapsule(),
                new PlatineValidateCapsule(),
                new PlatineDimensionValidateCapsule(),
                new TenonTubeCapsule(),
                new TenonTubeValidateCapsule(),
                new formCapsule(),
                new InsertSquareProfilToolGuideCapsule(),
                new InsertSquareProfilToolGuideValidateCapsule(),
                new SheetMetalQty5Capsule(),
                new ProfilMoveComponentCapsule(),
                new InsertUPEDrawCapsule(),
                new InsertUPEDrawValidateCapsule(),
                new refreshCapsule(),
                new InsertWoodSquareDrawCapsule(),
                new InsertWoodSquareDrawValidateCapsule(),
                new InsertWoodRectangleDrawCapsule(),
                new InsertWoodRectangleDrawValidateCapsule(),
                new RapportTubeCapsule(),
                new InsertSquareDrawBendCapsule(),
                new InsertSquareDrawBendValidateCapsule(),
                new InsertSquareDrawBendBalayageCapsule(),
                new InsertSquareDrawBendBalayageValidateCapsule(),
                new InsertRectangleDrawPreviewCapsule(),
                new InsertRectangleDrawPreviewValidateCapsule(),
                new ProfilRotateDrawCompCapsule(),
                new EmboutRondCapsule(),
                new EmboutRondValidateCapsule(),
                new ProfilMoveTubeCapsule(),
                new ProfilPlacementTubeGaucheCapsule(),
                new ProfilPlacementTubeDroiteCapsule(),
                new ProfilPlacementTubeHautCapsule(),
                new ProfilPlacementTubeBasCapsule(),
                new ProfilPlacementTubeCentreCapsule(),
                new InsertTDrawCapsule(),
                new InsertTDrawValidateCapsule(),
                new DrawRectangleCapsule(),
                new DrawLineCapsule(),
                new DrawMode3DCapsule(),
                new DrawThreePointRectangleCapsule(),
                new PullCapsule(),
                new MoveCapsule(),
                new DrawMode3DCurvesCapsule(),
                new InsertTubeDrawBalayageCapsule(),
                new InsertTubeDrawBalayageValidateCapsule(),
                new LinkCenterFaceCapsule(),
                new CalculBodyQtySymDuplicateVertexTESTCapsule(),
                new SuppressColorCurvesCapsule(),
                new ProfilConnectBiseauBody1Capsule(),
                new ProfilConnectDroitBody1Capsule(),
                new ProfilConnectDroitBody2Capsule(),  
                new ProfilConnectDroitBody3Capsule(),
                new MonikerAttributeUpdateCapsule(),  
                new AttributeAddCapsule(),
                new AttributeGetCapsule(), 
                new TouchIntersectCapsule(),
                new JunctionMasterBiseauCapsule(),  
                new JunctionMasterDroitCapsule(),
                new JunctionTubeNullToDroitCapsule(),
                new JunctionTubeRondNullToDroitCapsule(),    
                new JunctionTubeDroitInverseCapsule(),
                new JunctionTubeDroitToBiseauCapsule(),
                new JunctionBiseauTaperFacesCapsule(), 
                new JunctionBiseauTaperFacesAngleCapsule(),
                new JunctionBiseauTaperFacesAngleUCapsule(),
                new JunctionBiseauTaperFacesAngleUmovedCapsule(),
                new JunctionBiseauToDroitTaperFacesCapsule(),    
                new JunctionTubeDroitToDroitCapsule(),
                new JunctionTubeRondDroitToDroitCapsule(),
                new JunctionTubeRondDroitToBiseauCapsule(),
                new JunctionBiseauToDroitTaperFacesHCapsule(),  
                new JunctionBiseauToDroitTaperFacesICapsule(),  
                new JunctionBiseauToDroitTaperFacesTCapsule(),  
                new JunctionBiseauToDroitTaperFacesUCapsule(),
                new JunctionTubeDroitConnectExtendCapsule(), 
                new JunctionTCapsule(),
                new AddJunctionTypeBiseauCapsule(),
                new AddJunctionTypeDroitCapsule(),
                new AddJunctionTypeNullCapsule(),
                new IdentifyProfilJunctionCapsule(),
                new BreakStructureCopyCapsule(), 
                new JunctionAttributesShowCapsule(), 
                new JunctionAttributesHideCapsule(),
                new JunctionAttributesDeleteCapsule(),
                new SelectCapsule(),
                new MoveCompFaceCapsule(),
                new ProfilRotateDrawBodyCapsule(),
                new ProfilRotateDrawBodySelFaceCapsule(),  
                new CalculQtyWithoutBreakCapsule(), 
                new ManualConnectEndFacesTubeRondDroitCapsule(), 
                new ManualConnectEndFacesDroitCapsule(),
                new TestUpToCapsule(),
                new TestUpToPlanCapsule(),
                new ProfilConnectBodySelDroitTubeCapsule(),
                new ExportHTMLCapsule(),
                new JunctionPiquageCapsule(),
                new JunctionPiquageDoneCapsule(),
                new JunctionPiquageOptionsCapsule(),
                new JunctionPiquageOptionsValidateCapsule(),
                new SubtractCapsule(),
                new TestPlanAxeCylindreCapsule(),
                new TestPlanAxeCylindreTransformCapsule(),
                new JunctionPiquageDone1Capsule(),
                new TestPlanAsmMasterCapsule(),
                new TestCopyBodyOtherCompCapsule(),
                new AddJunctionRefFaceCapsule(),
                new BreakStructureScriptCapsule(),
                new CroquageCapsule(),
                new CroquageValidateCapsule(),
                new Croquage1Capsule(),
                new Croquage1ValidateCapsule(),
                new Croquage2Capsule(),
                new Croquage2ValidateCapsule(),
                new DrawTestCapsule(),
                new ExportExcelCapsule(),
                new ExportExcelSimpleAllCapsule(),
                new InsertCorniereProfilCapsule(),
                new InsertCorniereProfilValidateCapsule(),
                new InsertCorniereRectangleProfilCapsule(),
                new InsertCorniereRectangleProfilValidateCapsule(),
                new InsertHEAProfilCapsule(),
                new InsertHEAProfilValidateCapsule(),
                new InsertHEBProfilCapsule(),
                new InsertHEBProfilValidateCapsule(),
                new InsertIPEProfilCapsule(),
                new InsertIPEProfilValidateCapsule(),
                new InsertIPNProfilCapsule(),
                new InsertIPNProfilValidateCapsule(),
                new InsertRectangleProfilCapsule(),
                new InsertRectangleProfilValidateCapsule(),
                new InsertSquareDrawProfilCapsule(),
                new InsertSquareDrawProfilValidateCapsule(),
                new InsertSquareProfilCapsule(),
                new InsertSquareProfilValidateCapsule(),
                new InsertSquareProfilSCDOCCapsule(),
                new InsertSquareProfilSCDOCValidateCapsule(),
                new InsertTubeProfilCapsule(),
                new InsertTubeProfilValidateCapsule(),
                new InsertUPNProfilCapsule(),
                new InsertUPNProfilValidateCapsule(),
                new JunctionBiseauTaperFacesAnglePlanMilieuCapsule(),
                new JunctionBiseauTaperFacesAngle_testCapsule(),
                new PlatineChanfreinCapsule(),
                new PlatineChanfreinValidateCapsule(),
                new PlatinePartCapsule(),
                new PlatinePartValidateCapsule(),
                new ProfilDecoupeCapsule(),
                new TestPlacementCapsule(),
                new USprofilCfichierTexteCapsule(),
                new USprofilCfichierTexteValidateCapsule(),
             };
		#endregion
		
        #region IExtensibility Members

        /// <summary>
        /// Called by the host when the add-in is loaded. It journals the two ribbon tab command
        /// names as auto-load entries, then reports success by returning true. Nothing in it can
        /// fail on its own, so it never returns false.
        /// </summary>
        public bool Connect()
        {
            // Records an auto-load entry for the main ribbon tab in the journal, with the manifest
            // text from Resources, so that a recorded journal replays with this add-in loaded.
            Unsupported.JournalMethods.RecordAutoLoadAddIn(
                "Weldments_v25r1.RibbonTab",
                Resources.AddInManifestInfo);

            #region
            // Same journal record for the beta tab. The two tab names must match the first two
            // entries of the capsules array.
            Unsupported.JournalMethods.RecordAutoLoadAddIn(
                "Weldments_v25r1.RibbonBetaTab",
                Resources.AddInManifestInfo);
            #endregion
            // Returning false here would tell the host that loading failed, so this must stay true
            // unless a real failure check is added above it.
            return true;
        }

        /// <summary>
        /// Nothing is registered that needs releasing, so the body is empty. Handlers added in
        /// Initialize are not removed here.
        /// </summary>
        public void Disconnect()
        {
        }

        /// <summary>
        /// Creates the commands and then hooks the add-in's other extensions into the application.
        /// Capsules are initialized before anything else, so every command exists by the time the
        /// options page, handlers and property displays are added.
        /// </summary>
        public void Initialize()
        {
            // Initializes each capsule in array order. If one capsule's Initialize throws, the
            // capsules after it and every registration below are skipped, because nothing here
            // catches the exception.
            foreach (CommandCapsule capsule in capsules)
                capsule.Initialize();

			// Adds the add-in's settings page to the application options dialog. The
			// Settings.Default values that GetCustomUI reads are presumably edited there.
			Application.AddOptionsPage(new WeldmentsOptionsPage());

            // Registers BendSelectionHandler, so that selecting an ICylindricalBend can offer the
            // extra "smaller or equal radius" selection it builds.
            SCA.Application.AddSelectionHandler<ICylindricalBend>(new Weldments_v25r1.BendSelectionHandler());
            // Registers FormSelectionHandler for sheet-metal forms, which offers "all forms of
            // same type".
            SCA.Application.AddSelectionHandler<ISheetMetalForm>(new Weldments_v25r1.FormSelectionHandler());

            // Builds a fixed set of seven property displays and registers each one with the
            // application. The array is created fresh on each call to Initialize.
            foreach (PropertyDisplay display in new PropertyDisplay[] { new AreaProperty(), new DiameterProperty(), new JunctionProperty(), new ProfilProperty(), new ProfilRotateProperty(), new JunctionListProperty(), new JunctionFaceToconnectProperty() })
                SCA.Application.AddPropertyDisplay(display);
            // Registers the open handler for the ".ban" file type. Its OpenFile body is empty, so
            // choosing such a file produces no geometry.
            SCA.Application.AddFileHandler(new Weldments_v25r1FileOpenHandler());
            // Registers the matching save handler for ".ban". Its SaveFile body is empty, so
            // nothing is written to the chosen path.
            SCA.Application.AddFileHandler(new Weldments_v25r1FileSaveHandler());
            // Adds the two sheet-metal form handlers. Each is a separate registration, in this
            // order.
            SCA.Application.AddSheetMetalFormHandler(new StarFormHandler());
            SCA.Application.AddSheetMetalFormHandler(new TemplateFormHandler());

        }

        /// <summary>
        /// Supplies the ribbon XML for the add-in, chosen by the checkBoxOldVersionTEXT user
        /// setting. When the setting equals false the current ribbon is returned; when it equals
        /// true the older ribbon is returned.
        /// </summary>
        public string GetCustomUI()
        {
            // Starts from the empty string, so if the setting matches neither branch below, an
            // empty ribbon definition is returned.
            string ribbonXml = "";
            // The two checks are separate ifs rather than if/else. At most one of them can match,
            // because one setting value cannot equal both false and true.
            if (Settings.Default.checkBoxOldVersionTEXT.Equals(false))
            {
                // Ribbon XML for the current layout. The command names it refers to must exist in
                // the capsules array.
                ribbonXml = Resources.Ribbon;
            }
            if (Settings.Default.checkBoxOldVersionTEXT.Equals(true))
            {
                // Ribbon XML for the older layout, used when the setting is true.
                ribbonXml = Resources.RibbonOld;
            }
            // The XML is read from Resources on every call, so a change to the setting takes
            // effect the next time the host asks for the ribbon.
            return ribbonXml;
        }
        #endregion

        /// <summary>
        /// Selection handler for cylindrical bends. It offers a single extra selection made of
        /// every sibling bend whose inner radius is at most that of the bend the user picked.
        /// </summary>
        private class BendSelectionHandler : SelectionHandler<ICylindricalBend>
        {
            #region Override

            /// <summary>
            /// Scans the children of the selected bend's parent and collects each ICylindricalBend
            /// whose InnerRadius compares at most equal to the selected one. It then wraps them in
            /// one labelled SelectionResult. It returns an empty array when nothing qualifies.
            /// </summary>
            public override ICollection<SelectionResult> CreateSelectionResults(
                ICylindricalBend selectedObject)
            {
                // The list is typed as IDocObject because SelectionResult.Create takes a
                // collection of document objects, not bends.
                List<IDocObject> smallerBends = new List<IDocObject>();
                // Only bends directly under the same parent are considered, so bends in other
                // bodies or components are never included.
                foreach (ICylindricalBend child in
                    selectedObject.Parent.GetChildren<ICylindricalBend>())
                {
                    // Accuracy.CompareLengths compares within the modeler's length tolerance, so
                    // radii that differ only by rounding count as equal and are included. For
                    // example, with siblings of inner radius 2, 5 and 8 mm and a selected bend of
                    // 5 mm, the comparisons give less, equal and greater. The 2 mm and 5 mm bends
                    // are added and the 8 mm one is not. The selected bend itself is included
                    // whenever it appears among its parent's children, since it compares equal to
                    // itself.
                    if (Accuracy.CompareLengths(
                        child.InnerRadius, selectedObject.InnerRadius) <= 0)
                        smallerBends.Add(child);
                }
                // If no sibling qualifies, an empty result array is returned, so the host shows no
                // extra selection option instead of an empty one.
                if (!smallerBends.Any())
                    return new SelectionResult[0];

                // Formats the selected radius in the active window's length units, so the label
                // matches the units the user is working in. This relies on an active window
                // existing when the handler runs.
                string radiusString = Window.ActiveWindow.Units.Length
                    .Format(selectedObject.InnerRadius);

                // The label embeds the formatted radius, for example "Bends smaller than or equal
                // to 5 mm" in a millimetre document.
                SelectionResult result = SelectionResult.Create(
                    $"Bends smaller than or equal to {radiusString}", smallerBends);

                // A single result is returned, so the user sees exactly one extra selection choice
                // from this handler.
                return new[] { result };
            }

            #endregion
        }

        /// <summary>
        /// Selection handler for sheet-metal forms. It offers the set of sibling forms that share
        /// the selected form's runtime type.
        /// </summary>
        private class FormSelectionHandler : SelectionHandler<ISheetMetalForm>
        {
            #region Override

            /// <summary>
            /// Collects every ISheetMetalForm child of the selected form's parent whose concrete
            /// .NET type equals the selected form's type, and returns them as one result.
            /// </summary>
            public override ICollection<SelectionResult> CreateSelectionResults
                (ISheetMetalForm selectedObject)
            {
                // Typed as IDocObject for the same reason as in the bend handler:
                // SelectionResult.Create takes document objects.
                List<IDocObject> sameType = new List<IDocObject>();
                // As with bends, only direct siblings under the same parent are scanned.
                foreach (ISheetMetalForm child in
                    selectedObject.Parent.GetChildren<ISheetMetalForm>())
                {
                    // The match is by exact runtime type via GetType, not by interface or by any
                    // form parameter. Two forms of the same class but with different sizes are
                    // both selected, and a subclass does not match its base class.
                    if (child.GetType() == selectedObject.GetType())
                        sameType.Add(child);
                }

                // Unlike the bend handler, there is no emptiness check here, so a result is
                // created even when sameType holds no items.
                SelectionResult result = SelectionResult
                    .Create("All forms of same type", sameType);

                // Always exactly one result, with the fixed label "All forms of same type".
                return new[] { result };
            }

            #endregion
        }
    }


    /// <summary>
    /// File-open handler for a file type described as "Banana Files". It is registered in
    /// Initialize alongside the save handler.
    /// </summary>
    internal class Weldments_v25r1FileOpenHandler : FileOpenHandler
    {
        /// <summary>
        /// Passes the description "Banana Files" and the extension strings "ban" and "banana" to
        /// the FileOpenHandler base, which uses them to build the open-dialog filter.
        /// </summary>
        public Weldments_v25r1FileOpenHandler()
            : base("Banana Files", "ban", "banana")
        {
        }

        /// <summary>
        /// Called by the host with the chosen path and target window. The body is empty, so the
        /// file is not read and the window is left unchanged.
        /// </summary>
        public override void OpenFile(string path, Window targetWindow)
        {
        }
    }

    /// <summary>
    /// File-save handler paired with the open handler, for the same "Banana Files" description.
    /// </summary>
    internal class Weldments_v25r1FileSaveHandler : FileSaveHandler
    {
        /// <summary>
        /// Registers the description with the single extension "ban". The open handler also accepts
        /// "banana", but saving offers only "ban".
        /// </summary>
        public Weldments_v25r1FileSaveHandler()
            : base("Banana Files", "ban")
        {
        }

        /// <summary>
        /// Called with the destination path when the user saves as this type. The body is empty, so
        /// no file is created or written at that path.
        /// </summary>
        public override void SaveFile(string path)
        {
        }
    }
}
