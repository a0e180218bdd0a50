namespace FX305_SolderingStationApp.Properties {
    using System;
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FX305_SolderingStationApp.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   このリソース クラスを使用して、現在のスレッドのカレント カルチャをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ApplicationFontFamily {
            get {
                return ResourceManager.GetString("ApplicationFontFamily", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_ConditionSetting_LeakVoltageMeasurementSetting {
            get {
                return ResourceManager.GetString("AutomaticCalibration_ConditionSetting_LeakVoltageMeasurementSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_ConditionSetting_NumberOfRetries {
            get {
                return ResourceManager.GetString("AutomaticCalibration_ConditionSetting_NumberOfRetries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_ConditionSetting_TemperatureCalibrationRangeMinus {
            get {
                return ResourceManager.GetString("AutomaticCalibration_ConditionSetting_TemperatureCalibrationRangeMinus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_ConditionSetting_TemperatureCalibrationRangePlus {
            get {
                return ResourceManager.GetString("AutomaticCalibration_ConditionSetting_TemperatureCalibrationRangePlus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_ConditionSetting_TipToGroundResistanceMeasurement {
            get {
                return ResourceManager.GetString("AutomaticCalibration_ConditionSetting_TipToGroundResistanceMeasurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_ConditionSetting_Tittle {
            get {
                return ResourceManager.GetString("AutomaticCalibration_ConditionSetting_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_Instruction_AfterMeasuringTheResistance {
            get {
                return ResourceManager.GetString("AutomaticCalibration_Instruction_AfterMeasuringTheResistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_Instruction_AfterMeasuringTheTemperature {
            get {
                return ResourceManager.GetString("AutomaticCalibration_Instruction_AfterMeasuringTheTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_Instruction_AfterMeasuringTheVoltage {
            get {
                return ResourceManager.GetString("AutomaticCalibration_Instruction_AfterMeasuringTheVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_Instruction_ChangingOffset {
            get {
                return ResourceManager.GetString("AutomaticCalibration_Instruction_ChangingOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_Instruction_ResultFail {
            get {
                return ResourceManager.GetString("AutomaticCalibration_Instruction_ResultFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_Instruction_ResultPass {
            get {
                return ResourceManager.GetString("AutomaticCalibration_Instruction_ResultPass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_Instruction_SetConditionsIfRequiredAndStart {
            get {
                return ResourceManager.GetString("AutomaticCalibration_Instruction_SetConditionsIfRequiredAndStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_Tittle {
            get {
                return ResourceManager.GetString("AutomaticCalibration_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_ToolTip_CalibrationResultHistory {
            get {
                return ResourceManager.GetString("AutomaticCalibration_ToolTip_CalibrationResultHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_ToolTip_CheckWhenReplacingTip {
            get {
                return ResourceManager.GetString("AutomaticCalibration_ToolTip_CheckWhenReplacingTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string AutomaticCalibration_ToolTip_ConditionSetting {
            get {
                return ResourceManager.GetString("AutomaticCalibration_ToolTip_ConditionSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Button_AutoSave {
            get {
                return ResourceManager.GetString("Button_AutoSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Button_Close {
            get {
                return ResourceManager.GetString("Button_Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Button_Confirm {
            get {
                return ResourceManager.GetString("Button_Confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Button_FirmUpdate {
            get {
                return ResourceManager.GetString("Button_FirmUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Button_Graph {
            get {
                return ResourceManager.GetString("Button_Graph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Button_InputPassword {
            get {
                return ResourceManager.GetString("Button_InputPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Button_Load {
            get {
                return ResourceManager.GetString("Button_Load", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Button_MonitorMode {
            get {
                return ResourceManager.GetString("Button_MonitorMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Button_Save {
            get {
                return ResourceManager.GetString("Button_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Button_Search {
            get {
                return ResourceManager.GetString("Button_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Button_Start {
            get {
                return ResourceManager.GetString("Button_Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Button_Stop {
            get {
                return ResourceManager.GetString("Button_Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Button_UpdateCancel {
            get {
                return ResourceManager.GetString("Button_UpdateCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Button_UpdateConfirm {
            get {
                return ResourceManager.GetString("Button_UpdateConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_AllID {
            get {
                return ResourceManager.GetString("CalibrationResult_AllID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_AllPot {
            get {
                return ResourceManager.GetString("CalibrationResult_AllPot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_AllSolderType {
            get {
                return ResourceManager.GetString("CalibrationResult_AllSolderType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_CalibrationDate {
            get {
                return ResourceManager.GetString("CalibrationResult_CalibrationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_Date {
            get {
                return ResourceManager.GetString("CalibrationResult_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_Label {
            get {
                return ResourceManager.GetString("CalibrationResult_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_LeakVoltage {
            get {
                return ResourceManager.GetString("CalibrationResult_LeakVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_LifeTimerTime {
            get {
                return ResourceManager.GetString("CalibrationResult_LifeTimerTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_MeasuredTemperatureAfterCalibration {
            get {
                return ResourceManager.GetString("CalibrationResult_MeasuredTemperatureAfterCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_MeasuredTemperatureBeforeCalibration {
            get {
                return ResourceManager.GetString("CalibrationResult_MeasuredTemperatureBeforeCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_NoID {
            get {
                return ResourceManager.GetString("CalibrationResult_NoID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_NumberOfHistories {
            get {
                return ResourceManager.GetString("CalibrationResult_NumberOfHistories", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_OffsetAfterCalibration {
            get {
                return ResourceManager.GetString("CalibrationResult_OffsetAfterCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_OffsetBeforeCalibration {
            get {
                return ResourceManager.GetString("CalibrationResult_OffsetBeforeCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_PotSize {
            get {
                return ResourceManager.GetString("CalibrationResult_PotSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_PotSize100 {
            get {
                return ResourceManager.GetString("CalibrationResult_PotSize100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_PotSize50 {
            get {
                return ResourceManager.GetString("CalibrationResult_PotSize50", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_PotSize75 {
            get {
                return ResourceManager.GetString("CalibrationResult_PotSize75", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_SettingTemp {
            get {
                return ResourceManager.GetString("CalibrationResult_SettingTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_SolderType {
            get {
                return ResourceManager.GetString("CalibrationResult_SolderType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_StationID {
            get {
                return ResourceManager.GetString("CalibrationResult_StationID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_TemperatureCalibrationRange {
            get {
                return ResourceManager.GetString("CalibrationResult_TemperatureCalibrationRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_TipReplacementFlagSetting {
            get {
                return ResourceManager.GetString("CalibrationResult_TipReplacementFlagSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_TipToGroundResistance {
            get {
                return ResourceManager.GetString("CalibrationResult_TipToGroundResistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResult_Tittle {
            get {
                return ResourceManager.GetString("CalibrationResult_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResultGraph_CalibrationDate {
            get {
                return ResourceManager.GetString("CalibrationResultGraph_CalibrationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResultGraph_CalibrationResult {
            get {
                return ResourceManager.GetString("CalibrationResultGraph_CalibrationResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResultGraph_MeasuredTemperature {
            get {
                return ResourceManager.GetString("CalibrationResultGraph_MeasuredTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResultGraph_MeasuredTemperatureAfterCalibration {
            get {
                return ResourceManager.GetString("CalibrationResultGraph_MeasuredTemperatureAfterCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResultGraph_Number {
            get {
                return ResourceManager.GetString("CalibrationResultGraph_Number", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResultGraph_Offset {
            get {
                return ResourceManager.GetString("CalibrationResultGraph_Offset", resourceCulture);
            }
        }

        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResultGraph_OffsetAfterCalibration {
            get {
                return ResourceManager.GetString("CalibrationResultGraph_OffsetAfterCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string CalibrationResultGraph_Tittle {
            get {
                return ResourceManager.GetString("CalibrationResultGraph_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ConnectFail_Message {
            get {
                return ResourceManager.GetString("ConnectFail_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ConnectFail_Title {
            get {
                return ResourceManager.GetString("ConnectFail_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Dialog_Cancel {
            get {
                return ResourceManager.GetString("Dialog_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Dialog_ChangePassword {
            get {
                return ResourceManager.GetString("Dialog_ChangePassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Dialog_ConfirmPassword {
            get {
                return ResourceManager.GetString("Dialog_ConfirmPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Dialog_InputPassword {
            get {
                return ResourceManager.GetString("Dialog_InputPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Dialog_NewPassword {
            get {
                return ResourceManager.GetString("Dialog_NewPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Dialog_SetPassword {
            get {
                return ResourceManager.GetString("Dialog_SetPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Exit_Message {
            get {
                return ResourceManager.GetString("Exit_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Exit_Title {
            get {
                return ResourceManager.GetString("Exit_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string FirmUpdateConfirm_Tittle {
            get {
                return ResourceManager.GetString("FirmUpdateConfirm_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon に型指定された、ローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Icon daltelio_apri {
            get {
                object obj = ResourceManager.GetObject("daltelio_apri", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap に型指定された、ローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap daltelio_apri_icon_metal_BD_20200325 {
            get {
                object obj = ResourceManager.GetObject("daltelio_apri_icon_metal_BD_20200325", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string InstIdIndex {
            get {
                return ResourceManager.GetString("InstIdIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string InstVerInfoIndex {
            get {
                return ResourceManager.GetString("InstVerInfoIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string LICENSE {
            get {
                return ResourceManager.GetString("LICENSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string MainWindowFunction_AutoCalibration {
            get {
                return ResourceManager.GetString("MainWindowFunction_AutoCalibration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string MainWindowFunction_GraphDisplay {
            get {
                return ResourceManager.GetString("MainWindowFunction_GraphDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string MainWindowFunction_OffsetChange {
            get {
                return ResourceManager.GetString("MainWindowFunction_OffsetChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string MainWindowFunction_ParameterSetting {
            get {
                return ResourceManager.GetString("MainWindowFunction_ParameterSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string MainWindowFunction_TempChange {
            get {
                return ResourceManager.GetString("MainWindowFunction_TempChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_File {
            get {
                return ResourceManager.GetString("Menu_File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_File_Exit {
            get {
                return ResourceManager.GetString("Menu_File_Exit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_File_PortSearch {
            get {
                return ResourceManager.GetString("Menu_File_PortSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_File_PortSelection {
            get {
                return ResourceManager.GetString("Menu_File_PortSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Help {
            get {
                return ResourceManager.GetString("Menu_Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Help_StationVersionInfo {
            get {
                return ResourceManager.GetString("Menu_Help_StationVersionInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Help_VersionInfo {
            get {
                return ResourceManager.GetString("Menu_Help_VersionInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Management {
            get {
                return ResourceManager.GetString("Menu_Management", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Management_FileStorageLocation {
            get {
                return ResourceManager.GetString("Menu_Management_FileStorageLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Management_FileStorageLocation_AutomaticCalibrationResultFile {
            get {
                return ResourceManager.GetString("Menu_Management_FileStorageLocation_AutomaticCalibrationResultFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Management_FileStorageLocation_ParameterSettingFile {
            get {
                return ResourceManager.GetString("Menu_Management_FileStorageLocation_ParameterSettingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Management_FileStorageLocation_TipTemperatureMonitorFile {
            get {
                return ResourceManager.GetString("Menu_Management_FileStorageLocation_TipTemperatureMonitorFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Management_TipTemperatureMoniterFileSplitInterval {
            get {
                return ResourceManager.GetString("Menu_Management_TipTemperatureMoniterFileSplitInterval", resourceCulture);
            }
        }

        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Management_TipTemperatureMonitorAutoSave {
            get {
                return ResourceManager.GetString("Menu_Management_TipTemperatureMonitorAutoSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Management_TipTemperatureMonitorAutoSave_Off {
            get {
                return ResourceManager.GetString("Menu_Management_TipTemperatureMonitorAutoSave_Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Management_TipTemperatureMonitorAutoSave_On {
            get {
                return ResourceManager.GetString("Menu_Management_TipTemperatureMonitorAutoSave_On", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Setting {
            get {
                return ResourceManager.GetString("Menu_Setting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Setting_Language {
            get {
                return ResourceManager.GetString("Menu_Setting_Language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Setting_Language_Chinese {
            get {
                return ResourceManager.GetString("Menu_Setting_Language_Chinese", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Setting_Language_English {
            get {
                return ResourceManager.GetString("Menu_Setting_Language_English", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Setting_Language_Japanese {
            get {
                return ResourceManager.GetString("Menu_Setting_Language_Japanese", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Setting_Select_305 {
            get {
                return ResourceManager.GetString("Menu_Setting_Select_305", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Setting_Select_805 {
            get {
                return ResourceManager.GetString("Menu_Setting_Select_805", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Setting_Select_850 {
            get {
                return ResourceManager.GetString("Menu_Setting_Select_850", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Setting_Select_971 {
            get {
                return ResourceManager.GetString("Menu_Setting_Select_971", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Setting_Select_972 {
            get {
                return ResourceManager.GetString("Menu_Setting_Select_972", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Setting_Select_973 {
            get {
                return ResourceManager.GetString("Menu_Setting_Select_973", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Setting_Select_App {
            get {
                return ResourceManager.GetString("Menu_Setting_Select_App", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Setting_Tempmode {
            get {
                return ResourceManager.GetString("Menu_Setting_Tempmode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Setting_Tempmode_C {
            get {
                return ResourceManager.GetString("Menu_Setting_Tempmode_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Menu_Setting_Tempmode_F {
            get {
                return ResourceManager.GetString("Menu_Setting_Tempmode_F", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ModeSelection_Message {
            get {
                return ResourceManager.GetString("ModeSelection_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ModeSelection_Tittle {
            get {
                return ResourceManager.GetString("ModeSelection_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string NoSave_Message {
            get {
                return ResourceManager.GetString("NoSave_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string NoSave_Title {
            get {
                return ResourceManager.GetString("NoSave_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string NotConnect_Message {
            get {
                return ResourceManager.GetString("NotConnect_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string NotConnect_Tittle {
            get {
                return ResourceManager.GetString("NotConnect_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string OffsetChange_Instruction {
            get {
                return ResourceManager.GetString("OffsetChange_Instruction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string OffsetChange_Tittle {
            get {
                return ResourceManager.GetString("OffsetChange_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string OffsetChangeNotice_Message {
            get {
                return ResourceManager.GetString("OffsetChangeNotice_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string OffsetChangeNotice_Title {
            get {
                return ResourceManager.GetString("OffsetChangeNotice_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string OverwriteError_Message {
            get {
                return ResourceManager.GetString("OverwriteError_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string OverwriteError_Tittle {
            get {
                return ResourceManager.GetString("OverwriteError_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterError_Message {
            get {
                return ResourceManager.GetString("ParameterError_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterError_Tittle {
            get {
                return ResourceManager.GetString("ParameterError_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_AlarmMenu {
            get {
                return ResourceManager.GetString("ParameterSetting_AlarmMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_AlarmMenu_ErrorAlarm {
            get {
                return ResourceManager.GetString("ParameterSetting_AlarmMenu_ErrorAlarm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_AlarmMenu_LowTempAlarm {
            get {
                return ResourceManager.GetString("ParameterSetting_AlarmMenu_LowTempAlarm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_AlarmMenu_ReadyAlarm {
            get {
                return ResourceManager.GetString("ParameterSetting_AlarmMenu_ReadyAlarm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_LifeTimerMenu {
            get {
                return ResourceManager.GetString("ParameterSetting_LifeTimerMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_LifeTimerMenu_ONOFF {
            get {
                return ResourceManager.GetString("ParameterSetting_LifeTimerMenu_ONOFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_LifeTimerMenu_Time {
            get {
                return ResourceManager.GetString("ParameterSetting_LifeTimerMenu_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_LockMenu {
            get {
                return ResourceManager.GetString("ParameterSetting_LockMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_LockMenu_OffsetLock {
            get {
                return ResourceManager.GetString("ParameterSetting_LockMenu_OffsetLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_LockMenu_Password {
            get {
                return ResourceManager.GetString("ParameterSetting_LockMenu_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_LockMenu_PasswordLock {
            get {
                return ResourceManager.GetString("ParameterSetting_LockMenu_PasswordLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_LockMenu_PresetSelectLock {
            get {
                return ResourceManager.GetString("ParameterSetting_LockMenu_PresetSelectLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_LockMenu_TempSetLock {
            get {
                return ResourceManager.GetString("ParameterSetting_LockMenu_TempSetLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_ShutOffMenu {
            get {
                return ResourceManager.GetString("ParameterSetting_ShutOffMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_ShutOffMenu_ActivateTime {
            get {
                return ResourceManager.GetString("ParameterSetting_ShutOffMenu_ActivateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_ShutOffMenu_ONOFF {
            get {
                return ResourceManager.GetString("ParameterSetting_ShutOffMenu_ONOFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_ShutOffTimerMenu {
            get {
                return ResourceManager.GetString("ParameterSetting_ShutOffTimerMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_ShutOffTimerMenu_ONOFF {
            get {
                return ResourceManager.GetString("ParameterSetting_ShutOffTimerMenu_ONOFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_ShutOffTimerMenu_Time {
            get {
                return ResourceManager.GetString("ParameterSetting_ShutOffTimerMenu_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_SleepMenu {
            get {
                return ResourceManager.GetString("ParameterSetting_SleepMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_SleepMenu_ActivateTime {
            get {
                return ResourceManager.GetString("ParameterSetting_SleepMenu_ActivateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_SleepMenu_ONOFF {
            get {
                return ResourceManager.GetString("ParameterSetting_SleepMenu_ONOFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_SleepMenu_SleepTemp {
            get {
                return ResourceManager.GetString("ParameterSetting_SleepMenu_SleepTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_SolderPotMenu {
            get {
                return ResourceManager.GetString("ParameterSetting_SolderPotMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_SolderPotMenu_PotSize {
            get {
                return ResourceManager.GetString("ParameterSetting_SolderPotMenu_PotSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_SolderPotMenu_SolderType {
            get {
                return ResourceManager.GetString("ParameterSetting_SolderPotMenu_SolderType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_Square {
            get {
                return ResourceManager.GetString("ParameterSetting_Square", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_StationID {
            get {
                return ResourceManager.GetString("ParameterSetting_StationID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_OffsetTemp {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_OffsetTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_Preset1Func {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_Preset1Func", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_Preset1Temp {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_Preset1Temp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_Preset2Func {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_Preset2Func", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_Preset2Temp {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_Preset2Temp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_Preset3Func {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_Preset3Func", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_Preset3Temp {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_Preset3Temp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_Preset4Func {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_Preset4Func", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_Preset4Temp {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_Preset4Temp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_Preset5Func {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_Preset5Func", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_Preset5Temp {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_Preset5Temp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_SettingItem {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_SettingItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_SettingItem_Preset1 {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_SettingItem_Preset1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_SettingItem_Preset2 {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_SettingItem_Preset2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_SettingItem_Preset3 {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_SettingItem_Preset3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_SettingItem_Preset4 {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_SettingItem_Preset4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_SettingItem_Preset5 {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_SettingItem_Preset5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_SettingItem_SettingTemp {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_SettingItem_SettingTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_TempMenu_SettingTemp {
            get {
                return ResourceManager.GetString("ParameterSetting_TempMenu_SettingTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_Tittle {
            get {
                return ResourceManager.GetString("ParameterSetting_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_Unit_Time {
            get {
                return ResourceManager.GetString("ParameterSetting_Unit_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_Unit_Time_Hour {
            get {
                return ResourceManager.GetString("ParameterSetting_Unit_Time_Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string ParameterSetting_Unit_Time_Min {
            get {
                return ResourceManager.GetString("ParameterSetting_Unit_Time_Min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Password_Hide {
            get {
                return ResourceManager.GetString("Password_Hide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Password_Label {
            get {
                return ResourceManager.GetString("Password_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Password_Show {
            get {
                return ResourceManager.GetString("Password_Show", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Password_Tittle {
            get {
                return ResourceManager.GetString("Password_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string PasswordError_Message {
            get {
                return ResourceManager.GetString("PasswordError_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string PasswordError_Tittle {
            get {
                return ResourceManager.GetString("PasswordError_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string PortSelection_Title {
            get {
                return ResourceManager.GetString("PortSelection_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Save_Message {
            get {
                return ResourceManager.GetString("Save_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Save_Tittle {
            get {
                return ResourceManager.GetString("Save_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string StationVersionInfo_Title {
            get {
                return ResourceManager.GetString("StationVersionInfo_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string TempChange_Tittle {
            get {
                return ResourceManager.GetString("TempChange_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string TemperatureAxisSetting_MaximumTemperatureDisplayed {
            get {
                return ResourceManager.GetString("TemperatureAxisSetting_MaximumTemperatureDisplayed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string TemperatureAxisSetting_MinimumTemperatureDisplayed {
            get {
                return ResourceManager.GetString("TemperatureAxisSetting_MinimumTemperatureDisplayed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string TemperatureAxisSetting_ScaleInterval {
            get {
                return ResourceManager.GetString("TemperatureAxisSetting_ScaleInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string TemperatureAxisSetting_Tittle {
            get {
                return ResourceManager.GetString("TemperatureAxisSetting_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string TempUnitFail_Message {
            get {
                return ResourceManager.GetString("TempUnitFail_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string TempUnitFail_Title {
            get {
                return ResourceManager.GetString("TempUnitFail_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string TimeAxisSetting_LengthOfTimeDisplayed {
            get {
                return ResourceManager.GetString("TimeAxisSetting_LengthOfTimeDisplayed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string TimeAxisSetting_ScaleInterval {
            get {
                return ResourceManager.GetString("TimeAxisSetting_ScaleInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string TimeAxisSetting_Seconds {
            get {
                return ResourceManager.GetString("TimeAxisSetting_Seconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string TimeAxisSetting_Tittle {
            get {
                return ResourceManager.GetString("TimeAxisSetting_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string TipTemperatureMonitor_SensorTemperature {
            get {
                return ResourceManager.GetString("TipTemperatureMonitor_SensorTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string TipTemperatureMonitor_StationId {
            get {
                return ResourceManager.GetString("TipTemperatureMonitor_StationId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string TipTemperatureMonitor_TimeSeconds {
            get {
                return ResourceManager.GetString("TipTemperatureMonitor_TimeSeconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string TipTemperatureMonitor_Tittle {
            get {
                return ResourceManager.GetString("TipTemperatureMonitor_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string Update_Confirm {
            get {
                return ResourceManager.GetString("Update_Confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string UpdateError_Message {
            get {
                return ResourceManager.GetString("UpdateError_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string UpdateError_Tittle {
            get {
                return ResourceManager.GetString("UpdateError_Tittle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String に型指定された、ローカライズされた文字列を検索します。
        /// </summary>
        public static string VersionInfo_Title {
            get {
                return ResourceManager.GetString("VersionInfo_Title", resourceCulture);
            }
        }
    }
}
