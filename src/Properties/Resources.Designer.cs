namespace SpaceClaim.Api.V22.Examples.Properties {
    #pragma warning disable 1591
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SpaceClaim.Api.V22.Examples.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap activation {
            get {
                object obj = ResourceManager.GetObject("activation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string activationCommandHint {
            get {
                return ResourceManager.GetString("activationCommandHint", resourceCulture);
            }
        }
        
        internal static string activationCommandText {
            get {
                return ResourceManager.GetString("activationCommandText", resourceCulture);
            }
        }
        
        internal static string AddBiseauHint {
            get {
                return ResourceManager.GetString("AddBiseauHint", resourceCulture);
            }
        }
        
        internal static string AddDroitHint {
            get {
                return ResourceManager.GetString("AddDroitHint", resourceCulture);
            }
        }
        
        internal static string AddHoleDegazageText {
            get {
                return ResourceManager.GetString("AddHoleDegazageText", resourceCulture);
            }
        }
        
        internal static string AddHoleText {
            get {
                return ResourceManager.GetString("AddHoleText", resourceCulture);
            }
        }
        
        internal static string AddInManifestInfo {
            get {
                return ResourceManager.GetString("AddInManifestInfo", resourceCulture);
            }
        }
        
        internal static string AddNullHint {
            get {
                return ResourceManager.GetString("AddNullHint", resourceCulture);
            }
        }
        
        internal static string AddRoundText {
            get {
                return ResourceManager.GetString("AddRoundText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap AnimationToolImage {
            get {
                object obj = ResourceManager.GetObject("AnimationToolImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Balayage {
            get {
                object obj = ResourceManager.GetObject("Balayage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string balayage_rondHint {
            get {
                return ResourceManager.GetString("balayage_rondHint", resourceCulture);
            }
        }
        
        internal static string balayage_rondOptions {
            get {
                return ResourceManager.GetString("balayage_rondOptions", resourceCulture);
            }
        }
        
        internal static string balayage_rondText {
            get {
                return ResourceManager.GetString("balayage_rondText", resourceCulture);
            }
        }
        
        internal static string BalayageCheckBoxText {
            get {
                return ResourceManager.GetString("BalayageCheckBoxText", resourceCulture);
            }
        }
        
        internal static string BalayageOK {
            get {
                return ResourceManager.GetString("BalayageOK", resourceCulture);
            }
        }
        
        internal static string BalayagePasOK {
            get {
                return ResourceManager.GetString("BalayagePasOK", resourceCulture);
            }
        }
        
        internal static string BalayageText {
            get {
                return ResourceManager.GetString("BalayageText", resourceCulture);
            }
        }
        
        internal static string BiseauText {
            get {
                return ResourceManager.GetString("BiseauText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap BlobImage {
            get {
                object obj = ResourceManager.GetObject("BlobImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string BomAllHint {
            get {
                return ResourceManager.GetString("BomAllHint", resourceCulture);
            }
        }
        
        internal static string BomAllImportedHint {
            get {
                return ResourceManager.GetString("BomAllImportedHint", resourceCulture);
            }
        }
        
        internal static string BomAllImportedText {
            get {
                return ResourceManager.GetString("BomAllImportedText", resourceCulture);
            }
        }
        
        internal static string BomAllText {
            get {
                return ResourceManager.GetString("BomAllText", resourceCulture);
            }
        }
        
        internal static string BomTabText {
            get {
                return ResourceManager.GetString("BomTabText", resourceCulture);
            }
        }
        
        internal static string BreakStructureCHint {
            get {
                return ResourceManager.GetString("BreakStructureCHint", resourceCulture);
            }
        }
        
        internal static string BreakStructureCText {
            get {
                return ResourceManager.GetString("BreakStructureCText", resourceCulture);
            }
        }
        
        internal static string BreakStructureHint {
            get {
                return ResourceManager.GetString("BreakStructureHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap BreakStructureImage {
            get {
                object obj = ResourceManager.GetObject("BreakStructureImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string BreakStructureText {
            get {
                return ResourceManager.GetString("BreakStructureText", resourceCulture);
            }
        }
        
        internal static string CB_qty_nameText {
            get {
                return ResourceManager.GetString("CB_qty_nameText", resourceCulture);
            }
        }
        
        internal static string CenterBasText {
            get {
                return ResourceManager.GetString("CenterBasText", resourceCulture);
            }
        }
        
        internal static string CenterText {
            get {
                return ResourceManager.GetString("CenterText", resourceCulture);
            }
        }
        
        internal static string checkBox1Text {
            get {
                return ResourceManager.GetString("checkBox1Text", resourceCulture);
            }
        }
        
        internal static string checkBoxOldVersionText {
            get {
                return ResourceManager.GetString("checkBoxOldVersionText", resourceCulture);
            }
        }
        
        internal static string checkBoxPlatineNomenclatureText {
            get {
                return ResourceManager.GetString("checkBoxPlatineNomenclatureText", resourceCulture);
            }
        }
        
        internal static string checkBoxQtyPlateText {
            get {
                return ResourceManager.GetString("checkBoxQtyPlateText", resourceCulture);
            }
        }
        
        internal static string ClassifyHint {
            get {
                return ResourceManager.GetString("ClassifyHint", resourceCulture);
            }
        }
        
        internal static string ClassifySheetHint {
            get {
                return ResourceManager.GetString("ClassifySheetHint", resourceCulture);
            }
        }
        
        internal static string ClassifySheetText {
            get {
                return ResourceManager.GetString("ClassifySheetText", resourceCulture);
            }
        }
        
        internal static string ClassifyText {
            get {
                return ResourceManager.GetString("ClassifyText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ClassifyTube {
            get {
                object obj = ResourceManager.GetObject("ClassifyTube", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ClassifyTubeHint {
            get {
                return ResourceManager.GetString("ClassifyTubeHint", resourceCulture);
            }
        }
        
        internal static string ClassifyTubeText {
            get {
                return ResourceManager.GetString("ClassifyTubeText", resourceCulture);
            }
        }
        
        internal static string colorText {
            get {
                return ResourceManager.GetString("colorText", resourceCulture);
            }
        }
        
        internal static string ConnectionTab {
            get {
                return ResourceManager.GetString("ConnectionTab", resourceCulture);
            }
        }
        
        internal static string CopyComponentHint {
            get {
                return ResourceManager.GetString("CopyComponentHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap CopyComponentImage {
            get {
                object obj = ResourceManager.GetObject("CopyComponentImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CopyComponentText {
            get {
                return ResourceManager.GetString("CopyComponentText", resourceCulture);
            }
        }
        
        internal static string CopyEdgesHint {
            get {
                return ResourceManager.GetString("CopyEdgesHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap CopyEdgesImage {
            get {
                object obj = ResourceManager.GetObject("CopyEdgesImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CopyEdgesText {
            get {
                return ResourceManager.GetString("CopyEdgesText", resourceCulture);
            }
        }
        
        internal static string CorniereRectangleText {
            get {
                return ResourceManager.GetString("CorniereRectangleText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap CreateLayers {
            get {
                object obj = ResourceManager.GetObject("CreateLayers", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CreateStructureHint {
            get {
                return ResourceManager.GetString("CreateStructureHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap CreateStructureImage {
            get {
                object obj = ResourceManager.GetObject("CreateStructureImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CreateStructureScriptHint {
            get {
                return ResourceManager.GetString("CreateStructureScriptHint", resourceCulture);
            }
        }
        
        internal static string CreateStructureScriptText {
            get {
                return ResourceManager.GetString("CreateStructureScriptText", resourceCulture);
            }
        }
        
        internal static string CreateStructureText {
            get {
                return ResourceManager.GetString("CreateStructureText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap CreateTable {
            get {
                object obj = ResourceManager.GetObject("CreateTable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CreateTableHint {
            get {
                return ResourceManager.GetString("CreateTableHint", resourceCulture);
            }
        }
        
        internal static string CreateTableQtyHint {
            get {
                return ResourceManager.GetString("CreateTableQtyHint", resourceCulture);
            }
        }
        
        internal static string CreateTableQtyStructureHint {
            get {
                return ResourceManager.GetString("CreateTableQtyStructureHint", resourceCulture);
            }
        }
        
        internal static string CreateTableQtyStructureText {
            get {
                return ResourceManager.GetString("CreateTableQtyStructureText", resourceCulture);
            }
        }
        
        internal static string CreateTableQtyText {
            get {
                return ResourceManager.GetString("CreateTableQtyText", resourceCulture);
            }
        }
        
        internal static string CreateTableText {
            get {
                return ResourceManager.GetString("CreateTableText", resourceCulture);
            }
        }
        
        internal static string CroquageGapText {
            get {
                return ResourceManager.GetString("CroquageGapText", resourceCulture);
            }
        }
        
        internal static string CroquageHint {
            get {
                return ResourceManager.GetString("CroquageHint", resourceCulture);
            }
        }
        
        internal static string CroquageNBOptionsText {
            get {
                return ResourceManager.GetString("CroquageNBOptionsText", resourceCulture);
            }
        }
        
        internal static string CroquageNBText {
            get {
                return ResourceManager.GetString("CroquageNBText", resourceCulture);
            }
        }
        
        internal static string CroquageOptions {
            get {
                return ResourceManager.GetString("CroquageOptions", resourceCulture);
            }
        }
        
        internal static string CroquageText {
            get {
                return ResourceManager.GetString("CroquageText", resourceCulture);
            }
        }
        
        internal static string CroquageValidateHint {
            get {
                return ResourceManager.GetString("CroquageValidateHint", resourceCulture);
            }
        }
        
        internal static string CroquageValidateText {
            get {
                return ResourceManager.GetString("CroquageValidateText", resourceCulture);
            }
        }
        
        internal static string CurvesGroupText {
            get {
                return ResourceManager.GetString("CurvesGroupText", resourceCulture);
            }
        }
        
        internal static string CustomToolMiniToolbar {
            get {
                return ResourceManager.GetString("CustomToolMiniToolbar", resourceCulture);
            }
        }
        
        internal static string CustomToolOptions {
            get {
                return ResourceManager.GetString("CustomToolOptions", resourceCulture);
            }
        }
        
        internal static string Data {
            get {
                return ResourceManager.GetString("Data", resourceCulture);
            }
        }
        
        internal static string DeleteCustomPropertiesHint {
            get {
                return ResourceManager.GetString("DeleteCustomPropertiesHint", resourceCulture);
            }
        }
        
        internal static string DeleteCustomPropertiesText {
            get {
                return ResourceManager.GetString("DeleteCustomPropertiesText", resourceCulture);
            }
        }
        
        internal static string DiversText {
            get {
                return ResourceManager.GetString("DiversText", resourceCulture);
            }
        }
        
        internal static string DrawCenterRectangleText {
            get {
                return ResourceManager.GetString("DrawCenterRectangleText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap DrawLine {
            get {
                object obj = ResourceManager.GetObject("DrawLine", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DrawLineHint {
            get {
                return ResourceManager.GetString("DrawLineHint", resourceCulture);
            }
        }
        
        internal static string DrawLineText {
            get {
                return ResourceManager.GetString("DrawLineText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap DrawMode3D {
            get {
                object obj = ResourceManager.GetObject("DrawMode3D", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DrawMode3DCurvesText {
            get {
                return ResourceManager.GetString("DrawMode3DCurvesText", resourceCulture);
            }
        }
        
        internal static string DrawMode3DHint {
            get {
                return ResourceManager.GetString("DrawMode3DHint", resourceCulture);
            }
        }
        
        internal static string DrawMode3DText {
            get {
                return ResourceManager.GetString("DrawMode3DText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap DrawRectangle {
            get {
                object obj = ResourceManager.GetObject("DrawRectangle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DrawRectangle3Points {
            get {
                object obj = ResourceManager.GetObject("DrawRectangle3Points", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DrawRectangleHint {
            get {
                return ResourceManager.GetString("DrawRectangleHint", resourceCulture);
            }
        }
        
        internal static string DrawRectangleText {
            get {
                return ResourceManager.GetString("DrawRectangleText", resourceCulture);
            }
        }
        
        internal static string DrawTabText {
            get {
                return ResourceManager.GetString("DrawTabText", resourceCulture);
            }
        }
        
        internal static string DrawThreePointRectangleText {
            get {
                return ResourceManager.GetString("DrawThreePointRectangleText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap DumpObjectImage {
            get {
                object obj = ResourceManager.GetObject("DumpObjectImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string EditTabText {
            get {
                return ResourceManager.GetString("EditTabText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Embout {
            get {
                object obj = ResourceManager.GetObject("Embout", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap EmboutRond {
            get {
                object obj = ResourceManager.GetObject("EmboutRond", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string EmboutRondEpText {
            get {
                return ResourceManager.GetString("EmboutRondEpText", resourceCulture);
            }
        }
        
        internal static string EmboutRondGapText {
            get {
                return ResourceManager.GetString("EmboutRondGapText", resourceCulture);
            }
        }
        
        internal static string EmboutRondHint {
            get {
                return ResourceManager.GetString("EmboutRondHint", resourceCulture);
            }
        }
        
        internal static string EmboutRondOptions {
            get {
                return ResourceManager.GetString("EmboutRondOptions", resourceCulture);
            }
        }
        
        internal static string EmboutRondStatusText {
            get {
                return ResourceManager.GetString("EmboutRondStatusText", resourceCulture);
            }
        }
        
        internal static string EmboutRondText {
            get {
                return ResourceManager.GetString("EmboutRondText", resourceCulture);
            }
        }
        
        internal static string EmboutSimpleEpText {
            get {
                return ResourceManager.GetString("EmboutSimpleEpText", resourceCulture);
            }
        }
        
        internal static string EmboutSimpleGapText {
            get {
                return ResourceManager.GetString("EmboutSimpleGapText", resourceCulture);
            }
        }
        
        internal static string EmboutSimpleHint {
            get {
                return ResourceManager.GetString("EmboutSimpleHint", resourceCulture);
            }
        }
        
        internal static string EmboutSimpleOptions {
            get {
                return ResourceManager.GetString("EmboutSimpleOptions", resourceCulture);
            }
        }
        
        internal static string EmboutSimpleRoundText {
            get {
                return ResourceManager.GetString("EmboutSimpleRoundText", resourceCulture);
            }
        }
        
        internal static string EmboutSimpleStatusText {
            get {
                return ResourceManager.GetString("EmboutSimpleStatusText", resourceCulture);
            }
        }
        
        internal static string EmboutSimpleText {
            get {
                return ResourceManager.GetString("EmboutSimpleText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Excel {
            get {
                object obj = ResourceManager.GetObject("Excel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ExportExcelHint {
            get {
                return ResourceManager.GetString("ExportExcelHint", resourceCulture);
            }
        }
        
        internal static string ExportExcelText {
            get {
                return ResourceManager.GetString("ExportExcelText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ExportImage {
            get {
                object obj = ResourceManager.GetObject("ExportImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FindMatchingFacesImage {
            get {
                object obj = ResourceManager.GetObject("FindMatchingFacesImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string GapText {
            get {
                return ResourceManager.GetString("GapText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Gousset {
            get {
                object obj = ResourceManager.GetObject("Gousset", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string GoussetEpText {
            get {
                return ResourceManager.GetString("GoussetEpText", resourceCulture);
            }
        }
        
        internal static string GoussetHint {
            get {
                return ResourceManager.GetString("GoussetHint", resourceCulture);
            }
        }
        
        internal static string GoussetLongueur2Text {
            get {
                return ResourceManager.GetString("GoussetLongueur2Text", resourceCulture);
            }
        }
        
        internal static string GoussetLongueurText {
            get {
                return ResourceManager.GetString("GoussetLongueurText", resourceCulture);
            }
        }
        
        internal static string GoussetOptions {
            get {
                return ResourceManager.GetString("GoussetOptions", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap GoussetPlat {
            get {
                object obj = ResourceManager.GetObject("GoussetPlat", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string GoussetPlatChanfreinText {
            get {
                return ResourceManager.GetString("GoussetPlatChanfreinText", resourceCulture);
            }
        }
        
        internal static string GoussetPlatEpText {
            get {
                return ResourceManager.GetString("GoussetPlatEpText", resourceCulture);
            }
        }
        
        internal static string GoussetPlatHint {
            get {
                return ResourceManager.GetString("GoussetPlatHint", resourceCulture);
            }
        }
        
        internal static string GoussetPlatLongueur2Text {
            get {
                return ResourceManager.GetString("GoussetPlatLongueur2Text", resourceCulture);
            }
        }
        
        internal static string GoussetPlatLongueurText {
            get {
                return ResourceManager.GetString("GoussetPlatLongueurText", resourceCulture);
            }
        }
        
        internal static string GoussetPlatOptions {
            get {
                return ResourceManager.GetString("GoussetPlatOptions", resourceCulture);
            }
        }
        
        internal static string GoussetPlatRetourText {
            get {
                return ResourceManager.GetString("GoussetPlatRetourText", resourceCulture);
            }
        }
        
        internal static string GoussetPlatText {
            get {
                return ResourceManager.GetString("GoussetPlatText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap GoussetSimple {
            get {
                object obj = ResourceManager.GetObject("GoussetSimple", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string GoussetSimpleHint {
            get {
                return ResourceManager.GetString("GoussetSimpleHint", resourceCulture);
            }
        }
        
        internal static string GoussetSimpleOptions {
            get {
                return ResourceManager.GetString("GoussetSimpleOptions", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap GoussetSimpleSmall {
            get {
                object obj = ResourceManager.GetObject("GoussetSimpleSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string GoussetSimpleText {
            get {
                return ResourceManager.GetString("GoussetSimpleText", resourceCulture);
            }
        }
        
        internal static string GoussetText {
            get {
                return ResourceManager.GetString("GoussetText", resourceCulture);
            }
        }
        
        internal static string GoussetValidateHint {
            get {
                return ResourceManager.GetString("GoussetValidateHint", resourceCulture);
            }
        }
        
        internal static string GoussetValidateText {
            get {
                return ResourceManager.GetString("GoussetValidateText", resourceCulture);
            }
        }
        
        internal static string groupBoxGeneralText {
            get {
                return ResourceManager.GetString("groupBoxGeneralText", resourceCulture);
            }
        }
        
        internal static string GussetSimpleStatusText {
            get {
                return ResourceManager.GetString("GussetSimpleStatusText", resourceCulture);
            }
        }
        
        internal static string GussetStatusText {
            get {
                return ResourceManager.GetString("GussetStatusText", resourceCulture);
            }
        }
        
        internal static string HeightText {
            get {
                return ResourceManager.GetString("HeightText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap identification {
            get {
                object obj = ResourceManager.GetObject("identification", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Identify {
            get {
                object obj = ResourceManager.GetObject("Identify", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IdentifyBody {
            get {
                object obj = ResourceManager.GetObject("IdentifyBody", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string IdentifyBodyCompHint {
            get {
                return ResourceManager.GetString("IdentifyBodyCompHint", resourceCulture);
            }
        }
        
        internal static string IdentifyBodyCompScriptV3Hint {
            get {
                return ResourceManager.GetString("IdentifyBodyCompScriptV3Hint", resourceCulture);
            }
        }
        
        internal static string IdentifyBodyCompScriptV3Text {
            get {
                return ResourceManager.GetString("IdentifyBodyCompScriptV3Text", resourceCulture);
            }
        }
        
        internal static string IdentifyBodyCompScriptV4Hint {
            get {
                return ResourceManager.GetString("IdentifyBodyCompScriptV4Hint", resourceCulture);
            }
        }
        
        internal static string IdentifyBodyCompScriptV4Text {
            get {
                return ResourceManager.GetString("IdentifyBodyCompScriptV4Text", resourceCulture);
            }
        }
        
        internal static string IdentifyBodyCompScriptV9Hint {
            get {
                return ResourceManager.GetString("IdentifyBodyCompScriptV9Hint", resourceCulture);
            }
        }
        
        internal static string IdentifyBodyCompScriptV9Text {
            get {
                return ResourceManager.GetString("IdentifyBodyCompScriptV9Text", resourceCulture);
            }
        }
        
        internal static string IdentifyBodyCompText {
            get {
                return ResourceManager.GetString("IdentifyBodyCompText", resourceCulture);
            }
        }
        
        internal static string IdentifyBodyCompV2Hint {
            get {
                return ResourceManager.GetString("IdentifyBodyCompV2Hint", resourceCulture);
            }
        }
        
        internal static string IdentifyBodyCompV2Text {
            get {
                return ResourceManager.GetString("IdentifyBodyCompV2Text", resourceCulture);
            }
        }
        
        internal static string IdentifyBodyCompV3Hint {
            get {
                return ResourceManager.GetString("IdentifyBodyCompV3Hint", resourceCulture);
            }
        }
        
        internal static string IdentifyBodyCompV3Text {
            get {
                return ResourceManager.GetString("IdentifyBodyCompV3Text", resourceCulture);
            }
        }
        
        internal static string IdentifyBodyHint {
            get {
                return ResourceManager.GetString("IdentifyBodyHint", resourceCulture);
            }
        }
        
        internal static string IdentifyBodyText {
            get {
                return ResourceManager.GetString("IdentifyBodyText", resourceCulture);
            }
        }
        
        internal static string IdentifyCHint {
            get {
                return ResourceManager.GetString("IdentifyCHint", resourceCulture);
            }
        }
        
        internal static string IdentifyCText {
            get {
                return ResourceManager.GetString("IdentifyCText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImportBodyImage {
            get {
                object obj = ResourceManager.GetObject("ImportBodyImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string InsertCorniereProfilGroupText {
            get {
                return ResourceManager.GetString("InsertCorniereProfilGroupText", resourceCulture);
            }
        }
        
        internal static string InsertCorniereProfilHint {
            get {
                return ResourceManager.GetString("InsertCorniereProfilHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap InsertCorniereProfilImage {
            get {
                object obj = ResourceManager.GetObject("InsertCorniereProfilImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string InsertCorniereProfilOptions {
            get {
                return ResourceManager.GetString("InsertCorniereProfilOptions", resourceCulture);
            }
        }
        
        internal static string InsertCorniereProfilText {
            get {
                return ResourceManager.GetString("InsertCorniereProfilText", resourceCulture);
            }
        }
        
        internal static string InsertCorniereProfilValidateHint {
            get {
                return ResourceManager.GetString("InsertCorniereProfilValidateHint", resourceCulture);
            }
        }
        
        internal static string InsertCorniereProfilValidateText {
            get {
                return ResourceManager.GetString("InsertCorniereProfilValidateText", resourceCulture);
            }
        }
        
        internal static string InsertCorniereRectangleDrawHint {
            get {
                return ResourceManager.GetString("InsertCorniereRectangleDrawHint", resourceCulture);
            }
        }
        
        internal static string InsertCorniereRectangleDrawText {
            get {
                return ResourceManager.GetString("InsertCorniereRectangleDrawText", resourceCulture);
            }
        }
        
        internal static string InsertCorniereRectangleProfilGroupText {
            get {
                return ResourceManager.GetString("InsertCorniereRectangleProfilGroupText", resourceCulture);
            }
        }
        
        internal static string InsertCorniereRectangleProfilHint {
            get {
                return ResourceManager.GetString("InsertCorniereRectangleProfilHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap InsertCorniereRectangleProfilImage {
            get {
                object obj = ResourceManager.GetObject("InsertCorniereRectangleProfilImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string InsertCorniereRectangleProfilOptions {
            get {
                return ResourceManager.GetString("InsertCorniereRectangleProfilOptions", resourceCulture);
            }
        }
        
        internal static string InsertCorniereRectangleProfilText {
            get {
                return ResourceManager.GetString("InsertCorniereRectangleProfilText", resourceCulture);
            }
        }
        
        internal static string InsertCorniereRectangleProfilValidateHint {
            get {
                return ResourceManager.GetString("InsertCorniereRectangleProfilValidateHint", resourceCulture);
            }
        }
        
        internal static string InsertCorniereRectangleProfilValidateText {
            get {
                return ResourceManager.GetString("InsertCorniereRectangleProfilValidateText", resourceCulture);
            }
        }
        
        internal static string InsertCorniereSquareDrawHint {
            get {
                return ResourceManager.GetString("InsertCorniereSquareDrawHint", resourceCulture);
            }
        }
        
        internal static string InsertCorniereSquareDrawText {
            get {
                return ResourceManager.GetString("InsertCorniereSquareDrawText", resourceCulture);
            }
        }
        
        internal static string InsertDrawBalayageHint {
            get {
                return ResourceManager.GetString("InsertDrawBalayageHint", resourceCulture);
            }
        }
        
        internal static string InsertHEADrawHint {
            get {
                return ResourceManager.GetString("InsertHEADrawHint", resourceCulture);
            }
        }
        
        internal static string InsertHEADrawText {
            get {
                return ResourceManager.GetString("InsertHEADrawText", resourceCulture);
            }
        }
        
        internal static string InsertHEAProfilGroupText {
            get {
                return ResourceManager.GetString("InsertHEAProfilGroupText", resourceCulture);
            }
        }
        
        internal static string InsertHEAProfilHint {
            get {
                return ResourceManager.GetString("InsertHEAProfilHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap InsertHEAProfilImage {
            get {
                object obj = ResourceManager.GetObject("InsertHEAProfilImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string InsertHEAProfilOptions {
            get {
                return ResourceManager.GetString("InsertHEAProfilOptions", resourceCulture);
            }
        }
        
        internal static string InsertHEAProfilText {
            get {
                return ResourceManager.GetString("InsertHEAProfilText", resourceCulture);
            }
        }
        
        internal static string InsertHEAProfilValidateHint {
            get {
                return ResourceManager.GetString("InsertHEAProfilValidateHint", resourceCulture);
            }
        }
        
        internal static string InsertHEAProfilValidateText {
            get {
                return ResourceManager.GetString("InsertHEAProfilValidateText", resourceCulture);
            }
        }
        
        internal static string InsertHEBDrawHint {
            get {
                return ResourceManager.GetString("InsertHEBDrawHint", resourceCulture);
            }
        }
        
        internal static string InsertHEBDrawText {
            get {
                return ResourceManager.GetString("InsertHEBDrawText", resourceCulture);
            }
        }
        
        internal static string InsertHEBProfilGroupText {
            get {
                return ResourceManager.GetString("InsertHEBProfilGroupText", resourceCulture);
            }
        }
        
        internal static string InsertHEBProfilHint {
            get {
                return ResourceManager.GetString("InsertHEBProfilHint", resourceCulture);
            }
        }
        
        internal static string InsertHEBProfilOptions {
            get {
                return ResourceManager.GetString("InsertHEBProfilOptions", resourceCulture);
            }
        }
        
        internal static string InsertHEBProfilText {
            get {
                return ResourceManager.GetString("InsertHEBProfilText", resourceCulture);
            }
        }
        
        internal static string InsertHEBProfilValidateHint {
            get {
                return ResourceManager.GetString("InsertHEBProfilValidateHint", resourceCulture);
            }
        }
        
        internal static string InsertHEBProfilValidateText {
            get {
                return ResourceManager.GetString("InsertHEBProfilValidateText", resourceCulture);
            }
        }
        
        internal static string InsertIPEDrawHint {
            get {
                return ResourceManager.GetString("InsertIPEDrawHint", resourceCulture);
            }
        }
        
        internal static string InsertIPEDrawText {
            get {
                return ResourceManager.GetString("InsertIPEDrawText", resourceCulture);
            }
        }
        
        internal static string InsertIPEProfilGroupText {
            get {
                return ResourceManager.GetString("InsertIPEProfilGroupText", resourceCulture);
            }
        }
        
        internal static string InsertIPEProfilHint {
            get {
                return ResourceManager.GetString("InsertIPEProfilHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap InsertIPEProfilImage {
            get {
                object obj = ResourceManager.GetObject("InsertIPEProfilImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string InsertIPEProfilOptions {
            get {
                return ResourceManager.GetString("InsertIPEProfilOptions", resourceCulture);
            }
        }
        
        internal static string InsertIPEProfilText {
            get {
                return ResourceManager.GetString("InsertIPEProfilText", resourceCulture);
            }
        }
        
        internal static string InsertIPEProfilValidateHint {
            get {
                return ResourceManager.GetString("InsertIPEProfilValidateHint", resourceCulture);
            }
        }
        
        internal static string InsertIPEProfilValidateText {
            get {
                return ResourceManager.GetString("InsertIPEProfilValidateText", resourceCulture);
            }
        }
        
        internal static string InsertIPNDrawHint {
            get {
                return ResourceManager.GetString("InsertIPNDrawHint", resourceCulture);
            }
        }
        
        internal static string InsertIPNDrawText {
            get {
                return ResourceManager.GetString("InsertIPNDrawText", resourceCulture);
            }
        }
        
        internal static string InsertIPNProfilGroupText {
            get {
                return ResourceManager.GetString("InsertIPNProfilGroupText", resourceCulture);
            }
        }
        
        internal static string InsertIPNProfilHint {
            get {
                return ResourceManager.GetString("InsertIPNProfilHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap InsertIPNProfilImage {
            get {
                object obj = ResourceManager.GetObject("InsertIPNProfilImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string InsertIPNProfilOptions {
            get {
                return ResourceManager.GetString("InsertIPNProfilOptions", resourceCulture);
            }
        }
        
        internal static string InsertIPNProfilText {
            get {
                return ResourceManager.GetString("InsertIPNProfilText", resourceCulture);
            }
        }
        
        internal static string InsertIPNProfilValidateHint {
            get {
                return ResourceManager.GetString("InsertIPNProfilValidateHint", resourceCulture);
            }
        }
        
        internal static string InsertIPNProfilValidateText {
            get {
                return ResourceManager.GetString("InsertIPNProfilValidateText", resourceCulture);
            }
        }
        
        internal static string InsertProfilBalayageText {
            get {
                return ResourceManager.GetString("InsertProfilBalayageText", resourceCulture);
            }
        }
        
        internal static string InsertProfilConnectionText {
            get {
                return ResourceManager.GetString("InsertProfilConnectionText", resourceCulture);
            }
        }
        
        internal static string InsertProfilMoveComponentStatusText {
            get {
                return ResourceManager.GetString("InsertProfilMoveComponentStatusText", resourceCulture);
            }
        }
        
        internal static string InsertProfilPersoOptions {
            get {
                return ResourceManager.GetString("InsertProfilPersoOptions", resourceCulture);
            }
        }
        
        internal static string InsertProfilPersoText {
            get {
                return ResourceManager.GetString("InsertProfilPersoText", resourceCulture);
            }
        }
        
        internal static string InsertProfilStatusText {
            get {
                return ResourceManager.GetString("InsertProfilStatusText", resourceCulture);
            }
        }
        
        internal static string InsertRectangleBalayage {
            get {
                return ResourceManager.GetString("InsertRectangleBalayage", resourceCulture);
            }
        }
        
        internal static string InsertRectangleDrawHint {
            get {
                return ResourceManager.GetString("InsertRectangleDrawHint", resourceCulture);
            }
        }
        
        internal static string InsertRectangleDrawOptions {
            get {
                return ResourceManager.GetString("InsertRectangleDrawOptions", resourceCulture);
            }
        }
        
        internal static string InsertRectangleDrawPreviewText {
            get {
                return ResourceManager.GetString("InsertRectangleDrawPreviewText", resourceCulture);
            }
        }
        
        internal static string InsertRectangleDrawText {
            get {
                return ResourceManager.GetString("InsertRectangleDrawText", resourceCulture);
            }
        }
        
        internal static string InsertRectangleProfilGroupText {
            get {
                return ResourceManager.GetString("InsertRectangleProfilGroupText", resourceCulture);
            }
        }
        
        internal static string InsertRectangleProfilHint {
            get {
                return ResourceManager.GetString("InsertRectangleProfilHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap InsertRectangleProfilImage {
            get {
                object obj = ResourceManager.GetObject("InsertRectangleProfilImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string InsertRectangleProfilOptions {
            get {
                return ResourceManager.GetString("InsertRectangleProfilOptions", resourceCulture);
            }
        }
        
        internal static string InsertRectangleProfilText {
            get {
                return ResourceManager.GetString("InsertRectangleProfilText", resourceCulture);
            }
        }
        
        internal static string InsertRectangleProfilValidateHint {
            get {
                return ResourceManager.GetString("InsertRectangleProfilValidateHint", resourceCulture);
            }
        }
        
        internal static string InsertRectangleProfilValidateText {
            get {
                return ResourceManager.GetString("InsertRectangleProfilValidateText", resourceCulture);
            }
        }
        
        internal static string InsertSquareBalayage {
            get {
                return ResourceManager.GetString("InsertSquareBalayage", resourceCulture);
            }
        }
        
        internal static string InsertSquareDrawDataBaseOptions {
            get {
                return ResourceManager.GetString("InsertSquareDrawDataBaseOptions", resourceCulture);
            }
        }
        
        internal static string InsertSquareDrawHint {
            get {
                return ResourceManager.GetString("InsertSquareDrawHint", resourceCulture);
            }
        }
        
        internal static string InsertSquareDrawOptions {
            get {
                return ResourceManager.GetString("InsertSquareDrawOptions", resourceCulture);
            }
        }
        
        internal static string InsertSquareDrawText {
            get {
                return ResourceManager.GetString("InsertSquareDrawText", resourceCulture);
            }
        }
        
        internal static string InsertSquareProfilDrawText {
            get {
                return ResourceManager.GetString("InsertSquareProfilDrawText", resourceCulture);
            }
        }
        
        internal static string InsertSquareProfilGroupText {
            get {
                return ResourceManager.GetString("InsertSquareProfilGroupText", resourceCulture);
            }
        }
        
        internal static string InsertSquareProfilHint {
            get {
                return ResourceManager.GetString("InsertSquareProfilHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap InsertSquareProfilImage {
            get {
                object obj = ResourceManager.GetObject("InsertSquareProfilImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string InsertSquareProfilOptions {
            get {
                return ResourceManager.GetString("InsertSquareProfilOptions", resourceCulture);
            }
        }
        
        internal static string InsertSquareProfilSCDOCHint {
            get {
                return ResourceManager.GetString("InsertSquareProfilSCDOCHint", resourceCulture);
            }
        }
        
        internal static string InsertSquareProfilSCDOCText {
            get {
                return ResourceManager.GetString("InsertSquareProfilSCDOCText", resourceCulture);
            }
        }
        
        internal static string InsertSquareProfilText {
            get {
                return ResourceManager.GetString("InsertSquareProfilText", resourceCulture);
            }
        }
        
        internal static string InsertSquareProfilToolGuideHint {
            get {
                return ResourceManager.GetString("InsertSquareProfilToolGuideHint", resourceCulture);
            }
        }
        
        internal static string InsertSquareProfilToolGuideText {
            get {
                return ResourceManager.GetString("InsertSquareProfilToolGuideText", resourceCulture);
            }
        }
        
        internal static string InsertSquareProfilValidateHint {
            get {
                return ResourceManager.GetString("InsertSquareProfilValidateHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap InsertSquareProfilValidateImage {
            get {
                object obj = ResourceManager.GetObject("InsertSquareProfilValidateImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string InsertSquareProfilValidateText {
            get {
                return ResourceManager.GetString("InsertSquareProfilValidateText", resourceCulture);
            }
        }
        
        internal static string InsertTDrawHint {
            get {
                return ResourceManager.GetString("InsertTDrawHint", resourceCulture);
            }
        }
        
        internal static string InsertTDrawText {
            get {
                return ResourceManager.GetString("InsertTDrawText", resourceCulture);
            }
        }
        
        internal static string InsertTProfilGroupText {
            get {
                return ResourceManager.GetString("InsertTProfilGroupText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap InsertTProfilImage {
            get {
                object obj = ResourceManager.GetObject("InsertTProfilImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string InsertTProfilOptions {
            get {
                return ResourceManager.GetString("InsertTProfilOptions", resourceCulture);
            }
        }
        
        internal static string InsertTubeDrawHint {
            get {
                return ResourceManager.GetString("InsertTubeDrawHint", resourceCulture);
            }
        }
        
        internal static string InsertTubeDrawText {
            get {
                return ResourceManager.GetString("InsertTubeDrawText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap InsertTubeProfil {
            get {
                object obj = ResourceManager.GetObject("InsertTubeProfil", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string InsertTubeProfilGroupText {
            get {
                return ResourceManager.GetString("InsertTubeProfilGroupText", resourceCulture);
            }
        }
        
        internal static string InsertTubeProfilHint {
            get {
                return ResourceManager.GetString("InsertTubeProfilHint", resourceCulture);
            }
        }
        
        internal static string InsertTubeProfilOptions {
            get {
                return ResourceManager.GetString("InsertTubeProfilOptions", resourceCulture);
            }
        }
        
        internal static string InsertTubeProfilText {
            get {
                return ResourceManager.GetString("InsertTubeProfilText", resourceCulture);
            }
        }
        
        internal static string InsertTubeProfilValidateHint {
            get {
                return ResourceManager.GetString("InsertTubeProfilValidateHint", resourceCulture);
            }
        }
        
        internal static string InsertTubeProfilValidateText {
            get {
                return ResourceManager.GetString("InsertTubeProfilValidateText", resourceCulture);
            }
        }
        
        internal static string InsertUPEDrawHint {
            get {
                return ResourceManager.GetString("InsertUPEDrawHint", resourceCulture);
            }
        }
        
        internal static string InsertUPEDrawText {
            get {
                return ResourceManager.GetString("InsertUPEDrawText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap InsertUPEProfil {
            get {
                object obj = ResourceManager.GetObject("InsertUPEProfil", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string InsertUPEProfilGroupText {
            get {
                return ResourceManager.GetString("InsertUPEProfilGroupText", resourceCulture);
            }
        }
        
        internal static string InsertUPEProfilHint {
            get {
                return ResourceManager.GetString("InsertUPEProfilHint", resourceCulture);
            }
        }
        
        internal static string InsertUPEProfilOptions {
            get {
                return ResourceManager.GetString("InsertUPEProfilOptions", resourceCulture);
            }
        }
        
        internal static string InsertUPEProfilText {
            get {
                return ResourceManager.GetString("InsertUPEProfilText", resourceCulture);
            }
        }
        
        internal static string InsertUPEProfilValidateHint {
            get {
                return ResourceManager.GetString("InsertUPEProfilValidateHint", resourceCulture);
            }
        }
        
        internal static string InsertUPEProfilValidateText {
            get {
                return ResourceManager.GetString("InsertUPEProfilValidateText", resourceCulture);
            }
        }
        
        internal static string InsertUPNDrawHint {
            get {
                return ResourceManager.GetString("InsertUPNDrawHint", resourceCulture);
            }
        }
        
        internal static string InsertUPNDrawText {
            get {
                return ResourceManager.GetString("InsertUPNDrawText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap InsertUPNProfil {
            get {
                object obj = ResourceManager.GetObject("InsertUPNProfil", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string InsertUPNProfilGroupText {
            get {
                return ResourceManager.GetString("InsertUPNProfilGroupText", resourceCulture);
            }
        }
        
        internal static string InsertUPNProfilHint {
            get {
                return ResourceManager.GetString("InsertUPNProfilHint", resourceCulture);
            }
        }
        
        internal static string InsertUPNProfilOptions {
            get {
                return ResourceManager.GetString("InsertUPNProfilOptions", resourceCulture);
            }
        }
        
        internal static string InsertUPNProfilText {
            get {
                return ResourceManager.GetString("InsertUPNProfilText", resourceCulture);
            }
        }
        
        internal static string InsertUPNProfilValidateHint {
            get {
                return ResourceManager.GetString("InsertUPNProfilValidateHint", resourceCulture);
            }
        }
        
        internal static string InsertUPNProfilValidateText {
            get {
                return ResourceManager.GetString("InsertUPNProfilValidateText", resourceCulture);
            }
        }
        
        internal static string InsertWoodRectangleProfilOptions {
            get {
                return ResourceManager.GetString("InsertWoodRectangleProfilOptions", resourceCulture);
            }
        }
        
        internal static string InsertWoodSquareProfilOptions {
            get {
                return ResourceManager.GetString("InsertWoodSquareProfilOptions", resourceCulture);
            }
        }
        
        internal static string JunctionDroitText {
            get {
                return ResourceManager.GetString("JunctionDroitText", resourceCulture);
            }
        }
        
        internal static string JunctionExtendHint {
            get {
                return ResourceManager.GetString("JunctionExtendHint", resourceCulture);
            }
        }
        
        internal static string JunctionExtendText {
            get {
                return ResourceManager.GetString("JunctionExtendText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap JunctionInverse {
            get {
                object obj = ResourceManager.GetObject("JunctionInverse", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string JunctionMasterDroitHint {
            get {
                return ResourceManager.GetString("JunctionMasterDroitHint", resourceCulture);
            }
        }
        
        internal static string JunctionNullText {
            get {
                return ResourceManager.GetString("JunctionNullText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap JunctionPiquage {
            get {
                object obj = ResourceManager.GetObject("JunctionPiquage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string JunctionPiquageOptions {
            get {
                return ResourceManager.GetString("JunctionPiquageOptions", resourceCulture);
            }
        }
        
        internal static string JunctionTabText {
            get {
                return ResourceManager.GetString("JunctionTabText", resourceCulture);
            }
        }
        
        internal static string JunctionTHint {
            get {
                return ResourceManager.GetString("JunctionTHint", resourceCulture);
            }
        }
        
        internal static string JunctionTText {
            get {
                return ResourceManager.GetString("JunctionTText", resourceCulture);
            }
        }
        
        internal static string JunctionTTextHint {
            get {
                return ResourceManager.GetString("JunctionTTextHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap JunctionTypeBiseau {
            get {
                object obj = ResourceManager.GetObject("JunctionTypeBiseau", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string label_arrondiText {
            get {
                return ResourceManager.GetString("label_arrondiText", resourceCulture);
            }
        }
        
        internal static string label1Text {
            get {
                return ResourceManager.GetString("label1Text", resourceCulture);
            }
        }
        
        internal static string label2Text {
            get {
                return ResourceManager.GetString("label2Text", resourceCulture);
            }
        }
        
        internal static string labelcheminBiblioText {
            get {
                return ResourceManager.GetString("labelcheminBiblioText", resourceCulture);
            }
        }
        
        internal static string labelCheminImageText {
            get {
                return ResourceManager.GetString("labelCheminImageText", resourceCulture);
            }
        }
        
        internal static string labelColorCurvesText {
            get {
                return ResourceManager.GetString("labelColorCurvesText", resourceCulture);
            }
        }
        
        internal static string labelColorPlatesText {
            get {
                return ResourceManager.GetString("labelColorPlatesText", resourceCulture);
            }
        }
        
        internal static string labelLrectangleText {
            get {
                return ResourceManager.GetString("labelLrectangleText", resourceCulture);
            }
        }
        
        internal static string labelLsquareText {
            get {
                return ResourceManager.GetString("labelLsquareText", resourceCulture);
            }
        }
        
        internal static string labelProfilPersoFileText {
            get {
                return ResourceManager.GetString("labelProfilPersoFileText", resourceCulture);
            }
        }
        
        internal static string labelProfilPersoFolderText {
            get {
                return ResourceManager.GetString("labelProfilPersoFolderText", resourceCulture);
            }
        }
        
        internal static string labelRectangleText {
            get {
                return ResourceManager.GetString("labelRectangleText", resourceCulture);
            }
        }
        
        internal static string labelRoundText {
            get {
                return ResourceManager.GetString("labelRoundText", resourceCulture);
            }
        }
        
        internal static string labelSeparateurText {
            get {
                return ResourceManager.GetString("labelSeparateurText", resourceCulture);
            }
        }
        
        internal static string labelSquareText {
            get {
                return ResourceManager.GetString("labelSquareText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Layer {
            get {
                object obj = ResourceManager.GetObject("Layer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LayerCurve {
            get {
                object obj = ResourceManager.GetObject("LayerCurve", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string LayerCurveColorText {
            get {
                return ResourceManager.GetString("LayerCurveColorText", resourceCulture);
            }
        }
        
        internal static string LayerCurveHint {
            get {
                return ResourceManager.GetString("LayerCurveHint", resourceCulture);
            }
        }
        
        internal static string LayerCurveName {
            get {
                return ResourceManager.GetString("LayerCurveName", resourceCulture);
            }
        }
        
        internal static string LayerCurveText {
            get {
                return ResourceManager.GetString("LayerCurveText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap LayerSheet {
            get {
                object obj = ResourceManager.GetObject("LayerSheet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string LayerText {
            get {
                return ResourceManager.GetString("LayerText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap LayerTube {
            get {
                object obj = ResourceManager.GetObject("LayerTube", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string LinkHint {
            get {
                return ResourceManager.GetString("LinkHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap LinkPlacement {
            get {
                object obj = ResourceManager.GetObject("LinkPlacement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string LinkPlacementHint {
            get {
                return ResourceManager.GetString("LinkPlacementHint", resourceCulture);
            }
        }
        
        internal static string LinkPlacementText {
            get {
                return ResourceManager.GetString("LinkPlacementText", resourceCulture);
            }
        }
        
        internal static string LinkText {
            get {
                return ResourceManager.GetString("LinkText", resourceCulture);
            }
        }
        
        internal static string LongueurText {
            get {
                return ResourceManager.GetString("LongueurText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ManualConnectEndFacesDroit {
            get {
                object obj = ResourceManager.GetObject("ManualConnectEndFacesDroit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ManualConnectEndFacesDroit1 {
            get {
                object obj = ResourceManager.GetObject("ManualConnectEndFacesDroit1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ManualConnectEndFacesDroitHint {
            get {
                return ResourceManager.GetString("ManualConnectEndFacesDroitHint", resourceCulture);
            }
        }
        
        internal static string ManualConnectEndFacesDroitText {
            get {
                return ResourceManager.GetString("ManualConnectEndFacesDroitText", resourceCulture);
            }
        }
        
        internal static string ManualJunctionTabText {
            get {
                return ResourceManager.GetString("ManualJunctionTabText", resourceCulture);
            }
        }
        
        internal static string ManuelConnectEndFacesTubeRondDroitHint {
            get {
                return ResourceManager.GetString("ManuelConnectEndFacesTubeRondDroitHint", resourceCulture);
            }
        }
        
        internal static string ManuelConnectEndFacesTubeRondDroitText {
            get {
                return ResourceManager.GetString("ManuelConnectEndFacesTubeRondDroitText", resourceCulture);
            }
        }
        
        internal static string MessageProfilAppliqueText {
            get {
                return ResourceManager.GetString("MessageProfilAppliqueText", resourceCulture);
            }
        }
        
        internal static string MessageSelectionCourbeTrajectoire {
            get {
                return ResourceManager.GetString("MessageSelectionCourbeTrajectoire", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Move {
            get {
                object obj = ResourceManager.GetObject("Move", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string MoveAllToLayer0Hint {
            get {
                return ResourceManager.GetString("MoveAllToLayer0Hint", resourceCulture);
            }
        }
        
        internal static string MoveAllToLayer0Text {
            get {
                return ResourceManager.GetString("MoveAllToLayer0Text", resourceCulture);
            }
        }
        
        internal static string MoveHint {
            get {
                return ResourceManager.GetString("MoveHint", resourceCulture);
            }
        }
        
        internal static string MoveTabText {
            get {
                return ResourceManager.GetString("MoveTabText", resourceCulture);
            }
        }
        
        internal static string MoveText {
            get {
                return ResourceManager.GetString("MoveText", resourceCulture);
            }
        }
        
        internal static string MoveToLayer0Hint {
            get {
                return ResourceManager.GetString("MoveToLayer0Hint", resourceCulture);
            }
        }
        
        internal static string MoveToLayer0Text {
            get {
                return ResourceManager.GetString("MoveToLayer0Text", resourceCulture);
            }
        }
        
        internal static string MoveToLayerDiversHint {
            get {
                return ResourceManager.GetString("MoveToLayerDiversHint", resourceCulture);
            }
        }
        
        internal static string MoveToLayerDiversText {
            get {
                return ResourceManager.GetString("MoveToLayerDiversText", resourceCulture);
            }
        }
        
        internal static string MoveToLayerSheetMetalHint {
            get {
                return ResourceManager.GetString("MoveToLayerSheetMetalHint", resourceCulture);
            }
        }
        
        internal static string MoveToLayerSheetMetalText {
            get {
                return ResourceManager.GetString("MoveToLayerSheetMetalText", resourceCulture);
            }
        }
        
        internal static string MoveToLayerTubeHint {
            get {
                return ResourceManager.GetString("MoveToLayerTubeHint", resourceCulture);
            }
        }
        
        internal static string MoveToLayerTubeText {
            get {
                return ResourceManager.GetString("MoveToLayerTubeText", resourceCulture);
            }
        }
        
        internal static string NomenclaturePartWeldmentHint {
            get {
                return ResourceManager.GetString("NomenclaturePartWeldmentHint", resourceCulture);
            }
        }
        
        internal static string NomenclaturePartWeldmentText {
            get {
                return ResourceManager.GetString("NomenclaturePartWeldmentText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap openSTEP {
            get {
                object obj = ResourceManager.GetObject("openSTEP", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string OpenSTEPHint {
            get {
                return ResourceManager.GetString("OpenSTEPHint", resourceCulture);
            }
        }
        
        internal static string OpenSTEPtabText {
            get {
                return ResourceManager.GetString("OpenSTEPtabText", resourceCulture);
            }
        }
        
        internal static string OpenSTEPText {
            get {
                return ResourceManager.GetString("OpenSTEPText", resourceCulture);
            }
        }
        
        internal static string OrientationTab {
            get {
                return ResourceManager.GetString("OrientationTab", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap PanelProfilPerso {
            get {
                object obj = ResourceManager.GetObject("PanelProfilPerso", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PanelProfilPersoHint {
            get {
                return ResourceManager.GetString("PanelProfilPersoHint", resourceCulture);
            }
        }
        
        internal static string PanelProfilPersoText {
            get {
                return ResourceManager.GetString("PanelProfilPersoText", resourceCulture);
            }
        }
        
        internal static string PartGroupText {
            get {
                return ResourceManager.GetString("PartGroupText", resourceCulture);
            }
        }
        
        internal static string PathGroupText {
            get {
                return ResourceManager.GetString("PathGroupText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap PlacementProfilCentre {
            get {
                object obj = ResourceManager.GetObject("PlacementProfilCentre", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PlacementProfilCentreBas {
            get {
                object obj = ResourceManager.GetObject("PlacementProfilCentreBas", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PlacementProfilCentreHaut {
            get {
                object obj = ResourceManager.GetObject("PlacementProfilCentreHaut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PlacementProfilCentreHautHint {
            get {
                return ResourceManager.GetString("PlacementProfilCentreHautHint", resourceCulture);
            }
        }
        
        internal static string PlacementProfilCentreHautText {
            get {
                return ResourceManager.GetString("PlacementProfilCentreHautText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap PlacementProfilDroiteBas {
            get {
                object obj = ResourceManager.GetObject("PlacementProfilDroiteBas", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PlacementProfilDroiteCentre {
            get {
                object obj = ResourceManager.GetObject("PlacementProfilDroiteCentre", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PlacementProfilDroiteHaut {
            get {
                object obj = ResourceManager.GetObject("PlacementProfilDroiteHaut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PlacementProfilGaucheBas {
            get {
                object obj = ResourceManager.GetObject("PlacementProfilGaucheBas", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PlacementProfilGaucheCentre {
            get {
                object obj = ResourceManager.GetObject("PlacementProfilGaucheCentre", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PlacementProfilGaucheCentreHint {
            get {
                return ResourceManager.GetString("PlacementProfilGaucheCentreHint", resourceCulture);
            }
        }
        
        internal static string PlacementProfilGaucheCentreText1 {
            get {
                return ResourceManager.GetString("PlacementProfilGaucheCentreText1", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap PlacementProfilGaucheHaut {
            get {
                object obj = ResourceManager.GetObject("PlacementProfilGaucheHaut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PlacementProfilGaucheHint {
            get {
                return ResourceManager.GetString("PlacementProfilGaucheHint", resourceCulture);
            }
        }
        
        internal static string PlacementProfilGaucheText {
            get {
                return ResourceManager.GetString("PlacementProfilGaucheText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap PlacementProfilTubeBas {
            get {
                object obj = ResourceManager.GetObject("PlacementProfilTubeBas", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PlacementProfilTubeCentre {
            get {
                object obj = ResourceManager.GetObject("PlacementProfilTubeCentre", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PlacementProfilTubeDroite {
            get {
                object obj = ResourceManager.GetObject("PlacementProfilTubeDroite", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PlacementProfilTubeGauche {
            get {
                object obj = ResourceManager.GetObject("PlacementProfilTubeGauche", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PlacementProfilTubeHaut {
            get {
                object obj = ResourceManager.GetObject("PlacementProfilTubeHaut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Platine {
            get {
                object obj = ResourceManager.GetObject("Platine", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PlatineChanfrein {
            get {
                object obj = ResourceManager.GetObject("PlatineChanfrein", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PlatineChanfreinDimensionText {
            get {
                return ResourceManager.GetString("PlatineChanfreinDimensionText", resourceCulture);
            }
        }
        
        internal static string PlatineChanfreinHauteurText {
            get {
                return ResourceManager.GetString("PlatineChanfreinHauteurText", resourceCulture);
            }
        }
        
        internal static string PlatineChanfreinHint {
            get {
                return ResourceManager.GetString("PlatineChanfreinHint", resourceCulture);
            }
        }
        
        internal static string PlatineChanfreinLargeurText {
            get {
                return ResourceManager.GetString("PlatineChanfreinLargeurText", resourceCulture);
            }
        }
        
        internal static string PlatineChanfreinLongueurText {
            get {
                return ResourceManager.GetString("PlatineChanfreinLongueurText", resourceCulture);
            }
        }
        
        internal static string PlatineChanfreinOptions {
            get {
                return ResourceManager.GetString("PlatineChanfreinOptions", resourceCulture);
            }
        }
        
        internal static string PlatineChanfreinText {
            get {
                return ResourceManager.GetString("PlatineChanfreinText", resourceCulture);
            }
        }
        
        internal static string PlatineConge {
            get {
                return ResourceManager.GetString("PlatineConge", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap PlatineConge1 {
            get {
                object obj = ResourceManager.GetObject("PlatineConge1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PlatineCongeDiameterText {
            get {
                return ResourceManager.GetString("PlatineCongeDiameterText", resourceCulture);
            }
        }
        
        internal static string PlatineCongeHauteurText {
            get {
                return ResourceManager.GetString("PlatineCongeHauteurText", resourceCulture);
            }
        }
        
        internal static string PlatineCongeHint {
            get {
                return ResourceManager.GetString("PlatineCongeHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap PlatineCongeHole {
            get {
                object obj = ResourceManager.GetObject("PlatineCongeHole", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PlatineCongeHoleHint {
            get {
                return ResourceManager.GetString("PlatineCongeHoleHint", resourceCulture);
            }
        }
        
        internal static string PlatineCongeHoleText {
            get {
                return ResourceManager.GetString("PlatineCongeHoleText", resourceCulture);
            }
        }
        
        internal static string PlatineCongeLargeurText {
            get {
                return ResourceManager.GetString("PlatineCongeLargeurText", resourceCulture);
            }
        }
        
        internal static string PlatineCongeLongueurText {
            get {
                return ResourceManager.GetString("PlatineCongeLongueurText", resourceCulture);
            }
        }
        
        internal static string PlatineCongeRayonText {
            get {
                return ResourceManager.GetString("PlatineCongeRayonText", resourceCulture);
            }
        }
        
        internal static string PlatineCongeText {
            get {
                return ResourceManager.GetString("PlatineCongeText", resourceCulture);
            }
        }
        
        internal static string PlatineDegazageText {
            get {
                return ResourceManager.GetString("PlatineDegazageText", resourceCulture);
            }
        }
        
        internal static string PlatineDiametreText {
            get {
                return ResourceManager.GetString("PlatineDiametreText", resourceCulture);
            }
        }
        
        internal static string PlatineDistanceText {
            get {
                return ResourceManager.GetString("PlatineDistanceText", resourceCulture);
            }
        }
        
        internal static string PlatineDistText {
            get {
                return ResourceManager.GetString("PlatineDistText", resourceCulture);
            }
        }
        
        internal static string PlatineHauteurText {
            get {
                return ResourceManager.GetString("PlatineHauteurText", resourceCulture);
            }
        }
        
        internal static string PlatineHint {
            get {
                return ResourceManager.GetString("PlatineHint", resourceCulture);
            }
        }
        
        internal static string PlatineHoleText {
            get {
                return ResourceManager.GetString("PlatineHoleText", resourceCulture);
            }
        }
        
        internal static string PlatineLargeurText {
            get {
                return ResourceManager.GetString("PlatineLargeurText", resourceCulture);
            }
        }
        
        internal static string PlatineOptions {
            get {
                return ResourceManager.GetString("PlatineOptions", resourceCulture);
            }
        }
        
        internal static string PlatinePartOptions {
            get {
                return ResourceManager.GetString("PlatinePartOptions", resourceCulture);
            }
        }
        
        internal static string PlatinePercageText {
            get {
                return ResourceManager.GetString("PlatinePercageText", resourceCulture);
            }
        }
        
        internal static string PlatineRayonText {
            get {
                return ResourceManager.GetString("PlatineRayonText", resourceCulture);
            }
        }
        
        internal static string PlatineSettingsText {
            get {
                return ResourceManager.GetString("PlatineSettingsText", resourceCulture);
            }
        }
        
        internal static string PlatineStatusText {
            get {
                return ResourceManager.GetString("PlatineStatusText", resourceCulture);
            }
        }
        
        internal static string PlatineTab {
            get {
                return ResourceManager.GetString("PlatineTab", resourceCulture);
            }
        }
        
        internal static string PlatineText {
            get {
                return ResourceManager.GetString("PlatineText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap PolygonMeshImage {
            get {
                object obj = ResourceManager.GetObject("PolygonMeshImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilAlignHint {
            get {
                return ResourceManager.GetString("ProfilAlignHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilAlignImage {
            get {
                object obj = ResourceManager.GetObject("ProfilAlignImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilAlignText {
            get {
                return ResourceManager.GetString("ProfilAlignText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilConnectBiseau {
            get {
                object obj = ResourceManager.GetObject("ProfilConnectBiseau", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ProfilConnectBiseauAngle {
            get {
                object obj = ResourceManager.GetObject("ProfilConnectBiseauAngle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilConnectBiseauHint {
            get {
                return ResourceManager.GetString("ProfilConnectBiseauHint", resourceCulture);
            }
        }
        
        internal static string ProfilConnectBiseauText {
            get {
                return ResourceManager.GetString("ProfilConnectBiseauText", resourceCulture);
            }
        }
        
        internal static string ProfilConnectBodySelBiseauHint {
            get {
                return ResourceManager.GetString("ProfilConnectBodySelBiseauHint", resourceCulture);
            }
        }
        
        internal static string ProfilConnectBodySelBiseauText {
            get {
                return ResourceManager.GetString("ProfilConnectBodySelBiseauText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilConnectBodySelDroitT {
            get {
                object obj = ResourceManager.GetObject("ProfilConnectBodySelDroitT", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilConnectBodySelDroitTHint {
            get {
                return ResourceManager.GetString("ProfilConnectBodySelDroitTHint", resourceCulture);
            }
        }
        
        internal static string ProfilConnectBodySelDroitTText {
            get {
                return ResourceManager.GetString("ProfilConnectBodySelDroitTText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilConnectCoinBody {
            get {
                object obj = ResourceManager.GetObject("ProfilConnectCoinBody", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilConnectCoinBodyHint {
            get {
                return ResourceManager.GetString("ProfilConnectCoinBodyHint", resourceCulture);
            }
        }
        
        internal static string ProfilConnectCoinBodyText {
            get {
                return ResourceManager.GetString("ProfilConnectCoinBodyText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilConnectDroitBody {
            get {
                object obj = ResourceManager.GetObject("ProfilConnectDroitBody", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilConnectDroitBodyHint {
            get {
                return ResourceManager.GetString("ProfilConnectDroitBodyHint", resourceCulture);
            }
        }
        
        internal static string ProfilConnectDroitBodyText {
            get {
                return ResourceManager.GetString("ProfilConnectDroitBodyText", resourceCulture);
            }
        }
        
        internal static string ProfilConnectHint {
            get {
                return ResourceManager.GetString("ProfilConnectHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilConnectImage {
            get {
                object obj = ResourceManager.GetObject("ProfilConnectImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ProfilConnectSelTubeRondDroit {
            get {
                object obj = ResourceManager.GetObject("ProfilConnectSelTubeRondDroit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilConnectText {
            get {
                return ResourceManager.GetString("ProfilConnectText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilConnectToolGuide {
            get {
                object obj = ResourceManager.GetObject("ProfilConnectToolGuide", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilConnectToolGuideHint {
            get {
                return ResourceManager.GetString("ProfilConnectToolGuideHint", resourceCulture);
            }
        }
        
        internal static string ProfilConnectToolGuideOptions {
            get {
                return ResourceManager.GetString("ProfilConnectToolGuideOptions", resourceCulture);
            }
        }
        
        internal static string ProfilConnectToolGuideStatusText {
            get {
                return ResourceManager.GetString("ProfilConnectToolGuideStatusText", resourceCulture);
            }
        }
        
        internal static string ProfilConnectToolGuideText {
            get {
                return ResourceManager.GetString("ProfilConnectToolGuideText", resourceCulture);
            }
        }
        
        internal static string ProfilDecoupeHint {
            get {
                return ResourceManager.GetString("ProfilDecoupeHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilDecoupeImage {
            get {
                object obj = ResourceManager.GetObject("ProfilDecoupeImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilDecoupeText {
            get {
                return ResourceManager.GetString("ProfilDecoupeText", resourceCulture);
            }
        }
        
        internal static string ProfilFaceAlignHint {
            get {
                return ResourceManager.GetString("ProfilFaceAlignHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilFaceAlignImage {
            get {
                object obj = ResourceManager.GetObject("ProfilFaceAlignImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilFaceAlignText {
            get {
                return ResourceManager.GetString("ProfilFaceAlignText", resourceCulture);
            }
        }
        
        internal static string ProfilIdentificationHint {
            get {
                return ResourceManager.GetString("ProfilIdentificationHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilIdentificationImage {
            get {
                object obj = ResourceManager.GetObject("ProfilIdentificationImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilIdentificationText {
            get {
                return ResourceManager.GetString("ProfilIdentificationText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilMoveComponent {
            get {
                object obj = ResourceManager.GetObject("ProfilMoveComponent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilMoveComponentHint {
            get {
                return ResourceManager.GetString("ProfilMoveComponentHint", resourceCulture);
            }
        }
        
        internal static string ProfilMoveComponentText {
            get {
                return ResourceManager.GetString("ProfilMoveComponentText", resourceCulture);
            }
        }
        
        internal static string ProfilMoveHint {
            get {
                return ResourceManager.GetString("ProfilMoveHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilMoveImage {
            get {
                object obj = ResourceManager.GetObject("ProfilMoveImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilMoveStatusText {
            get {
                return ResourceManager.GetString("ProfilMoveStatusText", resourceCulture);
            }
        }
        
        internal static string ProfilMoveText {
            get {
                return ResourceManager.GetString("ProfilMoveText", resourceCulture);
            }
        }
        
        internal static string ProfilMoveTextHint {
            get {
                return ResourceManager.GetString("ProfilMoveTextHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilMoveTube {
            get {
                object obj = ResourceManager.GetObject("ProfilMoveTube", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilMoveTubeHint {
            get {
                return ResourceManager.GetString("ProfilMoveTubeHint", resourceCulture);
            }
        }
        
        internal static string ProfilMoveTubeText {
            get {
                return ResourceManager.GetString("ProfilMoveTubeText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilMoveUpToImage {
            get {
                object obj = ResourceManager.GetObject("ProfilMoveUpToImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilMoveUpToText {
            get {
                return ResourceManager.GetString("ProfilMoveUpToText", resourceCulture);
            }
        }
        
        internal static string ProfilNomenclatureBodyHint {
            get {
                return ResourceManager.GetString("ProfilNomenclatureBodyHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilNomenclatureBodyImage {
            get {
                object obj = ResourceManager.GetObject("ProfilNomenclatureBodyImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilNomenclatureBodyText {
            get {
                return ResourceManager.GetString("ProfilNomenclatureBodyText", resourceCulture);
            }
        }
        
        internal static string ProfilNomenclaturePartHint {
            get {
                return ResourceManager.GetString("ProfilNomenclaturePartHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilNomenclaturePartImage {
            get {
                object obj = ResourceManager.GetObject("ProfilNomenclaturePartImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilNomenclaturePartText {
            get {
                return ResourceManager.GetString("ProfilNomenclaturePartText", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementCentreBasHint {
            get {
                return ResourceManager.GetString("ProfilPlacementCentreBasHint", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementCentreBasText {
            get {
                return ResourceManager.GetString("ProfilPlacementCentreBasText", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementCentreHautHint {
            get {
                return ResourceManager.GetString("ProfilPlacementCentreHautHint", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementCentreHautText {
            get {
                return ResourceManager.GetString("ProfilPlacementCentreHautText", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementCentreHint {
            get {
                return ResourceManager.GetString("ProfilPlacementCentreHint", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementCentreText {
            get {
                return ResourceManager.GetString("ProfilPlacementCentreText", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementDroiteBasHint {
            get {
                return ResourceManager.GetString("ProfilPlacementDroiteBasHint", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementDroiteBasText {
            get {
                return ResourceManager.GetString("ProfilPlacementDroiteBasText", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementDroiteCentreHint {
            get {
                return ResourceManager.GetString("ProfilPlacementDroiteCentreHint", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementDroiteCentreText {
            get {
                return ResourceManager.GetString("ProfilPlacementDroiteCentreText", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementDroiteHautHint {
            get {
                return ResourceManager.GetString("ProfilPlacementDroiteHautHint", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementDroiteHautText {
            get {
                return ResourceManager.GetString("ProfilPlacementDroiteHautText", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementGaucheBasHint {
            get {
                return ResourceManager.GetString("ProfilPlacementGaucheBasHint", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementGaucheBasText {
            get {
                return ResourceManager.GetString("ProfilPlacementGaucheBasText", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementGaucheCentreHint {
            get {
                return ResourceManager.GetString("ProfilPlacementGaucheCentreHint", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementGaucheCentreText {
            get {
                return ResourceManager.GetString("ProfilPlacementGaucheCentreText", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementGaucheHautHint {
            get {
                return ResourceManager.GetString("ProfilPlacementGaucheHautHint", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementGaucheHautText {
            get {
                return ResourceManager.GetString("ProfilPlacementGaucheHautText", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementGroupText {
            get {
                return ResourceManager.GetString("ProfilPlacementGroupText", resourceCulture);
            }
        }
        
        internal static string ProfilPlacementText {
            get {
                return ResourceManager.GetString("ProfilPlacementText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilRemoveCurves {
            get {
                object obj = ResourceManager.GetObject("ProfilRemoveCurves", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilRemoveCurvesHint {
            get {
                return ResourceManager.GetString("ProfilRemoveCurvesHint", resourceCulture);
            }
        }
        
        internal static string ProfilRemoveCurvesText {
            get {
                return ResourceManager.GetString("ProfilRemoveCurvesText", resourceCulture);
            }
        }
        
        internal static string ProfilRotateHint {
            get {
                return ResourceManager.GetString("ProfilRotateHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilRotateImage {
            get {
                object obj = ResourceManager.GetObject("ProfilRotateImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ProfilRotateText {
            get {
                return ResourceManager.GetString("ProfilRotateText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ProfilUimage {
            get {
                object obj = ResourceManager.GetObject("ProfilUimage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Pull {
            get {
                object obj = ResourceManager.GetObject("Pull", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PullHint {
            get {
                return ResourceManager.GetString("PullHint", resourceCulture);
            }
        }
        
        internal static string PullText {
            get {
                return ResourceManager.GetString("PullText", resourceCulture);
            }
        }
        
        internal static string Qty5Hint {
            get {
                return ResourceManager.GetString("Qty5Hint", resourceCulture);
            }
        }
        
        internal static string Qty5Text {
            get {
                return ResourceManager.GetString("Qty5Text", resourceCulture);
            }
        }
        
        internal static string RapportHint {
            get {
                return ResourceManager.GetString("RapportHint", resourceCulture);
            }
        }
        
        internal static string RapportWordText {
            get {
                return ResourceManager.GetString("RapportWordText", resourceCulture);
            }
        }
        
        internal static string RefreshCommandHint {
            get {
                return ResourceManager.GetString("RefreshCommandHint", resourceCulture);
            }
        }
        
        internal static string RefreshCommandText {
            get {
                return ResourceManager.GetString("RefreshCommandText", resourceCulture);
            }
        }
        
        internal static string RemoveEmptyLayerHint {
            get {
                return ResourceManager.GetString("RemoveEmptyLayerHint", resourceCulture);
            }
        }
        
        internal static string RemoveEmptyLayerText {
            get {
                return ResourceManager.GetString("RemoveEmptyLayerText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap RemoveLayer {
            get {
                object obj = ResourceManager.GetObject("RemoveLayer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string RenameTubeCarreText {
            get {
                return ResourceManager.GetString("RenameTubeCarreText", resourceCulture);
            }
        }
        
        internal static string RenameTubeRectangleText {
            get {
                return ResourceManager.GetString("RenameTubeRectangleText", resourceCulture);
            }
        }
        
        internal static string RenameTubeRondText {
            get {
                return ResourceManager.GetString("RenameTubeRondText", resourceCulture);
            }
        }
        
        internal static string Ribbon {
            get {
                return ResourceManager.GetString("Ribbon", resourceCulture);
            }
        }
        
        internal static string RibbonBetaTabText {
            get {
                return ResourceManager.GetString("RibbonBetaTabText", resourceCulture);
            }
        }
        
        internal static string RibbonOld {
            get {
                return ResourceManager.GetString("RibbonOld", resourceCulture);
            }
        }
        
        internal static string RibbonTabText {
            get {
                return ResourceManager.GetString("RibbonTabText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Select {
            get {
                object obj = ResourceManager.GetObject("Select", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SelectHint {
            get {
                return ResourceManager.GetString("SelectHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap SelectLoopImage {
            get {
                object obj = ResourceManager.GetObject("SelectLoopImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SelectText {
            get {
                return ResourceManager.GetString("SelectText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ShowBom {
            get {
                object obj = ResourceManager.GetObject("ShowBom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ShowBomImage {
            get {
                object obj = ResourceManager.GetObject("ShowBomImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SketchToolImage {
            get {
                object obj = ResourceManager.GetObject("SketchToolImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap small {
            get {
                object obj = ResourceManager.GetObject("small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SquareCroquageOptions {
            get {
                return ResourceManager.GetString("SquareCroquageOptions", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap SuppressColor {
            get {
                object obj = ResourceManager.GetObject("SuppressColor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SuppressColorHint {
            get {
                return ResourceManager.GetString("SuppressColorHint", resourceCulture);
            }
        }
        
        internal static string SuppressColorText {
            get {
                return ResourceManager.GetString("SuppressColorText", resourceCulture);
            }
        }
        
        internal static string SuppressText {
            get {
                return ResourceManager.GetString("SuppressText", resourceCulture);
            }
        }
        
        internal static string SweepText {
            get {
                return ResourceManager.GetString("SweepText", resourceCulture);
            }
        }
        
        internal static string TapPage1Text {
            get {
                return ResourceManager.GetString("TapPage1Text", resourceCulture);
            }
        }
        
        internal static string TapPage2Text {
            get {
                return ResourceManager.GetString("TapPage2Text", resourceCulture);
            }
        }
        
        internal static string TenonLongueurText {
            get {
                return ResourceManager.GetString("TenonLongueurText", resourceCulture);
            }
        }
        
        internal static string TenonTubeHint {
            get {
                return ResourceManager.GetString("TenonTubeHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap TenonTubeImage {
            get {
                object obj = ResourceManager.GetObject("TenonTubeImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string TenonTubeOptions {
            get {
                return ResourceManager.GetString("TenonTubeOptions", resourceCulture);
            }
        }
        
        internal static string TenonTubeText {
            get {
                return ResourceManager.GetString("TenonTubeText", resourceCulture);
            }
        }
        
        internal static string TenonTubeValidateHint {
            get {
                return ResourceManager.GetString("TenonTubeValidateHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap TenonTubeValidateImage {
            get {
                object obj = ResourceManager.GetObject("TenonTubeValidateImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string TenonTubeValidateText {
            get {
                return ResourceManager.GetString("TenonTubeValidateText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Tessellate {
            get {
                object obj = ResourceManager.GetObject("Tessellate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string testHint {
            get {
                return ResourceManager.GetString("testHint", resourceCulture);
            }
        }
        
        internal static string TestPlacementText {
            get {
                return ResourceManager.GetString("TestPlacementText", resourceCulture);
            }
        }
        
        internal static string testText {
            get {
                return ResourceManager.GetString("testText", resourceCulture);
            }
        }
        
        internal static string textBoxFolderImageText {
            get {
                return ResourceManager.GetString("textBoxFolderImageText", resourceCulture);
            }
        }
        
        internal static string TexteAngle {
            get {
                return ResourceManager.GetString("TexteAngle", resourceCulture);
            }
        }
        
        internal static string TexteQte {
            get {
                return ResourceManager.GetString("TexteQte", resourceCulture);
            }
        }
        
        internal static string TextLongueur {
            get {
                return ResourceManager.GetString("TextLongueur", resourceCulture);
            }
        }
        
        internal static string TextName {
            get {
                return ResourceManager.GetString("TextName", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap TubeBend {
            get {
                object obj = ResourceManager.GetObject("TubeBend", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string TubeCarreText {
            get {
                return ResourceManager.GetString("TubeCarreText", resourceCulture);
            }
        }
        
        internal static string TubeRectangleText {
            get {
                return ResourceManager.GetString("TubeRectangleText", resourceCulture);
            }
        }
        
        internal static string TubeRondText {
            get {
                return ResourceManager.GetString("TubeRondText", resourceCulture);
            }
        }
        
        internal static string USprofilCfichierTexteOptions {
            get {
                return ResourceManager.GetString("USprofilCfichierTexteOptions", resourceCulture);
            }
        }
        
        internal static string UsprofilCOptions {
            get {
                return ResourceManager.GetString("UsprofilCOptions", resourceCulture);
            }
        }
        
        internal static string USprofilCTypeText {
            get {
                return ResourceManager.GetString("USprofilCTypeText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Validate {
            get {
                object obj = ResourceManager.GetObject("Validate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ValidateHint {
            get {
                return ResourceManager.GetString("ValidateHint", resourceCulture);
            }
        }
        
        internal static string ValidateText {
            get {
                return ResourceManager.GetString("ValidateText", resourceCulture);
            }
        }
        
        internal static string WeldmentAddIn {
            get {
                return ResourceManager.GetString("WeldmentAddIn", resourceCulture);
            }
        }
        
        internal static string WeldmentQtyHint {
            get {
                return ResourceManager.GetString("WeldmentQtyHint", resourceCulture);
            }
        }
        
        internal static string WeldmentQtyNameHint {
            get {
                return ResourceManager.GetString("WeldmentQtyNameHint", resourceCulture);
            }
        }
        
        internal static string WeldmentQtyNameText {
            get {
                return ResourceManager.GetString("WeldmentQtyNameText", resourceCulture);
            }
        }
        
        internal static string WeldmentQtyPropHint {
            get {
                return ResourceManager.GetString("WeldmentQtyPropHint", resourceCulture);
            }
        }
        
        internal static string WeldmentQtyPropText {
            get {
                return ResourceManager.GetString("WeldmentQtyPropText", resourceCulture);
            }
        }
        
        internal static string WeldmentQtySimpleHint {
            get {
                return ResourceManager.GetString("WeldmentQtySimpleHint", resourceCulture);
            }
        }
        
        internal static string WeldmentQtySimpleText {
            get {
                return ResourceManager.GetString("WeldmentQtySimpleText", resourceCulture);
            }
        }
        
        internal static string WeldmentQtySymBodyHint {
            get {
                return ResourceManager.GetString("WeldmentQtySymBodyHint", resourceCulture);
            }
        }
        
        internal static string WeldmentQtySymBodyText {
            get {
                return ResourceManager.GetString("WeldmentQtySymBodyText", resourceCulture);
            }
        }
        
        internal static string WeldmentQtySymHint {
            get {
                return ResourceManager.GetString("WeldmentQtySymHint", resourceCulture);
            }
        }
        
        internal static string WeldmentQtySymListeHint {
            get {
                return ResourceManager.GetString("WeldmentQtySymListeHint", resourceCulture);
            }
        }
        
        internal static string WeldmentQtySymListeText {
            get {
                return ResourceManager.GetString("WeldmentQtySymListeText", resourceCulture);
            }
        }
        
        internal static string WeldmentQtySymText {
            get {
                return ResourceManager.GetString("WeldmentQtySymText", resourceCulture);
            }
        }
        
        internal static string WeldmentQtyText {
            get {
                return ResourceManager.GetString("WeldmentQtyText", resourceCulture);
            }
        }
        
        internal static string Weldments_v25r1OptionsPageHint {
            get {
                return ResourceManager.GetString("Weldments_v25r1OptionsPageHint", resourceCulture);
            }
        }
        
        internal static string Weldments_v25r1OptionsPageText {
            get {
                return ResourceManager.GetString("Weldments_v25r1OptionsPageText", resourceCulture);
            }
        }
        
        internal static string WidthText {
            get {
                return ResourceManager.GetString("WidthText", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap WoodRectangleProfile {
            get {
                object obj = ResourceManager.GetObject("WoodRectangleProfile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WoodSquareProfile {
            get {
                object obj = ResourceManager.GetObject("WoodSquareProfile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Word {
            get {
                object obj = ResourceManager.GetObject("Word", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
#pragma warning restore 1591
