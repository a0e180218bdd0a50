/*
 * Writes a timestamped line of text for connection, operation-state, setting-change,
 * auto-calibration and error events to a per-day log file inside a per-month folder. Every public
 * Log overload fills in defaults and calls OutputLog. OutputLog returns at once while logging is
 * disabled and drops a repeated operation state. Otherwise it builds the text with
 * CreateLogMessage and passes it, with the path from GetLogFilePath, to FileWriter.WriteLine. The
 * instance keeps state between calls: the last operation state written, and the station ID taken
 * from a StationId event, which from then on replaces the port name as the line prefix.
 */
using FX973_DeviceCommunication.CodeDefinitions;
using FX973_DeviceCommunication.Interface;
using System;
using System.Collections.Generic;

namespace FX973_DeviceCommunication
{
    class OperationLogger : IOperationLogger
    {
        /// <summary>
        /// Base of the file name; GetLogFilePath appends the day's date in yyyyMMdd form and
        /// ".log".
        /// </summary>
        private static readonly string LogFileName = "FX973_Log";
        /// <summary>
        /// Root folder set once by the constructor; every log path starts here.
        /// </summary>
        private string _logFileDirectory = string.Empty;
        /// <summary>
        /// Line prefix used only while no station ID has been logged; it stays empty until
        /// SetPortName is called, and until then lines carry no prefix at all.
        /// </summary>
        private string _portName = string.Empty;
        /// <summary>
        /// Filled only by a StationId event inside CreateLogMessage; once non-empty it takes
        /// precedence over _portName as the prefix. A StationId event with an empty message clears
        /// it again.
        /// </summary>
        private string _stationId = string.Empty;
        private bool _isEnable = true;
        /// <summary>
        /// Last operation state that was written, shared by all channels. Because it starts at
        /// OperationOFF, the first OperationOFF event after construction is not written. A CH1
        /// start followed by a CH2 start writes only the first line, because the channel is not
        /// part of the comparison.
        /// </summary>
        private OperationLogTypeCode _currentOperationStatus = OperationLogTypeCode.OperationOFF;

        #region ログ出力メッセージ
        /// <summary>
        /// Display labels for the setting-change and auto-calibration types. CreateLogMessage looks
        /// them up only in the switch cases that list these same types, so other types never reach
        /// the indexer. The AutoCalTempOffset label holds a {0} slot that receives the channel
        /// prefix.
        /// </summary>
        private static readonly Dictionary<OperationLogTypeCode, string> _logTypeTable = new Dictionary<OperationLogTypeCode, string>
        {
            {OperationLogTypeCode.ChangeSettingIsSleepEnabled               , "Sleep"                          },
            {OperationLogTypeCode.ChangeSettingIsAutoShutOffEnabled         , "Auto Shut-Off"                  },
            {OperationLogTypeCode.ChangeSettingAutoShutOffActiveTime        , "Auto Shut-Off Activate Time"    },
            {OperationLogTypeCode.ChangeSettingIsErrorAlarmEnabled          , "Error Alarm"                    },
            {OperationLogTypeCode.ChangeSettingIsReadyAlarmEnabled          , "Ready Alarm"                    },
            {OperationLogTypeCode.ChangeSettingLowTempAlarm                 , "Low Temp Alarm"                 },
            {OperationLogTypeCode.ChangeSettingPasswordLock                 , "Password Lock"                  },
            {OperationLogTypeCode.ChangeSettingOffsetLockOnPartialLock      , "Offset Lock on Partial Lock"    },
            {OperationLogTypeCode.ChangeSettingPresetSelectLockOnPartialLock, "Preset Select Lock on Partial Lock"},
            {OperationLogTypeCode.ChangeSettingTempSetLockOnPartialLock     , "Temp Set Lock on Partial Lock"  },
            {OperationLogTypeCode.ChangeSettingPassword                     , "Password"                       },
            {OperationLogTypeCode.ChangeSettingTempUnit                     , "Temp Unit"                      },
            {OperationLogTypeCode.ChangeSettingActiveChannel                , "Active Ch"                      },
            {OperationLogTypeCode.ChangeSettingAutoChannelChange            , "Auto Ch Change"                 },
            {OperationLogTypeCode.ChangeSettingVacuumMode                   , "Vacuum Mode"                    },
            {OperationLogTypeCode.ChangeSettingVacuumTime                   , "Vacuum Time"                    },
            {OperationLogTypeCode.ChangeSettingSettingTemp                  , "Setting Temp"                   },
            {OperationLogTypeCode.ChangeSettingTempOffset                   , "Temp Offset"                    },
            {OperationLogTypeCode.ChangeSettingPreset1                      , "Preset1 Temp"                   },
            {OperationLogTypeCode.ChangeSettingPreset2                      , "Preset2 Temp"                   },
            {OperationLogTypeCode.ChangeSettingPreset3                      , "Preset3 Temp"                   },
            {OperationLogTypeCode.ChangeSettingPreset4                      , "Preset4 Temp"                   },
            {OperationLogTypeCode.ChangeSettingPreset5                      , "Preset5 Temp"                   },
            {OperationLogTypeCode.ChangeSettingIsPreset1Enabled             , "Preset1 Func"                   },
            {OperationLogTypeCode.ChangeSettingIsPreset2Enabled             , "Preset2 Func"                   },
            {OperationLogTypeCode.ChangeSettingIsPreset3Enabled             , "Preset3 Func"                   },
            {OperationLogTypeCode.ChangeSettingIsPreset4Enabled             , "Preset4 Func"                   },
            {OperationLogTypeCode.ChangeSettingIsPreset5Enabled             , "Preset5 Func"                   },
            {OperationLogTypeCode.ChangeSettingOperatePreset                , "Operate Preset"                 },
            {OperationLogTypeCode.ChangeSettingSleepActiveTime              , "Sleep Active Time"              },
            {OperationLogTypeCode.ChangeSettingSleepTemp                    , "Sleep Temp"                     },
            {OperationLogTypeCode.ChangeSettingSw                           , "Sw"                             },
            {OperationLogTypeCode.AutoCalMeasureTemp                        , "AutoCal Measure Temp"           },
            {OperationLogTypeCode.AutoCalTempOffset                         , "AutoCal {0}Temp Offset"         },
        };
        /// <summary>
        /// Channel prefixes put in front of a label. All maps to an empty string, so channel-less
        /// events get no prefix. Each channel entry ends in a comma that joins it straight to the
        /// label, e.g. CH2 gives "Ch2,Operation Sleep". A ChannelStatus value without an entry here
        /// throws KeyNotFoundException in any case that looks it up.
        /// </summary>
        private static readonly Dictionary<ChannelStatus, string> _channelStatusTable = new Dictionary<ChannelStatus, string>
        {
            {ChannelStatus.All, "" },
            {ChannelStatus.CH1, "Ch1," },
            {ChannelStatus.CH2, "Ch2," },
            {ChannelStatus.CH3, "Ch3," },
        };
        #endregion ログ出力メッセージ

        #region コンストラクタ

        /// <summary>
        /// The directory is not checked or created here, and the argument replaces the field's
        /// initial true.
        /// </summary>
        public OperationLogger(string logFileDirectory, bool isEnable)
        {
            _logFileDirectory = logFileDirectory;
            _isEnable = isEnable; 
        }

        #endregion コンストラクタ

        #region パブリックメソッド

        /// <summary>
        /// Takes effect on the next Log call. While disabled, OutputLog returns before the
        /// duplicate check, so _currentOperationStatus is not updated and repeats are judged
        /// against the last state seen while enabled.
        /// </summary>
        public void SetEnable(bool isEnable)
        {
            _isEnable = isEnable;
        }

        /// <summary>
        /// Used as the prefix only while _stationId is empty.
        /// </summary>
        public void SetPortName(string portName)
        {
            _portName = portName;
        }

        /// <summary>
        /// Event with no text, no sender and no channel prefix, the form that suits Connected or
        /// Disconnected.
        /// </summary>
        public void Log(OperationLogTypeCode type)
        {
            OutputLog(type, string.Empty, OperationLogSenderCode.None, ChannelStatus.All);
        }

        /// <summary>
        /// Operation-state form: the message is empty, so only channel and sender vary.
        /// </summary>
        public void Log(OperationLogTypeCode type, OperationLogSenderCode sender, ChannelStatus channel)
        {
            OutputLog(type, string.Empty, sender, channel);
        }

        /// <summary>
        /// Channel defaults to All, so the line carries no channel prefix.
        /// </summary>
        public void Log(OperationLogTypeCode type, string message, OperationLogSenderCode sender)
        {
            OutputLog(type, message, sender, ChannelStatus.All);
        }

        public void Log(OperationLogTypeCode type, string message, OperationLogSenderCode sender, ChannelStatus channel)
        {
            OutputLog(type, message, sender, channel);
        }

        #endregion パブリックメソッド

        /// <summary>
        /// The only path to the file; all four Log overloads end here.
        /// </summary>
        private void OutputLog(OperationLogTypeCode type, string message, OperationLogSenderCode sender, ChannelStatus channel)
        {
            // ロギング無効だったら、処理をしない
            if (!_isEnable)
            {
                return;
            }

            // 動作状態の情報は重複している場合はスキップ
            if (type == OperationLogTypeCode.OperationStart  ||
                type == OperationLogTypeCode.OperationSleep  ||
                type == OperationLogTypeCode.OperationOFF)
            {
                // Only the three operation-state types take part in this check; every other type
                // is written each time, even if repeated.
                if (_currentOperationStatus == type)
                {
                    return;
                }

                // The state is recorded before the line is written.
                _currentOperationStatus = type;
            }

            // The path is rebuilt on every call from the current clock, so writes move to a new
            // file each day and a new folder each month without any rollover code.
            FileWriter.WriteLine(GetLogFilePath(), CreateLogMessage(type, message, sender, channel));
        }

        private string GetLogFilePath()
        {
            // Produces <directory>\yyyy_MM\FX973_LogyyyyMMdd.log, with the backslash separator
            // written into the text.
            return $"{_logFileDirectory}\\{DateTime.Now.ToString("yyyy_MM")}\\{LogFileName}{DateTime.Now.ToString("yyyyMMdd")}.log";
        }

        /// <summary>
        /// Builds "HH:mm:ss[ prefix] body[ sender]\r\n". A type not handled by the switch still
        /// produces a line with just the time and the prefix.
        /// </summary>
        private string CreateLogMessage(OperationLogTypeCode type, string message, OperationLogSenderCode sender, ChannelStatus channel)
        {
            string logMessage = string.Empty;
            // The enum name of the sender; None gives an empty string, so those lines end with the
            // space written before senderStr.
            string senderStr = sender == OperationLogSenderCode.None ? string.Empty : sender.ToString();

            logMessage += DateTime.Now.ToString("HH:mm:ss");

            // The station ID wins over the port name; with both empty the time is followed
            // directly by the body.
            if (_stationId.Length != 0)
            {
                logMessage += " " + _stationId;
            }
            else if (_portName.Length != 0)
            {
                logMessage += " " + _portName;
            }

            switch (type)
            {
                case OperationLogTypeCode.Connected:
                    logMessage += " Connection";
                    break;

                case OperationLogTypeCode.Disconnected:
                    logMessage += " Disconnect";
                    break;

                // The prefix for this line was added above, before _stationId changes, so the
                // StationId line itself still shows the port name. With port "COM3" and message
                // "ST01" it reads "HH:mm:ss COM3 Station ID=ST01", and the lines after it start
                // "HH:mm:ss ST01".
                case OperationLogTypeCode.StationId:
                    logMessage += " Station ID=" + message;
                    _stationId = message;
                    break;

                case OperationLogTypeCode.OperationStart:
                    logMessage += " " + _channelStatusTable[channel] + "Operation Start " + senderStr;
                    break;

                case OperationLogTypeCode.OperationSleep:
                    logMessage += " " + _channelStatusTable[channel] + "Operation Sleep " + senderStr;
                    break;

               case OperationLogTypeCode.OperationOFF:
                    logMessage += " " + _channelStatusTable[channel] + "Operation OFF " + senderStr;
                    break;

                // --- 設定変更 ---
                case OperationLogTypeCode.ChangeSettingIsSleepEnabled               :
                case OperationLogTypeCode.ChangeSettingIsAutoShutOffEnabled         :
                case OperationLogTypeCode.ChangeSettingAutoShutOffActiveTime        :
                case OperationLogTypeCode.ChangeSettingIsErrorAlarmEnabled          :
                case OperationLogTypeCode.ChangeSettingIsReadyAlarmEnabled          :
                case OperationLogTypeCode.ChangeSettingLowTempAlarm                 :
                case OperationLogTypeCode.ChangeSettingPasswordLock                 :
                case OperationLogTypeCode.ChangeSettingOffsetLockOnPartialLock      :
                case OperationLogTypeCode.ChangeSettingPresetSelectLockOnPartialLock:
                case OperationLogTypeCode.ChangeSettingTempSetLockOnPartialLock     :
                case OperationLogTypeCode.ChangeSettingPassword                     :
                case OperationLogTypeCode.ChangeSettingTempUnit                     :
                case OperationLogTypeCode.ChangeSettingActiveChannel                :
                case OperationLogTypeCode.ChangeSettingAutoChannelChange            :
                case OperationLogTypeCode.ChangeSettingVacuumMode                   :
                case OperationLogTypeCode.ChangeSettingVacuumTime                   :
                case OperationLogTypeCode.ChangeSettingSettingTemp                  :
                case OperationLogTypeCode.ChangeSettingTempOffset                   :
                case OperationLogTypeCode.ChangeSettingPreset1                      :
                case OperationLogTypeCode.ChangeSettingPreset2                      :
                case OperationLogTypeCode.ChangeSettingPreset3                      :
                case OperationLogTypeCode.ChangeSettingPreset4                      :
                case OperationLogTypeCode.ChangeSettingPreset5                      :
                case OperationLogTypeCode.ChangeSettingIsPreset1Enabled             :
                case OperationLogTypeCode.ChangeSettingIsPreset2Enabled             :
                case OperationLogTypeCode.ChangeSettingIsPreset3Enabled             :
                case OperationLogTypeCode.ChangeSettingIsPreset4Enabled             :
                case OperationLogTypeCode.ChangeSettingIsPreset5Enabled             :
                case OperationLogTypeCode.ChangeSettingOperatePreset                :
                case OperationLogTypeCode.ChangeSettingSleepActiveTime              :
                case OperationLogTypeCode.ChangeSettingSleepTemp                    :
                case OperationLogTypeCode.ChangeSettingSw                           :
                case OperationLogTypeCode.AutoCalMeasureTemp                        :
                    // Writes "label=value sender"; e.g. ChangeSettingSleepTemp with message
                    // "0200C", channel All and sender None gives " Sleep Temp=0200C ".
                    logMessage += " " + _channelStatusTable[channel] + _logTypeTable[type] + "=" + message + " " + senderStr;
                    break;

                case OperationLogTypeCode.AutoCalTempOffset :
                    // The channel prefix goes inside the label instead of before it: CH3 gives "
                    // AutoCal Ch3,Temp Offset=" followed by the message, and All gives "AutoCal
                    // Temp Offset".
                    logMessage += " " + string.Format(_logTypeTable[type], _channelStatusTable[channel]) + "=" + message + " " + senderStr;
                    break;

                // --- エラー ----
                case OperationLogTypeCode.Error:
                    // The message text is written as given, without a label or "=".
                    logMessage += " " + _channelStatusTable[channel] + message + " " + senderStr;
                    break;
            }

            // 最後に改行を付ける
            logMessage += "\r\n";

            return logMessage;
        }
    }
}
