/*
 * Converts the device's SYS and CHN setting files between CRLF-separated key=value text and the
 * ISystemParameter and IChannelParameter objects. Reading splits the text into lines and matches
 * the part before '=' against the file keys the object lists in OutPutParameter. It then parses
 * and range-checks the value, optionally logs a change, and assigns the property. Writing starts
 * from existing file text and replaces only the value after each known key, so other lines, their
 * order and unknown keys are kept. The Put methods fetch the file, drop its first four characters,
 * rewrite values, send the text back, then log changed lines.
 */
using System.Linq;
using FR850_DeviceCommunication.CodeDefinitions;
using FR850_DeviceCommunication.Interface;
using System;
using System.Collections.Generic;

namespace FR850_DeviceCommunication
{
    /// <summary>
    /// Every member is static and the class keeps no fields, so all state lives in the parameter
    /// objects, adapter and logger the caller passes in. Reading methods change the parameter
    /// object. Writing methods return new text and leave the object as it was. The Put methods also
    /// talk to the device and write operation-log entries.
    /// </summary>
    public class FileResultConverter
    {
        #region システムファイルデータの変換

        /// <summary>
        /// Sysファイル取得
        /// </summary>
        /// <param name="Com">FxDeviceCommunicator</param>
        /// <param name="SystemParameter">SystemParameter</param>
        /// <param name="OperationLogger">OperationLogger</param>
        /// <param name="Sender">OperationLogSenderCode</param>
        /// <param name="IsOutputLog">デバイスより読み込みを行った場合はTrue、外部ファイルを読み込んだ場合はFalse</param>
        public static void FileResultSystemParameterConver(IFxCommunicatorAdapter com, ISystemParameter systemParameter, IOperationLogger operationLogger, OperationLogSenderCode sender, bool isOutputLog)
        {
            try
            {
                // The SYS file is fetched from the device and parsed as it arrives. Unlike the Put
                // methods, no leading characters are removed first, so the first line is used only
                // if its text before '=' exactly equals a known key.
                string allFileDataText = com.GetFileAllText(FileTypeCode.Sys);
                // TempUnit reading is forced on here (true), so loading from the device can change
                // the temperature unit. The log flag and sender pass straight through, so the
                // caller decides whether differences from the current in-memory values are
                // recorded.
                ReadSystemParameterFile(systemParameter, allFileDataText, true, operationLogger, sender, isOutputLog);
            }
            catch(Exception ex)
            {
                // Any exception from the fetch, a parse or a range check reaches the caller.
                // ReadSystemParameterFile assigns line by line rather than all at once, so
                // properties assigned from lines before the failing one keep their new values.
                throw ex;
            }
        }
        /// <summary>
        /// SYSテキストを変換
        /// </summary>
        /// <param name="SystemParameter">SystemParameter</param>
        /// <param name="allFileDataText">SYSファイルテキスト文字列</param>
        /// <param name="IsTempModeReadable">Trueの場合のみ温度単位を読み込む</param>
        /// <param name="OperationLogger">OperationLogger</param>
        /// <param name="Sender">OperationLogSenderCode</param>
        /// <param name="IsOutputLog">デバイスより読み込みを行った場合はTrue、外部ファイルを読み込んだ場合はFalse</param>
        public static void ReadSystemParameterFile(ISystemParameter systemParameter, string allFileDataText, bool IsTempModeReadable, IOperationLogger operationLogger, OperationLogSenderCode sender, bool isOutputLog)
        {
            // Lines are split on CRLF only. Text using bare LF, such as "A=ON\nB=OFF", stays one
            // line; splitting that on '=' gives three parts, so the line is skipped and nothing is
            // read. A trailing CRLF produces a final empty line, which is likewise skipped.
            var lines = allFileDataText.Split(new[] { "\r\n" }, StringSplitOptions.None);
            // OutPutParameter maps property names to the keys used in the file, so matching never
            // depends on the property names themselves. Every comparison below looks its key up
            // again for each line.
            var ItemList = systemParameter.OutPutParameter;
            foreach (var line in lines)
            {
                var keyValue = line.Split('=');
                // Only lines with exactly one '=' are considered. "Key=" gives ["Key", ""] and is
                // processed, so an empty value reaches the parser and fails there. "A=B=C" gives
                // three parts and is ignored. A line whose key matches none of the branches is
                // ignored too.
                if (keyValue.Length == 2)
                {
                    // The branches form one chain, so each line sets at most one property. If two
                    // lines carry the same key, the later one wins, and both can write a log entry
                    // because the second compares against the value the first assigned.
                    if (keyValue[0] == ItemList["IsAutoShutOffEnabled"])
                    {
                        // GetEnabled accepts "ON" or "Lock" as true and "OFF" or "Unlock" as
                        // false, exactly and case-sensitively. Anything else throws and stops the
                        // whole read.
                        var value = GetEnabled(keyValue[1]);
                        // The comparison uses the in-memory value before assignment, so a log
                        // entry means the file differs from what the object held. The raw file
                        // text (for example "ON") is what gets logged, not the parsed bool.
                        if (systemParameter.IsAutoShutOffEnabled != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingIsAutoShutOffEnabled, keyValue[1], sender);
                            }
                        }
                        // Assigned whether or not the value changed; only the logging depends on
                        // the difference.
                        systemParameter.IsAutoShutOffEnabled = value;
                    }
                    else if (keyValue[0] == ItemList["AutoShutOffActiveTime"])
                    {
                        // Substring(0, Length) yields the whole value, so int.Parse sees the full
                        // text. "045" gives 45, surrounding whitespace is accepted by the default
                        // integer style, and a non-numeric value throws FormatException.
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        // The accepted range is 30 through 60 inclusive. "30" and "60" pass; "29"
                        // or "61" fall to the throw below.
                        if (value >= 30 && value <= 60)
                        {
                            if (systemParameter.AutoShutOffActiveTime != value)
                            {
                                if (isOutputLog)
                                {
                                    // Here the parsed number is logged, so a file value "045" is
                                    // recorded as "45". The ON/OFF branches log the raw text
                                    // instead.
                                    operationLogger.Log(OperationLogTypeCode.ChangeSettingAutoShutOffActiveTime, value.ToString(), sender);
                                }
                            }
                            systemParameter.AutoShutOffActiveTime = value;
                        }
                        else
                        {
                            // An out-of-range time throws an Exception with no message. Settings
                            // taken from earlier lines of the same text stay applied.
                            throw new Exception();
                        }
                    }
                    else if (keyValue[0] == ItemList["IsErrorAlarmEnabled"])
                    {
                        // The alarm, buzzer, auto-start and preset-link flags below follow the
                        // same steps as the auto-shut-off flag: parse with GetEnabled, log only
                        // when different and isOutputLog is set, then assign. Each flag has its
                        // own log code.
                        var value = GetEnabled(keyValue[1]);
                        if (systemParameter.IsErrorAlarmEnabled != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingIsErrorAlarmEnabled, keyValue[1], sender);
                            }
                        }
                        systemParameter.IsErrorAlarmEnabled = value;
                    }
                    else if (keyValue[0] == ItemList["IsReadyAlarmEnabled"])
                    {
                        var value = GetEnabled(keyValue[1]);
                        if (systemParameter.IsReadyAlarmEnabled != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingIsReadyAlarmEnabled, keyValue[1], sender);
                            }
                        }
                        systemParameter.IsReadyAlarmEnabled = value;
                    }
                    else if (keyValue[0] == ItemList["IsOperateStatusTransitBuzzerEnabled"])
                    {
                        var value = GetEnabled(keyValue[1]);
                        if (systemParameter.IsOperateStatusTransitBuzzerEnabled != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingIsOperationStatusTransitBuzzerEnabled, keyValue[1], sender);
                            }
                        }
                        systemParameter.IsOperateStatusTransitBuzzerEnabled = value;
                    }
                    else if (keyValue[0] == ItemList["IsStandDetectAutoStartEnabled"])
                    {
                        var value = GetEnabled(keyValue[1]);
                        if (systemParameter.IsStandDetectAutoStartEnabled != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingIsStandDetectAutoStartEnable, keyValue[1], sender);
                            }
                        }
                        systemParameter.IsStandDetectAutoStartEnabled = value;
                    }
                    else if (keyValue[0] == ItemList["IsPresetLinkEnabled"])
                    {
                        var value = GetEnabled(keyValue[1]);
                        if (systemParameter.IsPresetLinkEnabled != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPresetLinkEnabled, keyValue[1], sender);
                            }
                        }
                        systemParameter.IsPresetLinkEnabled = value;
                    }
                    else if (keyValue[0] == ItemList["PasswordLock"])
                    {
                        // The value must be a LockStatus member name, the form ToString produces
                        // when writing. Enum.Parse is case-sensitive here and throws
                        // ArgumentException for an unknown name. The raw text is what gets logged.
                        var value = (LockStatus)Enum.Parse(typeof(LockStatus), keyValue[1]);
                        if (systemParameter.PasswordLock != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPasswordLock, keyValue[1], sender);
                            }
                        }
                        systemParameter.PasswordLock = value;
                    }
                    else if (keyValue[0] == ItemList["OffsetLockOnPartialLock"])
                    {
                        // The five partial-lock settings share GetEnabled with the ON/OFF
                        // settings. So "Lock"/"Unlock" written by GetEnabledString round-trip, and
                        // "ON"/"OFF" are accepted here as well.
                        var value = GetEnabled(keyValue[1]);
                        if (systemParameter.OffsetLockOnPartialLock != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingOffsetLockOnPartialLock, keyValue[1], sender);
                            }
                        }
                        systemParameter.OffsetLockOnPartialLock = value;
                    }
                    else if (keyValue[0] == ItemList["PresetSelectLockOnPartialLock"])
                    {
                        var value = GetEnabled(keyValue[1]);
                        if (systemParameter.PresetSelectLockOnPartialLock != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPresetSelectLockOnPartialLock, keyValue[1], sender);
                            }
                        }
                        systemParameter.PresetSelectLockOnPartialLock = value;
                    }
                    else if (keyValue[0] == ItemList["TempSetLockOnPartialLock"])
                    {
                        var value = GetEnabled(keyValue[1]);
                        if (systemParameter.TempSetLockOnPartialLock != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingTempSetLockOnPartialLock, keyValue[1], sender);
                            }
                        }
                        systemParameter.TempSetLockOnPartialLock = value;
                    }
                    else if (keyValue[0] == ItemList["TimerSetLockOnPartialLock"])
                    {
                        var value = GetEnabled(keyValue[1]);
                        if (systemParameter.TimerSetLockOnPartialLock != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingTimerSetLockOnPartialLock, keyValue[1], sender);
                            }
                        }
                        systemParameter.TimerSetLockOnPartialLock = value;
                    }
                    else if (keyValue[0] == ItemList["FlowSetLockOnPartialLock"])
                    {
                        var value = GetEnabled(keyValue[1]);
                        if (systemParameter.FlowSetLockOnPartialLock != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingFlowSetLockOnPartialLock, keyValue[1], sender);
                            }
                        }
                        systemParameter.FlowSetLockOnPartialLock = value;
                    }
                    else if (keyValue[0] == ItemList["Password"])
                    {
                        // A password is taken only if CheckPasswordString accepts it: exactly
                        // three characters, either "---" or each one an upper-case A to F. "ABF"
                        // passes; "abf", "AB" or "ABG" reach the throw below.
                        if (CheckPasswordString(keyValue[1]))
                        {
                            if (systemParameter.Password != keyValue[1])
                            {
                                if (isOutputLog)
                                {
                                    // The log records "***" instead of the value, so the password
                                    // itself never enters the operation log. The comparison above
                                    // still uses the real strings.
                                    operationLogger.Log(OperationLogTypeCode.ChangeSettingPassword, "***", sender);
                                }
                            }
                            // Stored as the file text itself with no conversion, so
                            // WriteSystemParameterFile later writes back the same three
                            // characters.
                            systemParameter.Password = keyValue[1];
                        }
                        else
                        {
                            // An invalid password ends the read with a plain Exception; lines
                            // before it stay applied.
                            throw new Exception();
                        }
                    }
                    else if (keyValue[0] == ItemList["TempUnit"])
                    {
                        // When IsTempModeReadable is false the TempUnit line is skipped
                        // completely: no parse, no validation and no log entry. A malformed unit
                        // value therefore cannot fail such a read.
                        if (IsTempModeReadable)
                        {
                            // The unit must be a TempUnit member name; an unknown name throws
                            // ArgumentException from Enum.Parse.
                            var value = (TempUnit)Enum.Parse(typeof(TempUnit), keyValue[1]);
                            if (systemParameter.TempUnit != value)
                            {
                                if (isOutputLog)
                                {
                                    operationLogger.Log(OperationLogTypeCode.ChangeSettingTempUnit, keyValue[1], sender);
                                }
                            }
                            systemParameter.TempUnit = value;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Sysファイル出力（テンプモード用）
        /// </summary>
        /// <param name="Com">FxDeviceCommunicator</param>
        /// <param name="SystemParameter">SystemParameter</param>
        /// <param name="OperationLogger">OperationLogger</param>
        public static void PutSystemParameterFileForTempmode(IFxCommunicatorAdapter com, ISystemParameter systemParameter, IOperationLogger operationLogger)
        {
            // The steps run in a fixed order: fetch the SYS text, strip its first four characters,
            // keep that stripped text as the baseline, rewrite values including TempUnit, send the
            // result, then log. The baseline is taken after stripping so both texts compared in
            // the log step line up line for line; taken before, its first line would differ and be
            // logged.
            try
            {
                //! ファイルを読み込み
                string allFileDataText = com.GetFileAllText(FileTypeCode.Sys);

                //! システムパラメータ設定時のファイルの先頭にはSYSの3文字がついていないためここで除去する
                allFileDataText = allFileDataText.Substring(4);

                //! 設定変更前のファイルテキストを保管する
                string originalData = allFileDataText;

                //! 取得したファイルに変更する値のみを修正する
                allFileDataText = WriteSystemParameterFile(systemParameter, allFileDataText, true);

                //! ファイル設置
                com.PutFileAllText(allFileDataText, FileTypeCode.Sys);

                // Logging runs only after PutFileAllText returns, so a failed send leaves the
                // operation log untouched. Entries carry the PC sender whatever called this
                // method.
                OutputChangedSystemParameterLog(systemParameter, operationLogger, originalData, allFileDataText);
            }
            catch (Exception ex)
            {
                // Failures from fetch, rewrite, send or logging all propagate. If the send
                // succeeded and logging then throws, the device already holds the new file.
                throw ex;
            }
        }

        /// <summary>
        /// Sysファイル出力
        /// </summary>
        /// <param name="Com">FxDeviceCommunicator</param>
        /// <param name="SystemParameter">SystemParameter</param>
        /// <param name="OperationLogger">OperationLogger</param>
        public static void PutSystemParameterFile(IFxCommunicatorAdapter com, ISystemParameter systemParameter, IOperationLogger operationLogger)
        {
            // Same sequence as PutSystemParameterFileForTempmode, except that
            // WriteSystemParameterFile is given false. The TempUnit value already in the fetched
            // text is therefore sent back unchanged.
            try
            {
                //! ファイルを読み込み
                string allFileDataText = com.GetFileAllText(FileTypeCode.Sys);

                //! システムパラメータ設定時のファイルの先頭にはSYSの3文字がついていないためここで除去する
                allFileDataText = allFileDataText.Substring(4);

                //! 設定変更前のファイルテキストを保管する
                string originalData = allFileDataText;

                //! 取得したファイルに変更する値のみを修正する
                allFileDataText = WriteSystemParameterFile(systemParameter, allFileDataText, false);

                //! ファイル設置
                com.PutFileAllText(allFileDataText, FileTypeCode.Sys);

                // The log step sees only lines that changed. Since the TempUnit line is not
                // rewritten here, this method writes no TempUnit entry.
                OutputChangedSystemParameterLog(systemParameter, operationLogger, originalData, allFileDataText);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// システムパラメータからSYSテキストを書き出し
        /// </summary>
        /// <param name="SystemParameter">SystemParameter</param>
        /// <param name="fileData">SYSファイルテキスト文字列</param>
        /// <param name="IsTempModeWriteable">Trueの場合のみ温度単位を書き込む</param>
        /// <returns>SystemParameterの値を適用したSYSファイルテキスト</returns>
        public static string WriteSystemParameterFile(ISystemParameter systemParameter, string fileData, bool IsTempModeWriteable)
        {
            //***** ここから *****//

            //! ファイルの更新処理
            //! 取得したファイルの値を書き換えて、それ以外は値を変更しない

            //! 現在の書き込み中の項目名
            string key = string.Empty;
            //! システムパラメータの現在の値
            string value = string.Empty;
            //! システムパラメータの項目名
            string parameterKey = string.Empty;

            // Each property is written by looking up its file key and replacing the value after it
            // with OverwriteSettingFromKey. fileData is reassigned after every call, so each step
            // works on the text the previous step produced. A key missing from the text stays
            // missing and is never appended.
            var ItemList = systemParameter.OutPutParameter;
            var tempUnit = systemParameter.TempUnit;

            //! ************************************ //
            //! システムパラメータのプロパティを１つずつ上書き //
            //! ************************************ //
            key = ItemList["IsAutoShutOffEnabled"];
            // Single-argument GetEnabledString writes "ON" or "OFF", the words GetEnabled reads
            // back.
            value = GetEnabledString(systemParameter.IsAutoShutOffEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["AutoShutOffActiveTime"];
            // Written as a plain integer without padding, for example 45 gives "45". The read side
            // accepts this form and checks it lies between 30 and 60.
            value = systemParameter.AutoShutOffActiveTime.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["IsErrorAlarmEnabled"];
            value = GetEnabledString(systemParameter.IsErrorAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["IsReadyAlarmEnabled"];
            value = GetEnabledString(systemParameter.IsReadyAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["IsOperateStatusTransitBuzzerEnabled"];
            value = GetEnabledString(systemParameter.IsOperateStatusTransitBuzzerEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["IsStandDetectAutoStartEnabled"];
            value = GetEnabledString(systemParameter.IsStandDetectAutoStartEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["IsPresetLinkEnabled"];
            value = GetEnabledString(systemParameter.IsPresetLinkEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["PasswordLock"];
            // The enum member name is written, which is the form Enum.Parse expects in
            // ReadSystemParameterFile.
            value = systemParameter.PasswordLock.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            // parameterKey serves twice: as the lookup into ItemList and as the name
            // GetEnabledString switches on. That name selects "Lock"/"Unlock" instead of
            // "ON"/"OFF", so OffsetLockOnPartialLock set to true is written as "Lock".
            parameterKey = "OffsetLockOnPartialLock";
            key = ItemList[parameterKey];
            value = GetEnabledString(systemParameter.OffsetLockOnPartialLock, parameterKey);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            parameterKey = "PresetSelectLockOnPartialLock";
            key = ItemList[parameterKey];
            value = GetEnabledString(systemParameter.PresetSelectLockOnPartialLock, parameterKey);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            parameterKey = "TempSetLockOnPartialLock";
            key = ItemList[parameterKey];
            value = GetEnabledString(systemParameter.TempSetLockOnPartialLock, parameterKey);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            parameterKey = "TimerSetLockOnPartialLock";
            key = ItemList[parameterKey];
            value = GetEnabledString(systemParameter.TimerSetLockOnPartialLock, parameterKey);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            parameterKey = "FlowSetLockOnPartialLock";
            key = ItemList[parameterKey];
            value = GetEnabledString(systemParameter.FlowSetLockOnPartialLock, parameterKey);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Password"];
            // The password is written exactly as stored; the format check exists only on the read
            // path.
            value = systemParameter.Password;
            fileData = OverwriteSettingFromKey(fileData, key, value);

            //! IsTempModeWriteableがTrueの場合のみ温度単位を書き込む
            if (IsTempModeWriteable)
            {
                // Reached only when IsTempModeWriteable is true. The enum member name is written,
                // matching the form ReadSystemParameterFile parses.
                key = ItemList["TempUnit"];
                value = systemParameter.TempUnit.ToString();
                fileData = OverwriteSettingFromKey(fileData, key, value);
            }
            // The result has the same lines in the same order as the input, as long as no written
            // value contains CRLF. The log methods rely on this when they compare texts line by
            // line.
            return fileData;

            //***** ここまで *****//
        }

        /// <summary>
        /// システムパラメータからSYSテキストを書き出し(PC保存用)
        /// </summary>
        /// <param name="SystemParameter">SystemParameter</param>
        /// <param name="fileData">SYSファイルテキスト文字列</param>
        /// <returns>SystemParameterの値を適用したSYSファイルテキスト</returns>
        public static string WriteSystemParameterSaveFile(ISystemParameter systemParameter, string fileData)
        {
            //***** ここから *****//

            //! ファイルの更新処理
            //! 取得したファイルの値を書き換えて、それ以外は値を変更しない

            //! 現在の書き込み中の項目名
            string key = string.Empty;
            //! システムパラメータの現在の値
            string value = string.Empty;
            //! システムパラメータの項目名
            string parameterKey = string.Empty;

            // Same key-by-key overwrite as WriteSystemParameterFile, but TempUnit is never
            // written, so whatever unit the given text holds is kept.
            var ItemList = systemParameter.OutPutParameter;
            var tempUnit = systemParameter.TempUnit;

            //! ************************************ //
            //! システムパラメータのプロパティを１つずつ上書き //
            //! ************************************ //
            key = ItemList["IsAutoShutOffEnabled"];
            // Flags, lock wording, PasswordLock names and the unpadded shut-off time are produced
            // exactly as in WriteSystemParameterFile, so a saved text reads back through
            // ReadSystemParameterFile the same way.
            value = GetEnabledString(systemParameter.IsAutoShutOffEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["AutoShutOffActiveTime"];
            value = systemParameter.AutoShutOffActiveTime.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["IsErrorAlarmEnabled"];
            value = GetEnabledString(systemParameter.IsErrorAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["IsReadyAlarmEnabled"];
            value = GetEnabledString(systemParameter.IsReadyAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["IsOperateStatusTransitBuzzerEnabled"];
            value = GetEnabledString(systemParameter.IsOperateStatusTransitBuzzerEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["IsStandDetectAutoStartEnabled"];
            value = GetEnabledString(systemParameter.IsStandDetectAutoStartEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["IsPresetLinkEnabled"];
            value = GetEnabledString(systemParameter.IsPresetLinkEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["PasswordLock"];
            value = systemParameter.PasswordLock.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            parameterKey = "OffsetLockOnPartialLock";
            key = ItemList[parameterKey];
            value = GetEnabledString(systemParameter.OffsetLockOnPartialLock, parameterKey);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            parameterKey = "PresetSelectLockOnPartialLock";
            key = ItemList[parameterKey];
            value = GetEnabledString(systemParameter.PresetSelectLockOnPartialLock, parameterKey);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            parameterKey = "TempSetLockOnPartialLock";
            key = ItemList[parameterKey];
            value = GetEnabledString(systemParameter.TempSetLockOnPartialLock, parameterKey);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            parameterKey = "TimerSetLockOnPartialLock";
            key = ItemList[parameterKey];
            value = GetEnabledString(systemParameter.TimerSetLockOnPartialLock, parameterKey);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            parameterKey = "FlowSetLockOnPartialLock";
            key = ItemList[parameterKey];
            value = GetEnabledString(systemParameter.FlowSetLockOnPartialLock, parameterKey);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Password"];
            value = systemParameter.Password;
            // The password text goes in as stored, as on the device path.
            fileData = OverwriteSettingFromKey(fileData, key, value);
            // Returned without contacting the device or logging; what is done with the text is up
            // to the caller.
            return fileData;

            //***** ここまで *****//
        }
        #endregion
        #region チャンネルファイルデータの変換

        /// <summary>
        /// Chnファイル取得
        /// </summary>
        /// <param name="Com">FxDeviceCommunicator</param>
        /// <param name="ChannelParameter">ChannelParameter</param>
        /// <param name="tempUnit">TempUnit</param>
        /// <param name="OperationLogger">OperationLogger</param>
        /// <param name="Sender">OperationLogSenderCode</param>
        /// <param name="IsOutputLog">デバイスより読み込みを行った場合はTrue、外部ファイルを読み込んだ場合はFalse</param>
        public static void FileResultChannelParameterConver(IFxCommunicatorAdapter com, IChannelParameter channelParameter, TempUnit tempUnit, IOperationLogger operationLogger, OperationLogSenderCode sender, bool isOutputLog)
        {
            try
            {
                // The CHN file is fetched and parsed without removing leading characters, unlike
                // PutChannelParameterFile, which strips four before editing.
                string allFileDataText = com.GetFileAllText(FileTypeCode.Chn);
                // The caller's tempUnit, not channelParameter.TempUnit, decides how temperature
                // values are converted during this read.
                ReadChannelParameterFile(channelParameter, allFileDataText, tempUnit, operationLogger, sender, isOutputLog);
            }
            catch(Exception ex)
            {
                // Exceptions from fetch, parse or range checks propagate, and fields assigned from
                // earlier lines keep their new values.
                throw ex;
            }
        }
        /// <summary>
        /// Chnテキストを変換
        /// </summary>
        /// <param name="ChannelParameter">ChannelParameter</param>
        /// <param name="allFileDataText">Chnファイルテキスト文字列</param>
        /// <param name="tempUnit">TempUnit</param>
        /// <param name="OperationLogger">OperationLogger</param>
        /// <param name="Sender">OperationLogSenderCode</param>
        /// <param name="IsOutputLog">デバイスより読み込みを行った場合はTrue、外部ファイルを読み込んだ場合はFalse</param>
        public static void ReadChannelParameterFile(IChannelParameter channelParameter, string allFileDataText, TempUnit tempUnit, IOperationLogger operationLogger, OperationLogSenderCode sender, bool isOutputLog)
        {
            // Parsing follows the SYS reader: CRLF lines, exactly one '=', keys matched through
            // OutPutParameter, unmatched lines ignored. Lines are handled in file order, which
            // matters for the preset handling further down.
            var lines = allFileDataText.Split(new[] { "\r\n" }, StringSplitOptions.None);
            var ItemList = channelParameter.OutPutParameter;
            foreach (var line in lines)
            {
                var keyValue = line.Split('=');
                if (keyValue.Length == 2)
                {
                    if (keyValue[0] == ItemList["SettingTemp"])
                    {
                        // GetTemperatureValue hands the text and unit to
                        // TemperatureConverter.GetTemperatureInt. The resulting integer is
                        // range-checked against the object's own limits.
                        var value = GetTemperatureValue(keyValue[1], tempUnit);
                        // The check rejects values greater than SettingTempMax or less than
                        // SettingTempMin, so both limits are inclusive and a value equal to either
                        // is accepted.
                        if (channelParameter.SettingTempMax < value || channelParameter.SettingTempMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.SettingTemp != value)
                        {
                            // A changed set temperature resets OperatePreset to 0 before
                            // assignment, with no log entry of its own. A later OperatePreset line
                            // in the text is then compared against 0. Any nonzero preset number
                            // there counts as a change, and that preset's values are copied over
                            // the temperature just read.
                            channelParameter.OperatePreset = 0;
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingSettingTemp, value.ToString(), sender);
                            }
                        }
                        channelParameter.SettingTemp = value;
                    }
                    else if (keyValue[0] == ItemList["TempOffset"])
                    {
                        // The offset uses the same string-to-integer conversion as the set
                        // temperature, but its own TempOffsetMin and TempOffsetMax limits.
                        var value = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.TempOffsetMax < value || channelParameter.TempOffsetMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.TempOffset != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingTempOffset, value.ToString(), sender);
                            }
                        }
                        channelParameter.TempOffset = value;
                    }
                    else if (keyValue[0] == ItemList["Flow"])
                    {
                        // Flow is a plain integer, so padded text such as "005" from the writer
                        // parses to 5. The range check uses FlowMin and FlowMax inclusively.
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        if (channelParameter.FlowMax < value || channelParameter.FlowMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Flow != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingFlow, value.ToString(), sender);
                            }
                        }
                        channelParameter.Flow = value;
                    }
                    else if (keyValue[0] == ItemList["Timer"])
                    {
                        // Timer values use TimerMin and TimerMax, the same limits later applied to
                        // every preset timer.
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        if (channelParameter.TimerMax < value || channelParameter.TimerMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Timer != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingTimer, value.ToString(), sender);
                            }
                        }
                        channelParameter.Timer = value;
                    }
                    else if (keyValue[0] == ItemList["TimerMode"])
                    {
                        try
                        {
                            // TimerMode must be a TimerMode member name. The surrounding catch
                            // rethrows, so a bad name still ends the read with the exception from
                            // Enum.Parse.
                            var value = (TimerMode)Enum.Parse(typeof(TimerMode), keyValue[1]);
                            if (channelParameter.TimerMode != value)
                            {
                                if (isOutputLog)
                                {
                                    operationLogger.Log(OperationLogTypeCode.ChangeSettingTimerMode, value.ToString(), sender);
                                }
                            }
                            channelParameter.TimerMode = value;
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                    else if (keyValue[0] == ItemList["Preset1Temp"])
                    {
                        // All five preset temperatures share PresetTempMin and PresetTempMax,
                        // which are separate from the SettingTemp limits.
                        var value = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.PresetTempMax < value || channelParameter.PresetTempMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Preset1Temp != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset1Temp, value.ToString(), sender);
                            }
                        }
                        channelParameter.Preset1Temp = value;
                    }
                    else if (keyValue[0] == ItemList["Preset1Flow"])
                    {
                        // Preset flows are checked against the same FlowMin and FlowMax as the
                        // active flow.
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        if (channelParameter.FlowMax < value || channelParameter.FlowMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Preset1Flow != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset1Flow, value.ToString(), sender);
                            }
                        }
                        channelParameter.Preset1Flow = value;
                    }
                    else if (keyValue[0] == ItemList["Preset1Timer"])
                    {
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        // Preset timers reuse TimerMin and TimerMax.
                        if (channelParameter.TimerMax < value || channelParameter.TimerMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Preset1Timer != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset1Timer, value.ToString(), sender);
                            }
                        }
                        channelParameter.Preset1Timer = value;
                    }
                    else if (keyValue[0] == ItemList["Preset1TimerMode"])
                    {
                        try
                        {
                            var value = (TimerMode)Enum.Parse(typeof(TimerMode), keyValue[1]);
                            if (channelParameter.Preset1TimerMode != value)
                            {
                                if (isOutputLog)
                                {
                                    operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset1TimerMode, value.ToString(), sender);
                                }
                            }
                            channelParameter.Preset1TimerMode = value;
                        }
                        catch(Exception ex)
                        {
                            throw ex;
                        }
                    }
                    else if (keyValue[0] == ItemList["Preset2Temp"])
                    {
                        // Presets 2 to 5 repeat the preset 1 steps field for field, with their own
                        // properties and log codes but the shared limits.
                        var value = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.PresetTempMax < value || channelParameter.PresetTempMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Preset2Temp != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset2Temp, value.ToString(), sender);
                            }
                        }
                        channelParameter.Preset2Temp = value;
                    }
                    else if (keyValue[0] == ItemList["Preset2Flow"])
                    {
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        if (channelParameter.FlowMax < value || channelParameter.FlowMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Preset2Flow != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset2Flow, value.ToString(), sender);
                            }
                        }
                        channelParameter.Preset2Flow = value;
                    }
                    else if (keyValue[0] == ItemList["Preset2Timer"])
                    {
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        if (channelParameter.TimerMax < value || channelParameter.TimerMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Preset2Timer != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset2Timer, value.ToString(), sender);
                            }
                        }
                        channelParameter.Preset2Timer = value;
                    }
                    else if (keyValue[0] == ItemList["Preset2TimerMode"])
                    {
                        try
                        {
                            var value = (TimerMode)Enum.Parse(typeof(TimerMode), keyValue[1]);
                            if (channelParameter.Preset2TimerMode != value)
                            {
                                if (isOutputLog)
                                {
                                    operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset2TimerMode, value.ToString(), sender);
                                }
                            }
                            channelParameter.Preset2TimerMode = value;
                        }
                        catch(Exception ex)
                        {
                            throw ex;
                        }
                    }
                    else if (keyValue[0] == ItemList["Preset3Temp"])
                    {
                        var value = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.PresetTempMax < value || channelParameter.PresetTempMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Preset3Temp != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset3Temp, value.ToString(), sender);
                            }
                        }
                        channelParameter.Preset3Temp = value;
                    }
                    else if (keyValue[0] == ItemList["Preset3Flow"])
                    {
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        if (channelParameter.FlowMax < value || channelParameter.FlowMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Preset3Flow != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset3Flow, value.ToString(), sender);
                            }
                        }
                        channelParameter.Preset3Flow = value;
                    }
                    else if (keyValue[0] == ItemList["Preset3Timer"])
                    {
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        if (channelParameter.TimerMax < value || channelParameter.TimerMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Preset3Timer != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset3Timer, value.ToString(), sender);
                            }
                        }
                        channelParameter.Preset3Timer = value;
                    }
                    else if (keyValue[0] == ItemList["Preset3TimerMode"])
                    {
                        try
                        {
                            var value = (TimerMode)Enum.Parse(typeof(TimerMode), keyValue[1]);
                            if (channelParameter.Preset3TimerMode != value)
                            {
                                if (isOutputLog)
                                {
                                    operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset3TimerMode, value.ToString(), sender);
                                }
                            }
                            channelParameter.Preset3TimerMode = value;
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                    else if (keyValue[0] == ItemList["Preset4Temp"])
                    {
                        var value = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.PresetTempMax < value || channelParameter.PresetTempMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Preset4Temp != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset4Temp, value.ToString(), sender);
                            }
                        }
                        channelParameter.Preset4Temp = value;
                    }
                    else if (keyValue[0] == ItemList["Preset4Flow"])
                    {
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        if (channelParameter.FlowMax < value || channelParameter.FlowMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Preset4Flow != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset4Flow, value.ToString(), sender);
                            }
                        }
                        channelParameter.Preset4Flow = value;
                    }
                    else if (keyValue[0] == ItemList["Preset4Timer"])
                    {
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        if (channelParameter.TimerMax < value || channelParameter.TimerMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Preset4Timer != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset4Timer, value.ToString(), sender);
                            }
                        }
                        channelParameter.Preset4Timer = value;
                    }
                    else if (keyValue[0] == ItemList["Preset4TimerMode"])
                    {
                        try
                        {
                            var value = (TimerMode)Enum.Parse(typeof(TimerMode), keyValue[1]);
                            if (channelParameter.Preset4TimerMode != value)
                            {
                                if (isOutputLog)
                                {
                                    operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset4TimerMode, value.ToString(), sender);
                                }
                            }
                            channelParameter.Preset4TimerMode = value;
                        }
                        catch(Exception ex)
                        {
                            throw ex;
                        }
                    }
                    else if (keyValue[0] == ItemList["Preset5Temp"])
                    {
                        var value = GetTemperatureValue(keyValue[1], tempUnit);
                        if (channelParameter.PresetTempMax < value || channelParameter.PresetTempMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Preset5Temp != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset5Temp, value.ToString(), sender);
                            }
                        }
                        channelParameter.Preset5Temp = value;
                    }
                    else if (keyValue[0] == ItemList["Preset5Flow"])
                    {
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        if (channelParameter.FlowMax < value || channelParameter.FlowMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Preset5Flow != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset5Flow, value.ToString(), sender);
                            }
                        }
                        channelParameter.Preset5Flow = value;
                    }
                    else if (keyValue[0] == ItemList["Preset5Timer"])
                    {
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        if (channelParameter.TimerMax < value || channelParameter.TimerMin > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.Preset5Timer != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset5Timer, value.ToString(), sender);
                            }
                        }
                        channelParameter.Preset5Timer = value;
                    }
                    else if (keyValue[0] == ItemList["Preset5TimerMode"])
                    {
                        try
                        {
                            var value = (TimerMode)Enum.Parse(typeof(TimerMode), keyValue[1]);
                            if (channelParameter.Preset5TimerMode != value)
                            {
                                if (isOutputLog)
                                {
                                    operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset5TimerMode, value.ToString(), sender);
                                }
                            }
                            channelParameter.Preset5TimerMode = value;
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                    else if (keyValue[0] == ItemList["OperatePreset"])
                    {
                        // OperatePreset is read as an integer, so the writer's "03" gives 3.
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        // Values 0 through 5 are accepted; 6 or -1 throws.
                        if (5 < value || 0 > value)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.OperatePreset != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingOperatePreset, value.ToString(), sender);
                            }
                        }
                        // Preset values are copied into the active SettingTemp, TimerMode, Timer
                        // and Flow only when the number changes to a nonzero value. With
                        // OperatePreset at 2 and a line giving 3, the Preset3 values replace the
                        // active ones. A line giving 2 again, or 0, copies nothing.
                        if (channelParameter.OperatePreset != value && value != 0)
                        {
                            // The copy uses whatever preset values the object holds at this point,
                            // so preset lines that come after OperatePreset in the text are not
                            // reflected. The copied fields go through no range check here and get
                            // no log entries of their own.
                            switch (value)
                            {
                                case 1:
                                    {
                                        channelParameter.SettingTemp = channelParameter.Preset1Temp;
                                        channelParameter.TimerMode = channelParameter.Preset1TimerMode;
                                        channelParameter.Timer = channelParameter.Preset1Timer;
                                        channelParameter.Flow = channelParameter.Preset1Flow;
                                        break;
                                    }
                                case 2:
                                    {
                                        channelParameter.SettingTemp = channelParameter.Preset2Temp;
                                        channelParameter.TimerMode = channelParameter.Preset2TimerMode;
                                        channelParameter.Timer = channelParameter.Preset2Timer;
                                        channelParameter.Flow = channelParameter.Preset2Flow;
                                        break;
                                    }
                                case 3:
                                    {
                                        channelParameter.SettingTemp = channelParameter.Preset3Temp;
                                        channelParameter.TimerMode = channelParameter.Preset3TimerMode;
                                        channelParameter.Timer = channelParameter.Preset3Timer;
                                        channelParameter.Flow = channelParameter.Preset3Flow;
                                        break;
                                    }
                                case 4:
                                    {
                                        channelParameter.SettingTemp = channelParameter.Preset4Temp;
                                        channelParameter.TimerMode = channelParameter.Preset4TimerMode;
                                        channelParameter.Timer = channelParameter.Preset4Timer;
                                        channelParameter.Flow = channelParameter.Preset4Flow;
                                        break;
                                    }
                                case 5:
                                    {
                                        channelParameter.SettingTemp = channelParameter.Preset5Temp;
                                        channelParameter.TimerMode = channelParameter.Preset5TimerMode;
                                        channelParameter.Timer = channelParameter.Preset5Timer;
                                        channelParameter.Flow = channelParameter.Preset5Flow;
                                        break;
                                    }
                            }
                        }
                        // Assigned last, so the comparisons above still saw the previous number.
                        channelParameter.OperatePreset = value;
                    }
                    else if (keyValue[0] == ItemList["NumberOfLinkPreset"])
                    {
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        // NumberOfLinkPreset must be between 2 and 5 inclusive; "1" or "6" throws.
                        if (value < 2 || value > 5)
                        {
                            throw new Exception();
                        }
                        if (channelParameter.NumberOfLinkPreset != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingNumberOfLinkPreset, value.ToString(), sender);
                            }
                        }
                        channelParameter.NumberOfLinkPreset = value;
                    }
                    else if (keyValue[0] == ItemList["LinkPreset1"])
                    {
                        // Each link slot must name preset 1 to 5, so 0 is rejected here even
                        // though OperatePreset allows it.
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        if (value < 1 || value > 5)
                        {
                            throw new Exception();
                        }
                        // The enum is compared through its integer value, and the parsed number is
                        // cast straight to PresetDefinition on assignment. The file therefore
                        // holds numbers such as "03" rather than member names.
                        if ((int)channelParameter.LinkPreset1 != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingLinkPreset1, value.ToString(), sender);
                            }
                        }
                        channelParameter.LinkPreset1 = (PresetDefinition)value;
                    }
                    else if (keyValue[0] == ItemList["LinkPreset2"])
                    {
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        if (value < 1 || value > 5)
                        {
                            throw new Exception();
                        }
                        if ((int)channelParameter.LinkPreset2 != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingLinkPreset2, value.ToString(), sender);
                            }
                        }
                        channelParameter.LinkPreset2 = (PresetDefinition)value;
                    }
                    else if (keyValue[0] == ItemList["LinkPreset3"])
                    {
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        if (value < 1 || value > 5)
                        {
                            throw new Exception();
                        }
                        if ((int)channelParameter.LinkPreset3 != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingLinkPreset3, value.ToString(), sender);
                            }
                        }
                        channelParameter.LinkPreset3 = (PresetDefinition)value;
                    }
                    else if (keyValue[0] == ItemList["LinkPreset4"])
                    {
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        if (value < 1 || value > 5)
                        {
                            throw new Exception();
                        }
                        if ((int)channelParameter.LinkPreset4 != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingLinkPreset4, value.ToString(), sender);
                            }
                        }
                        channelParameter.LinkPreset4 = (PresetDefinition)value;
                    }
                    else if (keyValue[0] == ItemList["LinkPreset5"])
                    {
                        var value = int.Parse(keyValue[1].Substring(0, keyValue[1].Length));
                        if (value < 1 || value > 5)
                        {
                            throw new Exception();
                        }
                        if ((int)channelParameter.LinkPreset5 != value)
                        {
                            if (isOutputLog)
                            {
                                operationLogger.Log(OperationLogTypeCode.ChangeSettingLinkPreset5, value.ToString(), sender);
                            }
                        }
                        channelParameter.LinkPreset5 = (PresetDefinition)value;
                    }
                }
            }
        }

        /// <summary>
        /// CHNファイル出力
        /// </summary>
        /// <param name="Com">FxDeviceCommunicator</param>
        /// <param name="ChannelParameter">ChannelParameter</param>
        /// <param name="OperationLogger">OperationLogger</param>
        public static void PutChannelParameterFile(IFxCommunicatorAdapter com, IChannelParameter channelParameter, IOperationLogger operationLogger)
        {
            // Same sequence as the SYS Put methods, applied to the CHN file: fetch, strip four
            // characters, keep the stripped baseline, rewrite every channel value, send, then log
            // changed lines.
            try
            {
                //! ファイルを読み込み
                string allFileDataText = com.GetFileAllText(FileTypeCode.Chn);

                //! ファイルの先頭の4文字を除去する
                allFileDataText = allFileDataText.Substring(4);

                //! 設定変更前のファイルテキストを保管する
                string originalData = allFileDataText;

                //! 取得したファイルに変更する値のみを修正する
                allFileDataText = WriteChannelParameterFile(channelParameter, allFileDataText);

                //! ファイル設置
                com.PutFileAllText(allFileDataText, FileTypeCode.Chn);

                // Each changed line with a known channel key is logged under the PC sender. This
                // runs only after the send has returned.
                OutputChangedChannelParameterLog(channelParameter, operationLogger, originalData, allFileDataText);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 自動校正専用CHNファイル出力
        /// </summary>
        /// <param name="Com">FxDeviceCommunicator</param>
        /// <param name="ChannelParameter">ChannelParameter</param>
        /// <param name="OperationLogger">OperationLogger</param>
        public static void PutAutoCalibChannelParameterFile(IFxCommunicatorAdapter com, IChannelParameter channelParameter, IOperationLogger operationLogger)
        {
            // Writes the same full set of channel values as PutChannelParameterFile; only the
            // logging step differs.
            try
            {
                //! ファイルを読み込み
                string allFileDataText = com.GetFileAllText(FileTypeCode.Chn);

                //! ファイルの先頭の4文字を除去する
                allFileDataText = allFileDataText.Substring(4);

                //! 設定変更前のファイルテキストを保管する
                string originalData = allFileDataText;

                //! 取得したファイルに変更する値のみを修正する
                allFileDataText = WriteChannelParameterFile(channelParameter, allFileDataText);

                //! ファイル設置
                com.PutFileAllText(allFileDataText, FileTypeCode.Chn);

                // Only a changed TempOffset line is logged, under the auto-calibration code. Other
                // changes written by this call leave no log entry.
                OutputChangedAutoCalibChannelParameterLog(channelParameter, operationLogger, originalData, allFileDataText);
            }
            catch (Exception ex)
            {
                // An exception after the send, for example from logging, still leaves the new file
                // on the device.
                throw ex;
            }
        }

        /// <summary>
        /// チャンネルパラメータからChnテキストを書き出し
        /// </summary>
        /// <param name="ChannelParameter">ChannelParameter</param>
        /// <param name="fileData">Chnファイルテキスト文字列</param>
        /// <returns>ChannelParameterの値を適用したChnファイルテキスト</returns>
        public static string WriteChannelParameterFile(IChannelParameter channelParameter, string fileData)
        {
            //***** ここから *****//
            //! ファイルの更新処理
            //! 取得したファイルの値を書き換えて、それ以外は値を変更しない

            //! 現在の書き込み中の項目名
            string key = string.Empty;
            //! チャンネルパラメータの現在の値
            string value = string.Empty;

            // Every channel value is rewritten in place after its key with
            // OverwriteSettingFromKey; keys missing from fileData are not added.
            var ItemList = channelParameter.OutPutParameter;
            // Temperatures are formatted with the object's own TempUnit, whereas
            // ReadChannelParameterFile converts with a unit passed in by the caller. The two must
            // agree for written text to read back as the same numbers.
            var tempUnit = channelParameter.TempUnit;

            //! ************************************ //
            //! チャンネルパラメータのプロパティを１つずつ上書き //
            //! ************************************ //
            key = ItemList["SettingTemp"];
            // Set and preset temperatures all go through TemperatureConverter.GetTemperatureString
            // with the same unit, so they share one text format.
            value = TemperatureConverter.GetTemperatureString(channelParameter.SettingTemp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["TempOffset"];
            // The offset has its own formatter, GetOffsetTemperatureString, separate from the one
            // used for set and preset temperatures.
            value = TemperatureConverter.GetOffsetTemperatureString(channelParameter.TempOffset, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Flow"];
            // Flow and timer values are zero-padded to at least three characters: 5 gives "005",
            // 120 stays "120", and 1234 stays "1234" because PadLeft never truncates.
            value = channelParameter.Flow.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Timer"];
            value = channelParameter.Timer.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["TimerMode"];
            // Timer modes are written as enum member names, the form Enum.Parse accepts on read.
            value = channelParameter.TimerMode.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset1Temp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset1Temp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset1Flow"];
            value = channelParameter.Preset1Flow.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset1Timer"];
            value = channelParameter.Preset1Timer.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset1TimerMode"];
            value = channelParameter.Preset1TimerMode.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset2Temp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset2Temp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset2Flow"];
            value = channelParameter.Preset2Flow.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset2Timer"];
            value = channelParameter.Preset2Timer.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset2TimerMode"];
            value = channelParameter.Preset2TimerMode.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset3Temp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset3Temp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset3Flow"];
            value = channelParameter.Preset3Flow.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset3Timer"];
            value = channelParameter.Preset3Timer.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset3TimerMode"];
            value = channelParameter.Preset3TimerMode.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset4Temp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset4Temp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset4Flow"];
            value = channelParameter.Preset4Flow.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset4Timer"];
            value = channelParameter.Preset4Timer.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset4TimerMode"];
            value = channelParameter.Preset4TimerMode.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset5Temp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset5Temp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset5Flow"];
            value = channelParameter.Preset5Flow.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset5Timer"];
            value = channelParameter.Preset5Timer.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset5TimerMode"];
            value = channelParameter.Preset5TimerMode.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["OperatePreset"];
            // OperatePreset is padded to two characters, so 3 gives "03" and 0 gives "00";
            // int.Parse reads both back.
            value = channelParameter.OperatePreset.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["NumberOfLinkPreset"];
            // NumberOfLinkPreset is written without padding.
            value = channelParameter.NumberOfLinkPreset.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["LinkPreset1"];
            // The link value is the single character at index 6 of the enum member name,
            // left-padded with '0' to two characters, so a '3' there becomes "03". Every
            // PresetDefinition name written must be at least seven characters long. The reader
            // casts the number straight back, so that character must equal the member's numeric
            // value for the text to read back as the same member.
            value = channelParameter.LinkPreset1.ToString().Substring(6, 1).PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["LinkPreset2"];
            value = channelParameter.LinkPreset2.ToString().Substring(6, 1).PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["LinkPreset3"];
            value = channelParameter.LinkPreset3.ToString().Substring(6, 1).PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["LinkPreset4"];
            value = channelParameter.LinkPreset4.ToString().Substring(6, 1).PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["LinkPreset5"];
            value = channelParameter.LinkPreset5.ToString().Substring(6, 1).PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            // Returns the edited text; sending it to the device is left to the caller.
            return fileData;
            //***** ここまで *****//
        }

        /// <summary>
        /// チャンネルパラメータからChnテキストを書き出し(PC保存用)
        /// </summary>
        /// <param name="ChannelParameter">ChannelParameter</param>
        /// <param name="fileData">Chnファイルテキスト文字列</param>
        /// <returns>ChannelParameterの値を適用したChnファイルテキスト</returns>
        public static string WriteChannelParameterSaveFile(IChannelParameter channelParameter, string fileData)
        {
            // Writes the same fields with the same formatting as WriteChannelParameterFile, except
            // that OperatePreset is not written, so the value already in fileData is kept.
            string key = string.Empty;
            string value = string.Empty;

            var ItemList = channelParameter.OutPutParameter;
            // TempUnit again comes from the object, so temperatures are formatted in the unit the
            // object currently holds.
            var tempUnit = channelParameter.TempUnit;

            key = ItemList["SettingTemp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.SettingTemp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["TempOffset"];
            value = TemperatureConverter.GetOffsetTemperatureString(channelParameter.TempOffset, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Flow"];
            value = channelParameter.Flow.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Timer"];
            value = channelParameter.Timer.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["TimerMode"];
            value = channelParameter.TimerMode.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset1Temp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset1Temp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset1Flow"];
            value = channelParameter.Preset1Flow.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset1Timer"];
            value = channelParameter.Preset1Timer.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset1TimerMode"];
            value = channelParameter.Preset1TimerMode.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset2Temp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset2Temp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset2Flow"];
            value = channelParameter.Preset2Flow.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset2Timer"];
            value = channelParameter.Preset2Timer.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset2TimerMode"];
            value = channelParameter.Preset2TimerMode.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset3Temp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset3Temp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset3Flow"];
            value = channelParameter.Preset3Flow.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset3Timer"];
            value = channelParameter.Preset3Timer.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset3TimerMode"];
            value = channelParameter.Preset3TimerMode.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset4Temp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset4Temp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset4Flow"];
            value = channelParameter.Preset4Flow.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset4Timer"];
            value = channelParameter.Preset4Timer.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset4TimerMode"];
            value = channelParameter.Preset4TimerMode.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset5Temp"];
            value = TemperatureConverter.GetTemperatureString(channelParameter.Preset5Temp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset5Flow"];
            value = channelParameter.Preset5Flow.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset5Timer"];
            value = channelParameter.Preset5Timer.ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["Preset5TimerMode"];
            value = channelParameter.Preset5TimerMode.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            // NumberOfLinkPreset follows Preset5TimerMode directly here because there is no
            // OperatePreset step.
            key = ItemList["NumberOfLinkPreset"];
            value = channelParameter.NumberOfLinkPreset.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["LinkPreset1"];
            value = channelParameter.LinkPreset1.ToString().Substring(6, 1).PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["LinkPreset2"];
            value = channelParameter.LinkPreset2.ToString().Substring(6, 1).PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["LinkPreset3"];
            value = channelParameter.LinkPreset3.ToString().Substring(6, 1).PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["LinkPreset4"];
            value = channelParameter.LinkPreset4.ToString().Substring(6, 1).PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);
            key = ItemList["LinkPreset5"];
            value = channelParameter.LinkPreset5.ToString().Substring(6, 1).PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, value);

            // No device access or logging happens here.
            return fileData;
        }

        /// <summary>
        /// 指定した項目名のValueを変更する
        /// </summary>
        /// <param name="fileData">Kye-Valueファイルフォーマットのファイル情報</param>
        /// <param name="key">変更したいEntry名</param>
        /// <param name="overwriteStr">変更するValueの文字列（核文字列は半角英数とすること）</param>
        /// <returns>変更した文字列情報</returns>
        private static string OverwriteSettingFromKey(string fileData, string key, string overwriteStr)
        {
            // Appending '=' keeps a key from matching a longer key that merely starts with it: key
            // "A" becomes "A=", which is not found in a line "AB=1". The search covers the whole
            // text and takes the first occurrence, so when a key appears twice only the first line
            // is changed.
            key += "=";
            // valueIndex points just past "key=". For fileData "A=1\r\nB=22\r\n" and key "B", "B="
            // is found at 5, so valueIndex is 7. A key absent from fileData leaves it as it is.
            if (fileData.IndexOf(key) < 0)
            {
                return fileData;
            }
            int valueIndex = key.Length + fileData.IndexOf(key);
            // This is the length of the current value up to the line end, or up to the end of a
            // text whose last line has none. In the example it is 2, so "22" is removed and the
            // new text is inserted at 7.
            int valueLength = (fileData.Substring(valueIndex) + "\r\n").IndexOf("\r\n");
            //! 現在の値を削除
            fileData = fileData.Remove(valueIndex, valueLength);
            //! 新たな値を挿入
            return fileData.Insert(valueIndex, overwriteStr);
        }
        #endregion

        #region 入力値変換
        /// <summary>
        /// 入力された値を温度に変換
        /// </summary>
        /// <param name="stringValue">入力値（英数文字列 ※4桁数値の整数部と小数部を分けた文字列）</param>
        /// <param name="TempUnit">温度単位</param>
        /// <returns>温度</returns>
        private static int GetTemperatureValue(string stringValue, TempUnit tempUnit)
        {
            //! 現在の温度単位を取得し、変換した値を返す
            return TemperatureConverter.GetTemperatureInt(stringValue, tempUnit);
        }

        /// <summary>
        /// ON/OFFを論理値に変換
        /// </summary>
        /// <param name="stringValue">文字列</param>
        /// <returns>Trueまたはfalse</returns>
        private static bool GetEnabled(string stringValue)
        {
            // Substring(0, Length) is the whole string, so the switch compares the complete value.
            // Matching is exact and case-sensitive, so "on" or "ON " reach the default branch.
            switch (stringValue.Substring(0, stringValue.Length))
            {
                // "ON" and "Lock" both mean true for any setting, not only for the lock settings.
                case "ON":
                case "Lock":
                    {
                        return true;
                    }
                case "OFF":
                case "Unlock":
                    {
                        return false;
                    }
                default:
                    {
                        // Any other text throws a plain Exception, which ends the read that called
                        // this.
                        throw new Exception();
                    }
            }
        }

        /// <summary>
        /// 論理値を文字列(ON/OFF)に変換
        /// </summary>
        /// <param name="enabled">論理値</param>
        /// <returns>配置文字列</returns>
        private static string GetEnabledString(bool enabled)
        {
            // Passing null selects the ON/OFF wording, because the two-argument version turns null
            // into an empty name that matches no lock setting.
            return GetEnabledString(enabled, null);
        }

        /// <summary>
        /// 論理値を文字列(ON/OFF)に変換
        /// </summary>
        /// <param name="enabled">論理値</param>
        /// <param name="variableName">項目名</param>
        /// <returns>配置文字列</returns>
        private static string GetEnabledString(bool enabled, string variableName)
        {
            // The switch uses the property name, not the file key, to pick the wording. A setting
            // missing from the case list below is written as ON/OFF.
            switch (variableName ?? "")
            {
                // These five names get lock wording: true gives "Lock", false gives "Unlock".
                case "OffsetLockOnPartialLock":
                case "PresetSelectLockOnPartialLock":
                case "TempSetLockOnPartialLock":
                case "TimerSetLockOnPartialLock":
                case "FlowSetLockOnPartialLock":
                    {
                        if (!enabled)
                        {
                            return "Unlock";
                        }
                        else
                        {
                            return "Lock";
                        }
                    }
                // Every other name, including null, gives "ON" for true and "OFF" for false.
                default:
                    {
                        if (!enabled)
                        {
                            return "OFF";
                        }
                        else
                        {
                            return "ON";
                        }
                    }
            }
        }

        /// <summary>
        /// パスワードとして設定できる文字列になっているかの確認
        /// </summary>
        /// <param name="checkstr">入力文字列</param>
        /// <returns>入力できる文字列　true/入力できない文字列　false</returns>
        private static bool CheckPasswordString(string checkstr)
        {
            // Length is checked first, so any string that is not exactly three characters fails
            // before its content is looked at.
            if (checkstr.Length != 3)
            {
                return false;
            }
            // The three-dash string is accepted as a whole. A mix such as "A-B" is not, because
            // '-' is not among the allowed letters.
            if (checkstr == "---")
            {
                return true;
            }
            // Allowed characters are the upper-case letters A to F. The list is rebuilt on each
            // call and searched once per character.
            char[] passwordAllow = { 'A', 'B', 'C', 'D', 'E', 'F' };
            var settingList = new List<char>(passwordAllow);
            //! プログラムで変更できる文字であるかどうか確認
            for (int i = 0; i < 3; i++)
            {
                // The loop stops at the first disallowed character: for "ABG" it accepts 'A' and
                // 'B' and returns false at 'G'.
                char checkchar = checkstr[i];
                if(!settingList.Contains(checkchar))
                {
                    return false;
                }
            }
            // Reached only when all three characters passed.
            return true;
        }
        #endregion

        #region 変更したパラメータを保存
        /// <summary>
        /// システムパラメータファイルデータを取得して変更した内容の操作ログを保存
        /// </summary>
        /// <param name="systemParameter">システムパラメータ</param>
        /// <param name="operationLogger">オペレーションロガー</param>
        /// <param name="originalData">設定変更前のファイルテキスト</param>
        /// <param name="changedData">設定変更後のファイルテキスト</param>
        private static void OutputChangedSystemParameterLog(ISystemParameter systemParameter, IOperationLogger operationLogger, string originalData, string changedData)
        {
            // Both texts are split on CRLF and compared line by line at the same index. This works
            // because OverwriteSettingFromKey replaces text within a line and leaves line breaks
            // in place. If a written value contained CRLF, later lines would shift and be compared
            // against the wrong partners.
            string[] separator = { "\r\n" };
            var originalFileDatas = originalData.Split(separator, StringSplitOptions.None);
            var changedFileDatas = changedData.Split(separator, StringSplitOptions.None);
            var ItemList = systemParameter.OutPutParameter;

            // The loop stops at the shorter of the two line arrays, so extra lines at the end of
            // either text are never compared.
            for (int i = 0; i < originalFileDatas.Length && i < changedFileDatas.Length; i++)
            {
                // Unchanged lines are skipped. A changed line is parsed from the new text, so the
                // logged value is the written text, for example "OFF" after "ON".
                if (originalFileDatas[i] != changedFileDatas[i])
                {
                    var keyValue = changedFileDatas[i].Split('=');
                    // Lines without exactly one '=' are not logged even when they differ.
                    if (keyValue.Length == 2)
                    {
                        if (keyValue[0] == ItemList["IsAutoShutOffEnabled"])
                        {
                            // Each entry here carries OperationLogSenderCode.PC; the method takes
                            // no sender parameter.
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingIsAutoShutOffEnabled, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["AutoShutOffActiveTime"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingAutoShutOffActiveTime, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["IsErrorAlarmEnabled"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingIsErrorAlarmEnabled, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["IsReadyAlarmEnabled"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingIsReadyAlarmEnabled, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["IsOperateStatusTransitBuzzerEnabled"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingIsOperationStatusTransitBuzzerEnabled, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["IsStandDetectAutoStartEnabled"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingIsStandDetectAutoStartEnable, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["IsPresetLinkEnabled"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPresetLinkEnabled, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["PasswordLock"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPasswordLock, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["OffsetLockOnPartialLock"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingOffsetLockOnPartialLock, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["PresetSelectLockOnPartialLock"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPresetSelectLockOnPartialLock, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["TempSetLockOnPartialLock"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingTempSetLockOnPartialLock, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["TimerSetLockOnPartialLock"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingTimerSetLockOnPartialLock, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["FlowSetLockOnPartialLock"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingFlowSetLockOnPartialLock, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Password"])
                        {
                            // The password is logged as "***", as on the read path.
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPassword, "***", OperationLogSenderCode.PC);
                        }
                        else if (keyValue[0] == ItemList["TempUnit"])
                        {
                            // A changed TempUnit line appears only when the unit was rewritten,
                            // which of the two SYS Put methods happens only in
                            // PutSystemParameterFileForTempmode.
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingTempUnit, keyValue[1], OperationLogSenderCode.PC);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// チャンネルパラメータファイルデータを取得して変更した内容の操作ログを保存
        /// </summary>
        /// <param name="channelParameter">チャンネルパラメータ</param>
        /// <param name="operationLogger">オペレーションロガー</param>
        /// <param name="originalData">元々のデータ</param>
        /// <param name="changedData">変更後のデータ</param>
        private static void OutputChangedChannelParameterLog(IChannelParameter channelParameter, IOperationLogger operationLogger, string originalData, string changedData)
        {
            // Same line-by-line comparison as the SYS version, covering every channel key, with
            // the new text's value logged under the PC sender.
            string[] separator = { "\r\n" };
            var originalFileDatas = originalData.Split(separator, StringSplitOptions.None);
            var changedFileDatas = changedData.Split(separator, StringSplitOptions.None);
            var ItemList = channelParameter.OutPutParameter;

            // As in the SYS version, comparison stops at the shorter line array and matches lines
            // purely by position.
            for (int i = 0; i < originalFileDatas.Length && i < changedFileDatas.Length; i++)
            {
                if (originalFileDatas[i] != changedFileDatas[i])
                {
                    var keyValue = changedFileDatas[i].Split('=');
                    if (keyValue.Length == 2)
                    {
                        if (keyValue[0] == ItemList["SettingTemp"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingSettingTemp, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["TempOffset"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingTempOffset, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Flow"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingFlow, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Timer"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingTimer, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["TimerMode"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingTimerMode, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset1Temp"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset1Temp, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset1Flow"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset1Flow, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if (keyValue[0] == ItemList["Preset1Timer"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset1Timer, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset1TimerMode"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset1TimerMode, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset2Temp"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset2Temp, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset2Flow"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset2Flow, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset2Timer"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset2Timer, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset2TimerMode"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset2TimerMode, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset3Temp"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset3Temp, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset3Flow"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset3Flow, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if (keyValue[0] == ItemList["Preset3Timer"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset3Timer, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset3TimerMode"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset3TimerMode, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset4Temp"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset4Temp, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset4Flow"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset4Flow, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset4Timer"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset4Timer, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset4TimerMode"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset4TimerMode, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset5Temp"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset5Temp, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset5Flow"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset5Flow, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset5Timer"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset5Timer, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["Preset5TimerMode"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset5TimerMode, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["OperatePreset"])
                        {
                            // OperatePreset is logged with its padded text, for example "03",
                            // since the value comes straight from the changed line.
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingOperatePreset, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["NumberOfLinkPreset"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingNumberOfLinkPreset, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["LinkPreset1"])
                        {
                            // Link presets are logged as the two-character text that was written,
                            // such as "03".
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingLinkPreset1, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["LinkPreset2"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingLinkPreset2, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["LinkPreset3"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingLinkPreset3, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if(keyValue[0] == ItemList["LinkPreset4"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingLinkPreset4, keyValue[1], OperationLogSenderCode.PC);
                        }
                        else if (keyValue[0] == ItemList["LinkPreset5"])
                        {
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingLinkPreset5, keyValue[1], OperationLogSenderCode.PC);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 自動校正で変更した温度オフセットの操作ログを保存
        /// </summary>
        /// <param name="channelParameter">チャンネルパラメータ</param>
        /// <param name="operationLogger">オペレーションロガー</param>
        /// <param name="originalData">元々のデータ</param>
        /// <param name="changedData">変更後のデータ</param>
        private static void OutputChangedAutoCalibChannelParameterLog(IChannelParameter channelParameter, IOperationLogger operationLogger, string originalData, string changedData)
        {
            // Uses the same CRLF split and index-by-index comparison as the other two log methods.
            string[] separator = { "\r\n" };
            var originalFileDatas = originalData.Split(separator, StringSplitOptions.None);
            var changedFileDatas = changedData.Split(separator, StringSplitOptions.None);
            var ItemList = channelParameter.OutPutParameter;

            for (int i = 0; i < originalFileDatas.Length && i < changedFileDatas.Length; i++)
            {
                if (originalFileDatas[i] != changedFileDatas[i])
                {
                    var keyValue = changedFileDatas[i].Split('=');
                    if (keyValue.Length == 2)
                    {
                        // Only TempOffset is looked for; any other changed line, even one with a
                        // known key, produces no entry.
                        if (keyValue[0] == ItemList["TempOffset"])
                        {
                            // The entry uses AutoCalTempOffset rather than
                            // ChangeSettingTempOffset, with the new offset text and the PC sender.
                            operationLogger.Log(OperationLogTypeCode.AutoCalTempOffset, keyValue[1], OperationLogSenderCode.PC);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
