/*
 * Writes one text line per device operation event with FileWriter.WriteLine, into a file per day
 * inside a folder per month. The three Log overloads all funnel into OutputLog. OutputLog drops
 * every event while logging is disabled and skips repeats of the current run state or of the last
 * error, then asks CreateLogMessage for the line. Each line holds the time, then the station ID
 * once a StationId event has been logged (the port name before that), then the event text and the
 * sender. The instance keeps the last run state, the last error message and the station ID between
 * calls, so the order of Log calls changes what is written.
 */
using System;
using System.Collections.Generic;
using FR850_DeviceCommunication.CodeDefinitions;
using FR850_DeviceCommunication.Interface;

namespace FR850_DeviceCommunication
{
    /// <summary>
    /// The table above maps each setting-change and auto-calibration type to the label written
    /// before "=" in its line.
    /// </summary>
    internal class OperationLogger : IOperationLogger
    {
        // ログファイルの名前
        private static readonly string LogFileName = "FR850_Log";

        // ログヘッダー検索用 テーブル
        private static readonly Dictionary<OperationLogTypeCode, string> _logTypeTable
            = new Dictionary<OperationLogTypeCode, string>()
            {
                        { OperationLogTypeCode.ChangeSettingIsAutoShutOffEnabled, "Auto Shut-Off" },
                        { OperationLogTypeCode.ChangeSettingAutoShutOffActiveTime, "Auto Shut-Off Activate Time" },
                        { OperationLogTypeCode.ChangeSettingIsErrorAlarmEnabled, "Error Alarm" },
                        { OperationLogTypeCode.ChangeSettingIsReadyAlarmEnabled, "Ready Alarm" },
                        { OperationLogTypeCode.ChangeSettingIsOperationStatusTransitBuzzerEnabled, "Operation Status Transit Buzzer" },
                        { OperationLogTypeCode.ChangeSettingIsStandDetectAutoStartEnable, "Quick Start" },
                        { OperationLogTypeCode.ChangeSettingIsPresetLinkEnabled, "Preset Link" },
                        { OperationLogTypeCode.ChangeSettingPasswordLock, "Password Lock" },
                        { OperationLogTypeCode.ChangeSettingOffsetLockOnPartialLock, "Offset Lock on Partial Lock" },
                        { OperationLogTypeCode.ChangeSettingPresetSelectLockOnPartialLock, "Preset Select Lock on Partial Lock" },
                        { OperationLogTypeCode.ChangeSettingTempSetLockOnPartialLock, "Temp Set Lock on Partial Lock" },
                        { OperationLogTypeCode.ChangeSettingTimerSetLockOnPartialLock, "Timer Set Lock on Partial Lock" },
                        { OperationLogTypeCode.ChangeSettingFlowSetLockOnPartialLock, "Flow Set Lock on Partial Lock" },
                        { OperationLogTypeCode.ChangeSettingPassword, "Password" },
                        { OperationLogTypeCode.ChangeSettingTempUnit, "Temp Unit" },
                        { OperationLogTypeCode.ChangeSettingSettingTemp, "Ch1,Setting Temp" },
                        { OperationLogTypeCode.ChangeSettingTempOffset, "Ch1,Temp Offset" },
                        { OperationLogTypeCode.ChangeSettingFlow, "Ch1,Flow Value" },
                        { OperationLogTypeCode.ChangeSettingTimer, "Ch1,Timer Value" },
                        { OperationLogTypeCode.ChangeSettingTimerMode, "Ch1,Timer Mode" },
                        { OperationLogTypeCode.ChangeSettingPreset1Temp, "Ch1,Preset1 Temp" },
                        { OperationLogTypeCode.ChangeSettingPreset1Flow, "Ch1,Preset1 Flow Value" },
                        { OperationLogTypeCode.ChangeSettingPreset1Timer, "Ch1,Preset1 Timer Value" },
                        { OperationLogTypeCode.ChangeSettingPreset1TimerMode, "Ch1,Preset1 Timer Mode" },
                        { OperationLogTypeCode.ChangeSettingPreset2Temp, "Ch1,Preset2 Temp" },
                        { OperationLogTypeCode.ChangeSettingPreset2Flow, "Ch1,Preset2 Flow Value" },
                        { OperationLogTypeCode.ChangeSettingPreset2Timer, "Ch1,Preset2 Timer Value" },
                        { OperationLogTypeCode.ChangeSettingPreset2TimerMode, "Ch1,Preset2 Timer Mode" },
                        { OperationLogTypeCode.ChangeSettingPreset3Temp, "Ch1,Preset3 Temp" },
                        { OperationLogTypeCode.ChangeSettingPreset3Flow, "Ch1,Preset3 Flow Value" },
                        { OperationLogTypeCode.ChangeSettingPreset3Timer, "Ch1,Preset3 Timer Value" },
                        { OperationLogTypeCode.ChangeSettingPreset3TimerMode, "Ch1,Preset3 Timer Mode" },
                        { OperationLogTypeCode.ChangeSettingPreset4Temp, "Ch1,Preset4 Temp" },
                        { OperationLogTypeCode.ChangeSettingPreset4Flow, "Ch1,Preset4 Flow Value" },
                        { OperationLogTypeCode.ChangeSettingPreset4Timer, "Ch1,Preset4 Timer Value" },
                        { OperationLogTypeCode.ChangeSettingPreset4TimerMode, "Ch1,Preset4 Timer Mode" },
                        { OperationLogTypeCode.ChangeSettingPreset5Temp, "Ch1,Preset5 Temp" },
                        { OperationLogTypeCode.ChangeSettingPreset5Flow, "Ch1,Preset5 Flow Value" },
                        { OperationLogTypeCode.ChangeSettingPreset5Timer, "Ch1,Preset5 Timer Value" },
                        { OperationLogTypeCode.ChangeSettingPreset5TimerMode, "Ch1,Preset5 Timer Mode" },
                        { OperationLogTypeCode.ChangeSettingOperatePreset, "Ch1,Operate Preset" },
                        { OperationLogTypeCode.ChangeSettingNumberOfLinkPreset, "Ch1,Number of Link Preset" },
                        { OperationLogTypeCode.ChangeSettingLinkPreset1, "Ch1,Link Preset1" },
                        { OperationLogTypeCode.ChangeSettingLinkPreset2, "Ch1,Link Preset2" },
                        { OperationLogTypeCode.ChangeSettingLinkPreset3, "Ch1,Link Preset3" },
                        { OperationLogTypeCode.ChangeSettingLinkPreset4, "Ch1,Link Preset4" },
                        { OperationLogTypeCode.ChangeSettingLinkPreset5, "Ch1,Link Preset5" },
                        { OperationLogTypeCode.AutoCalMeasureTemp, "AutoCal Measure Temp" },
                        { OperationLogTypeCode.AutoCalTempOffset, "AutoCal Ch1,Temp Offset" },
            };


        // ログファイル出力ディレクトリ
        private string _logFileDirectory = string.Empty;

        // ポート名
        private string _portName = string.Empty;

        // 局ID
        private string _stationId = string.Empty;

        // true : ログ出力する、 false : ログ出力しない
        private bool _isEnable = true;

        // 直近の運転状態ログ
        private OperationLogTypeCode _currentOperationStatus = OperationLogTypeCode.OperationStandby;

        // 直近のエラーメッセージ
        private string _errMessage = "";


        /// <summary>
        /// Starts in the standby run state with no error or station ID recorded, so a first
        /// OperationStandby event is not written.
        /// </summary>
        public OperationLogger(string logFileDirectory, string portName, bool isEnable)
        {
            this._logFileDirectory = logFileDirectory;
            this._portName = portName;
            this._isEnable = isEnable;
        }

        /// <summary>
        /// Takes effect on the next Log call. While false, events are neither written nor counted
        /// for the repeat checks, so the first run-state event after re-enabling is compared with
        /// the state from before.
        /// </summary>
        public void SetEnable(bool isEnable)
        {
            _isEnable = isEnable;
        }

        /// <summary>
        /// Changes only the fallback prefix; once a station ID has been logged, it takes precedence
        /// over this name.
        /// </summary>
        public void SetValidPort(string port_name)
        {
            _portName = port_name;
        }

        /// <summary>
        /// Logs with an empty message and sender None, so the line ends with no sender text.
        /// </summary>
        public void Log(OperationLogTypeCode type)
        {
            OutputLog(type, string.Empty, OperationLogSenderCode.None);
        }

        /// <summary>
        /// Same as the one-argument overload, but the sender's name is written at the end of the
        /// line.
        /// </summary>
        public void Log(OperationLogTypeCode type, OperationLogSenderCode sender)
        {
            OutputLog(type, string.Empty, sender);
        }

        /// <summary>
        /// Where the message goes depends on the type. It is the value after "=" for setting types,
        /// the whole text for Error and the ID for StationId. Run-state, Connected and Disconnected
        /// lines ignore it.
        /// </summary>
        public void Log(OperationLogTypeCode type, string message, OperationLogSenderCode sender)
        {
            OutputLog(type, message, sender);
        }

        private void OutputLog(OperationLogTypeCode type, string message, OperationLogSenderCode sender)
        {
            if (!this._isEnable)
            {
                return;
            }

            // Run-state events are written only on change. Example: Start, Start, Cooling, Cooling
            // gives two lines, Start and Cooling. Other event types leave the state alone, so
            // Start, Connected, Start writes only the first Start.
            if (type == OperationLogTypeCode.OperationStart ||
                type == OperationLogTypeCode.OperationCooling ||
                type == OperationLogTypeCode.OperationStandby)
            {
                if (this._currentOperationStatus == type)
                {
                    return;
                }
                else
                {
                    this._currentOperationStatus = type;
                }
            }
            else if (type == OperationLogTypeCode.Error)
            {
                // An error is skipped only when the previous state is Error with the same text.
                // Example: Error "E1", Error "E1", Error "E2", Start writes E1, E2 and Start.
                // Recording Error as the state also makes the next Standby or Start count as a
                // change.
                if (this._currentOperationStatus == type
                    && this._errMessage == message)
                {
                    return;
                }
                else
                {
                    this._currentOperationStatus = type;
                    this._errMessage = message;
                }
            }

            // The path is worked out anew for each line, so writes move to a new file each day and
            // a new folder each month.
            FileWriter.WriteLine(this.GetLogFilePath(), this.CreateLogMessage(type, message, sender));
        }

        private string GetLogFilePath()
        {
            // Builds directory\yyyy_MM\FR850_Log plus yyyyMMdd plus .log with backslash
            // separators. The directory is used as given, so a trailing backslash on it yields a
            // doubled one.
            return this._logFileDirectory + "\\" + DateTime.Now.ToString("yyyy_MM") + "\\" + LogFileName +
                    DateTime.Now.ToString("yyyyMMdd") + ".log";
        }

        private string CreateLogMessage(OperationLogTypeCode type, string message, OperationLogSenderCode sender)
        {
            string logMsg = string.Empty;
            // Sender None gives empty sender text; any other sender is written as its enum member
            // name.
            string senderCode = sender == OperationLogSenderCode.None ? string.Empty : sender.ToString();

            // Each line starts with the local time as 24-hour HH:mm:ss.
            logMsg = logMsg + DateTime.Now.ToString("HH:mm:ss");

            //Station IDが取得済みならStation IDを、それ以外はPort名を記録する
            if (this._stationId.Length != 0)
            {
                // A non-empty station ID wins over the port name. When both are empty, the line
                // has no prefix and goes straight to the event text.
                logMsg = logMsg + " " + this._stationId;
            }
            else if (this._portName.Length != 0)
            {
                logMsg = logMsg + " " + this._portName;
            }

            // Types not listed below get only the time and the prefix.
            switch (type)
            {
                case OperationLogTypeCode.Connected:
                    logMsg += " Connection";
                    break;
                case OperationLogTypeCode.Disconnected:
                    logMsg += " Disconnect";
                    break;
                // This line carries the prefix chosen before the assignment below, which is the
                // port name on the first StationId event. Every line after it carries the new ID.
                case OperationLogTypeCode.StationId:
                    logMsg += " Station ID=" + message;
                    this._stationId = message;
                    break;
                case OperationLogTypeCode.ChangeSettingIsAutoShutOffEnabled:
                case OperationLogTypeCode.ChangeSettingAutoShutOffActiveTime:
                case OperationLogTypeCode.ChangeSettingIsErrorAlarmEnabled:
                case OperationLogTypeCode.ChangeSettingIsReadyAlarmEnabled:
                case OperationLogTypeCode.ChangeSettingIsOperationStatusTransitBuzzerEnabled:
                case OperationLogTypeCode.ChangeSettingIsStandDetectAutoStartEnable:
                case OperationLogTypeCode.ChangeSettingIsPresetLinkEnabled:
                case OperationLogTypeCode.ChangeSettingPasswordLock:
                case OperationLogTypeCode.ChangeSettingOffsetLockOnPartialLock:
                case OperationLogTypeCode.ChangeSettingPresetSelectLockOnPartialLock:
                case OperationLogTypeCode.ChangeSettingTempSetLockOnPartialLock:
                case OperationLogTypeCode.ChangeSettingTimerSetLockOnPartialLock:
                case OperationLogTypeCode.ChangeSettingFlowSetLockOnPartialLock:
                case OperationLogTypeCode.ChangeSettingPassword:
                case OperationLogTypeCode.ChangeSettingTempUnit:
                case OperationLogTypeCode.ChangeSettingSettingTemp:
                case OperationLogTypeCode.ChangeSettingTempOffset:
                case OperationLogTypeCode.ChangeSettingFlow:
                case OperationLogTypeCode.ChangeSettingTimer:
                case OperationLogTypeCode.ChangeSettingTimerMode:
                case OperationLogTypeCode.ChangeSettingPreset1Temp:
                case OperationLogTypeCode.ChangeSettingPreset1Flow:
                case OperationLogTypeCode.ChangeSettingPreset1Timer:
                case OperationLogTypeCode.ChangeSettingPreset1TimerMode:
                case OperationLogTypeCode.ChangeSettingPreset2Temp:
                case OperationLogTypeCode.ChangeSettingPreset2Flow:
                case OperationLogTypeCode.ChangeSettingPreset2Timer:
                case OperationLogTypeCode.ChangeSettingPreset2TimerMode:
                case OperationLogTypeCode.ChangeSettingPreset3Temp:
                case OperationLogTypeCode.ChangeSettingPreset3Flow:
                case OperationLogTypeCode.ChangeSettingPreset3Timer:
                case OperationLogTypeCode.ChangeSettingPreset3TimerMode:
                case OperationLogTypeCode.ChangeSettingPreset4Temp:
                case OperationLogTypeCode.ChangeSettingPreset4Flow:
                case OperationLogTypeCode.ChangeSettingPreset4Timer:
                case OperationLogTypeCode.ChangeSettingPreset4TimerMode:
                case OperationLogTypeCode.ChangeSettingPreset5Temp:
                case OperationLogTypeCode.ChangeSettingPreset5Flow:
                case OperationLogTypeCode.ChangeSettingPreset5Timer:
                case OperationLogTypeCode.ChangeSettingPreset5TimerMode:
                case OperationLogTypeCode.ChangeSettingOperatePreset:
                case OperationLogTypeCode.ChangeSettingNumberOfLinkPreset:
                case OperationLogTypeCode.ChangeSettingLinkPreset1:
                case OperationLogTypeCode.ChangeSettingLinkPreset2:
                case OperationLogTypeCode.ChangeSettingLinkPreset3:
                case OperationLogTypeCode.ChangeSettingLinkPreset4:
                case OperationLogTypeCode.ChangeSettingLinkPreset5:
                case OperationLogTypeCode.AutoCalMeasureTemp:
                case OperationLogTypeCode.AutoCalTempOffset:
                    // Every type in this group has an entry in _logTypeTable, so the lookup finds
                    // a label. A line reads e.g. "HH:mm:ss COM3 Temp Unit=F " with a trailing
                    // space when the sender is None.
                    logMsg = logMsg + " " + _logTypeTable[type] + "=" + message + " " + senderCode;
                    break;
                // Error lines carry the raw message text with no label in front.
                case OperationLogTypeCode.Error:
                    logMsg = logMsg + " " + message + " " + senderCode;
                    break;
                case OperationLogTypeCode.OperationStart:
                    logMsg = logMsg + " " + "Operation Start" + " " + senderCode;
                    break;
                case OperationLogTypeCode.OperationCooling:
                    logMsg = logMsg + " " + "Operation Cooling" + " " + senderCode;
                    break;
                case OperationLogTypeCode.OperationStandby:
                    logMsg = logMsg + " " + "Operation Standby" + " " + senderCode;
                    break;
            }

            // The returned text already ends in CR LF.
            logMsg += "\r\n";

            return logMsg;
        }
    }
}
