/*
 * Moves settings between the key=value text files held on the device and the ISystemParameter and
 * IChannelParameter objects. The read path fetches a Sys or Chn file through the communicator and
 * splits it into CR LF rows. It converts and range-checks each recognised value, stores it in the
 * parameter object, and logs it through IOperationLogger when it changed and logging was asked
 * for. The full write path fetches the current file, drops its first four characters, replaces
 * values in place with OverwriteSettingFromKey, puts the text back and then logs every line that
 * differs from the fetched text. The narrower Put methods keep only the file's first line and
 * append just the rows they send. Every label comes from the object's OutPutParameter dictionary,
 * which maps property names to the labels used in the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FX973_DeviceCommunication.CodeDefinitions;
using FX973_DeviceCommunication.Interface;

namespace FX973_DeviceCommunication
{
    // fileの内容をオブジェクトにセットするための変換クラスです。
    // DLLからオブジェクトへ、fileの形式で値を渡してください
    public class FileResultConverter
    {
        /// <summary>
        /// Fetches the whole Sys file and parses it with temperature-unit reading switched on, so a
        /// TempUnit row in the file can change systemParameter.TempUnit. The text goes to the
        /// parser exactly as fetched, leading characters included; unlike the Put methods nothing
        /// is stripped first, and the parser skips any row that does not split into exactly one key
        /// and one value.
        /// </summary>
        public static void FileResultSystemParameterConver(IFxCommunicatorAdapter com,
            ISystemParameter systemParameter, IOperationLogger operationLogger, OperationLogSenderCode sender, bool isOutputLog)
        {
            // Any failure from the fetch or the parse, including the plain Exception thrown for an
            // out-of-range value, reaches the caller; by then the parser may already have stored
            // every setting read before the failing row.
            try
            {
                // The parser splits this text on CR LF only, so the row structure depends on the
                // file using CR LF line breaks throughout.
                String allFileData = com.GetFileAllText(FileTypeCode.Sys);
                // Passing true for IsTempModeReadable lets a TempUnit row set
                // systemParameter.TempUnit, and that unit then also governs how the low
                // temperature alarm text is converted after the loop.
                ReadSystemParameterFile(systemParameter, allFileData, true, operationLogger, sender, isOutputLog);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Parses key=value rows into systemParameter, one property per recognised label. Each
        /// value is converted, range-checked where a range exists, compared with the current
        /// property to decide on a log entry when isOutputLog is true, and then stored. Values are
        /// stored as rows are met, so an exception partway through leaves the properties of earlier
        /// rows already updated. IsTempModeReadable decides whether a TempUnit row is applied, and
        /// the low temperature alarm is converted only after the loop, using whatever TempUnit the
        /// object then holds.
        /// </summary>
        public static void ReadSystemParameterFile(ISystemParameter systemParameter, String allFileDataText, Boolean IsTempModeReadable,
            IOperationLogger operationLogger, OperationLogSenderCode sender, Boolean isOutputLog)
        {
            // データを一行づつに分割する為の文字列配列。
            string[] splitStr = { "\r\n" };
            // With StringSplitOptions.None a trailing CR LF yields a final empty row and blank
            // rows stay in the array; both fail the two-part test below and are skipped.
            string[] rows;
            // データを行ごとに分割する。
            rows = allFileDataText.Split(splitStr, StringSplitOptions.None);

            // Each label lookup below uses the Dictionary indexer, so if a name is missing from
            // OutPutParameter, KeyNotFoundException is thrown by the first row that falls through
            // the chain as far as that lookup.
            Dictionary<string, string> labelNames = systemParameter.OutPutParameter;
            // Holds the raw LowTempAlarm text until every row has been read; if the label appears
            // more than once, the last row wins.
            String lowTempAlarmText = null;
            int lowTempAlarm;
            // Rows are handled in file order, and a later row with the same label overwrites the
            // earlier one, logging again if it differs from the value the earlier row stored.
            foreach (String strRow in rows)
            {
                // Splitting on every '=' means a value that itself contains '=' gives three or
                // more parts and the row is skipped, e.g. Password=A=B splits into three. Keys and
                // values are compared as they stand, so spaces around '=' become part of the key
                // or value and stop a match.
                String[] datas = strRow.Split('=');
                // [key]=[value]形式の1行のみ処理する
                if (datas.Length != 2) continue;

                // With exactly two parts, First() is the key and Last() the value. Labels are
                // compared with ==, which is ordinal and case-sensitive.
                if (datas.First() == labelNames["IsSleepEnabled"])
                {
                    // GetEnabled accepts only the exact words ON, OFF, Lock and Unlock and throws
                    // for anything else, so a row such as IsSleepEnabled=on aborts the whole read
                    // at this point.
                    bool enabled = GetEnabled(datas.Last());

                    // The log receives the raw file text, ON or OFF, rather than the bool, and
                    // only when the stored value actually changes; with isOutputLog false the
                    // value is still stored, just without an entry.
                    if (systemParameter.IsSleepEnabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsSleepEnabled, datas.Last(), sender);
                    }

                    systemParameter.IsSleepEnabled = enabled;
                }
                else if (datas.First() == labelNames["IsAutoShutOffEnabled"])
                {
                    // Same flag handling as IsSleepEnabled: exact ON or OFF, logged as raw text
                    // only on a change.
                    bool enabled = GetEnabled(datas.Last());

                    if (systemParameter.IsAutoShutOffEnabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsAutoShutOffEnabled, datas.Last(), sender);
                    }
                    systemParameter.IsAutoShutOffEnabled = enabled;
                }
                else if (datas.First() == labelNames["AutoShutOffActiveTime"])
                {
                    // Substring(0, Length) returns the whole value, so this is int.Parse of the
                    // text itself; a non-numeric or empty value throws FormatException and stops
                    // the read.
                    int time = int.Parse(datas.Last().Substring(0, datas.Last().Length));
                    // Accepts 30 to 60 inclusive: 30 and 60 pass, 29 and 61 throw. The check runs
                    // before logging or storing, so a rejected value leaves AutoShutOffActiveTime
                    // as it was.
                    if (30 > time || 60 < time)
                    {
                        throw new Exception();
                    }

                    // Unlike the flag rows, the comparison and the logged text use the parsed
                    // number, so a file value of 045 is compared and logged as 45.
                    if (systemParameter.AutoShutOffActiveTime != time && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingAutoShutOffActiveTime, time.ToString(), sender);
                    }

                    systemParameter.AutoShutOffActiveTime = time;
                }
                else if (datas.First() == labelNames["IsErrorAlarmEnabled"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (systemParameter.IsErrorAlarmEnabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsErrorAlarmEnabled, datas.Last(), sender);
                    }

                    systemParameter.IsErrorAlarmEnabled = enabled;
                }
                else if (datas.First() == labelNames["IsReadyAlarmEnabled"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (systemParameter.IsReadyAlarmEnabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsReadyAlarmEnabled, datas.Last(), sender);
                    }

                    systemParameter.IsReadyAlarmEnabled = enabled;
                }
                else if (datas.First() == labelNames["LowTempAlarm"])
                {
                    // Only the text is kept here. Conversion and the range check wait until after
                    // the loop, when a TempUnit row, if present and if IsTempModeReadable is true,
                    // has already been applied, so the alarm is read in the file's own unit
                    // whatever the row order.
                    lowTempAlarmText = datas.Last();
                }
                else if (datas.First() == labelNames["PasswordLock"])
                {
                    // Enum.Parse matches LockStatus member names case-sensitively and throws
                    // ArgumentException for an unknown name; it also accepts a numeric string,
                    // turning e.g. 7 into (LockStatus)7 even when no member has that value.
                    LockStatus status = (LockStatus)Enum.Parse(typeof(LockStatus), datas.Last());
                    // The comparison is between enum values, so a file that spells the current
                    // member as its number does not count as a change and logs nothing.
                    if (systemParameter.PasswordLock != status && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPasswordLock, datas.Last(), sender);
                    }

                    systemParameter.PasswordLock = status;
                }
                else if (datas.First() == labelNames["OffsetLockOnPartialLock"])
                {
                    // The three partial-lock flags are stored in the file as Lock or Unlock, which
                    // GetEnabled maps to true and false; GetEnabled does not look at the label, so
                    // ON and OFF would be accepted here too.
                    bool enabled = GetEnabled(datas.Last());

                    if (systemParameter.OffsetLockOnPartialLock != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingOffsetLockOnPartialLock, datas.Last(), sender);
                    }

                    systemParameter.OffsetLockOnPartialLock = enabled;
                }
                else if (datas.First() == labelNames["PresetSelectLockOnPartialLock"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (systemParameter.PresetSelectLockOnPartialLock != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPresetSelectLockOnPartialLock, datas.Last(), sender);
                    }

                    systemParameter.PresetSelectLockOnPartialLock = enabled;
                }
                else if (datas.First() == labelNames["TempSetLockOnPartialLock"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (systemParameter.TempSetLockOnPartialLock != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingTempSetLockOnPartialLock, datas.Last(), sender);
                    }

                    systemParameter.TempSetLockOnPartialLock = enabled;
                }
                else if (datas.First() == labelNames["Password"])
                {
                    // Only three-character values made of the letters A to F, or exactly ---, are
                    // accepted; anything else throws before the stored password is touched.
                    if (CheckPasswordString(datas.Last()))
                    {
                        // The log never shows the password: the text is replaced by as many
                        // asterisks as it has characters, so ABC is logged as ***.
                        if (systemParameter.Password != datas.Last() && isOutputLog == true)
                        {
                            //操作ログ出力用
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingPassword, new string('*', datas.Last().Length), sender);
                        }

                        // The plain value is what is stored; only the log entry is masked.
                        systemParameter.Password = datas.Last();
                    }
                    else
                    {
                        throw new Exception();
                    }
                }
                else if (datas.First() == labelNames["TempUnit"])
                {
                    // When IsTempModeReadable is false the TempUnit row is ignored entirely, value
                    // included, so an unknown unit name does not throw in that mode.
                    if (IsTempModeReadable)
                    {
                        // Enum.Parse throws for a name that is not a TempUnit member. The unit set
                        // here is the one used to convert the low temperature alarm after the
                        // loop.
                        TempUnit unit = (TempUnit)Enum.Parse(typeof(TempUnit), datas.Last());

                        if (systemParameter.TempUnit != unit && isOutputLog == true)
                        {
                            //操作ログ出力用
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingTempUnit, datas.Last(), sender);
                        }

                        systemParameter.TempUnit = unit;
                    }
                }
                else if (datas.First() == labelNames["ActiveChannel"])
                {
                    //activeの値読み取りは行わない。ファイル上では有ch3がビットが立っているかでしか、現在有効なchは判断できないため、
                    //無chと無効なchの情報も含んだactiveの値は現在有効なchの判断に使用できない。
                }
                else if (datas.First() == labelNames["AutoChannelChange"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (systemParameter.AutoChannelChange != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingAutoChannelChange, datas.Last(), sender);
                    }

                    systemParameter.AutoChannelChange = enabled;
                }
                else if (datas.First() == labelNames["VacuumMode"])
                {
                    VacuumMode vacuumMode;
                    // TryParse means an unrecognised VacuumMode name is skipped silently and the
                    // current value stays, whereas the PasswordLock and TempUnit rows throw in the
                    // same situation.
                    if (Enum.TryParse(datas.Last(), out vacuumMode))
                    {
                        if (systemParameter.VacuumMode != vacuumMode && isOutputLog == true)
                        {
                            //操作ログ出力用
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingVacuumMode, datas.Last(), sender);
                        }

                        systemParameter.VacuumMode = vacuumMode;
                    }
                }
                else if (datas.First() == labelNames["VacuumTime"])
                {
                    int vacuumTime;
                    // A non-numeric VacuumTime likewise leaves the property as it was; no range is
                    // checked, so any int, negative included, is stored.
                    if (int.TryParse(datas.Last(), out vacuumTime))
                    {
                        if (systemParameter.VacuumTime != vacuumTime && isOutputLog == true)
                        {
                            //操作ログ出力用
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingVacuumTime, datas.Last(), sender);
                        }

                        systemParameter.VacuumTime = vacuumTime;
                    }
                }
            }

            // lowTempAlarmText is still null here if the file has no LowTempAlarm line, and that
            // null is what gets converted.
            lowTempAlarm = GetTemperatureValue(lowTempAlarmText, systemParameter.TempUnit);
            // LowTempAlarmMin and LowTempAlarmMax are both inclusive. Because this runs after the
            // loop, an out-of-range alarm throws only after every other setting in the file has
            // already been stored and logged.
            if (lowTempAlarm >= systemParameter.LowTempAlarmMin && lowTempAlarm <= systemParameter.LowTempAlarmMax)
            {
                if (systemParameter.LowTempAlarm != lowTempAlarm && isOutputLog == true)
                {
                    //操作ログ出力用
                    operationLogger.Log(OperationLogTypeCode.ChangeSettingLowTempAlarm, lowTempAlarm.ToString(), sender);
                }
                systemParameter.LowTempAlarm = lowTempAlarm;
            }
            else
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Writes systemParameter back to the Sys file with the TempUnit row included, then logs
        /// each changed line. The fetched text loses its first four characters before editing and
        /// is put back in that shortened form. prevFileContext keeps the unedited text so the log
        /// step can compare the two line by line.
        /// </summary>
        public static void PutSystemParameterFileForTempmode(IFxCommunicatorAdapter com, ISystemParameter systemParameter, IOperationLogger operationLogger)
        {
            try
            {
                String originalFileData = com.GetFileAllText(FileTypeCode.Sys);
                // Substring(4) throws ArgumentOutOfRangeException when the fetched text is shorter
                // than four characters, before anything is written.
                String fileContext = originalFileData.Substring(4);
                // Strings are immutable, so this reference still holds the text before the rewrite
                // after fileContext is reassigned below.
                var prevFileContext = fileContext;
                // true lets WriteSystemParameterFile replace the TempUnit row as well as the other
                // settings.
                fileContext = WriteSystemParameterFile(systemParameter, fileContext, true);
                // The log step runs only after this put returns, so a put that throws records no
                // change.
                com.PutFileAllText(fileContext, FileTypeCode.Sys);

                //操作ログ出力処理
                OutputChangedSystemParameterLog(systemParameter, operationLogger, prevFileContext, fileContext);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same sequence as PutSystemParameterFileForTempmode, except that WriteSystemParameterFile
        /// is told not to touch the TempUnit row, so the file keeps the unit it already had while
        /// every other system setting is replaced.
        /// </summary>
        public static void PutSystemParameterFile(IFxCommunicatorAdapter com, ISystemParameter systemParameter, IOperationLogger operationLogger)
        {
            try
            {
                String originalFileData = com.GetFileAllText(FileTypeCode.Sys);
                String fileContext = originalFileData.Substring(4);
                var prevFileContext = fileContext;
                // false: the TempUnit row keeps the value it had in the fetched text, so
                // OutputChangedSystemParameterLog never sees that row change on this path.
                fileContext = WriteSystemParameterFile(systemParameter, fileContext, false);
                com.PutFileAllText(fileContext, FileTypeCode.Sys);

                //操作ログ出力処理
                OutputChangedSystemParameterLog(systemParameter, operationLogger, prevFileContext, fileContext);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns fileData with the value of each system setting replaced by the current property
        /// value, in the fixed order below. A setting whose label does not appear in the text is
        /// skipped silently, since OverwriteSettingFromKey then returns the text unchanged; no new
        /// row is ever added. Temperatures are formatted in the TempUnit the object holds at the
        /// time of the call.
        /// </summary>
        public static String WriteSystemParameterFile(ISystemParameter systemParameter,
            String fileData, Boolean IsTempModeWriteable)
        {
            // These three locals are reused for every setting: each step sets the file label, then
            // the replacement text, then rewrites fileData.
            string AttributeCode = string.Empty;
            string ReplaceSetting = string.Empty;
            string PartialLockTarget = string.Empty;
            Dictionary<string, string> labelNames = systemParameter.OutPutParameter;
            // Read once, so the alarm below is formatted with the unit held at entry even though
            // the TempUnit row is written later.
            TempUnit nowTempUnit = systemParameter.TempUnit;

            // A name missing from OutPutParameter makes the indexer throw KeyNotFoundException,
            // ending the whole write before any text is returned.
            AttributeCode = labelNames["IsSleepEnabled"];
            // GetEnabledString with one argument yields ON or OFF.
            ReplaceSetting = GetEnabledString(systemParameter.IsSleepEnabled);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);
            AttributeCode = labelNames["IsAutoShutOffEnabled"];
            ReplaceSetting = GetEnabledString(systemParameter.IsAutoShutOffEnabled);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);
            AttributeCode = labelNames["AutoShutOffActiveTime"];
            // ToString writes the number without padding, unlike the channel times, which are
            // padded to two digits.
            ReplaceSetting = systemParameter.AutoShutOffActiveTime.ToString();
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);
            AttributeCode = labelNames["IsErrorAlarmEnabled"];
            ReplaceSetting = GetEnabledString(systemParameter.IsErrorAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);
            AttributeCode = labelNames["IsReadyAlarmEnabled"];
            ReplaceSetting = GetEnabledString(systemParameter.IsReadyAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            AttributeCode = labelNames["LowTempAlarm"];
            // Formatted by TemperatureConverter in the current unit; the read path turns the text
            // back with GetTemperatureInt in the unit the object holds after reading.
            ReplaceSetting = TemperatureConverter.GetTemperatureString(systemParameter.LowTempAlarm, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            AttributeCode = labelNames["PasswordLock"];
            // Enum ToString gives the member name, which Enum.Parse on the read path turns back
            // into the same value; a value with no named member is written as its number.
            ReplaceSetting = systemParameter.PasswordLock.ToString();
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            // PartialLockTarget doubles as the dictionary key and as the name passed to
            // GetEnabledString, which is what makes these three rows come out as Lock or Unlock
            // instead of ON or OFF.
            PartialLockTarget = "OffsetLockOnPartialLock";
            AttributeCode = labelNames[PartialLockTarget];
            ReplaceSetting = GetEnabledString(systemParameter.OffsetLockOnPartialLock, PartialLockTarget);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            PartialLockTarget = "PresetSelectLockOnPartialLock";
            AttributeCode = labelNames[PartialLockTarget];
            ReplaceSetting = GetEnabledString(systemParameter.PresetSelectLockOnPartialLock, PartialLockTarget);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            PartialLockTarget = "TempSetLockOnPartialLock";
            AttributeCode = labelNames[PartialLockTarget];
            ReplaceSetting = GetEnabledString(systemParameter.TempSetLockOnPartialLock, PartialLockTarget);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            AttributeCode = labelNames["Password"];
            // The password is written as it stands with no check here, while the read path only
            // accepts --- or three letters from A to F; a null password makes String.Insert throw
            // ArgumentNullException when the label is present.
            ReplaceSetting = systemParameter.Password;
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            int ActiveChannel;
            // ActiveChannel is held as text; if it is not a whole number the ActiveChannel row is
            // left untouched. The number is read as bit flags: 4 selects Ch3, 2 selects Ch2 and 1
            // selects Ch1.
            if (int.TryParse(systemParameter.ActiveChannel, out ActiveChannel))
            {
                AttributeCode = labelNames["ActiveChannel"];
                // Each set bit rewrites the same row, so the last one applied stays: 6 (bits 4 and
                // 2) writes Ch3 then Ch2 and ends as Ch2, 7 ends as Ch1, and 0 writes nothing, so
                // the old value stays.
                if ((ActiveChannel & 4) != 0)
                {
                    ReplaceSetting = "Ch3";
                    fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);
                }
                if ((ActiveChannel & 2) != 0)
                {
                    ReplaceSetting = "Ch2";
                    fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);
                }
                if ((ActiveChannel & 1) != 0)
                {
                    ReplaceSetting = "Ch1";
                    fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);
                }
            }

            AttributeCode = labelNames["AutoChannelChange"];
            ReplaceSetting = GetEnabledString(systemParameter.AutoChannelChange);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            AttributeCode = labelNames["VacuumMode"];
            // VacuumMode and VacuumTime are written with ToString; the read path parses both with
            // TryParse, so text it cannot parse would be skipped there rather than rejected.
            ReplaceSetting = systemParameter.VacuumMode.ToString();
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            AttributeCode = labelNames["VacuumTime"];
            ReplaceSetting = systemParameter.VacuumTime.ToString();
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            // The TempUnit row is replaced only when the caller allows it, and it is written last,
            // after the temperatures above were formatted with the same unit.
            if (IsTempModeWriteable)
            {
                AttributeCode = labelNames["TempUnit"];
                ReplaceSetting = systemParameter.TempUnit.ToString();
                fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);
            }

            return fileData;
        }

        /// <summary>
        /// 保存設定ファイル用のシステムパラメータのファイルを生成します。
        /// </summary>
        public static String WriteSystemParameterSaveFile(ISystemParameter systemParameter,
            String fileData)
        {
            // Follows WriteSystemParameterFile step for step except that it has no TempUnit step,
            // so the TempUnit row of fileData keeps its incoming value. fileData is whatever text
            // the caller passes in; nothing is fetched from the device and nothing is logged.
            string AttributeCode = string.Empty;
            string ReplaceSetting = string.Empty;
            string PartialLockTarget = string.Empty;
            Dictionary<string, string> labelNames = systemParameter.OutPutParameter;
            // Temperatures are formatted in this unit, while the TempUnit row itself is left as it
            // came in.
            TempUnit nowTempUnit = systemParameter.TempUnit;

            AttributeCode = labelNames["IsSleepEnabled"];
            ReplaceSetting = GetEnabledString(systemParameter.IsSleepEnabled);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);
            AttributeCode = labelNames["IsAutoShutOffEnabled"];
            ReplaceSetting = GetEnabledString(systemParameter.IsAutoShutOffEnabled);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);
            AttributeCode = labelNames["AutoShutOffActiveTime"];
            ReplaceSetting = systemParameter.AutoShutOffActiveTime.ToString();
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);
            AttributeCode = labelNames["IsErrorAlarmEnabled"];
            ReplaceSetting = GetEnabledString(systemParameter.IsErrorAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);
            AttributeCode = labelNames["IsReadyAlarmEnabled"];
            ReplaceSetting = GetEnabledString(systemParameter.IsReadyAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            AttributeCode = labelNames["LowTempAlarm"];
            ReplaceSetting = TemperatureConverter.GetTemperatureString(systemParameter.LowTempAlarm, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            AttributeCode = labelNames["PasswordLock"];
            ReplaceSetting = systemParameter.PasswordLock.ToString();
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            PartialLockTarget = "OffsetLockOnPartialLock";
            AttributeCode = labelNames[PartialLockTarget];
            ReplaceSetting = GetEnabledString(systemParameter.OffsetLockOnPartialLock, PartialLockTarget);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            PartialLockTarget = "PresetSelectLockOnPartialLock";
            AttributeCode = labelNames[PartialLockTarget];
            ReplaceSetting = GetEnabledString(systemParameter.PresetSelectLockOnPartialLock, PartialLockTarget);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            PartialLockTarget = "TempSetLockOnPartialLock";
            AttributeCode = labelNames[PartialLockTarget];
            ReplaceSetting = GetEnabledString(systemParameter.TempSetLockOnPartialLock, PartialLockTarget);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            AttributeCode = labelNames["Password"];
            ReplaceSetting = systemParameter.Password;
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            int ActiveChannel;
            // Same bit handling as the device write: with several bits set, the lowest one is the
            // value left in the row, since Ch1 is applied after Ch2 and Ch3.
            if (int.TryParse(systemParameter.ActiveChannel, out ActiveChannel))
            {
                AttributeCode = labelNames["ActiveChannel"];
                if ((ActiveChannel & 4) != 0)
                {
                    ReplaceSetting = "Ch3";
                    fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);
                }
                if ((ActiveChannel & 2) != 0)
                {
                    ReplaceSetting = "Ch2";
                    fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);
                }
                if ((ActiveChannel & 1) != 0)
                {
                    ReplaceSetting = "Ch1";
                    fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);
                }
            }

            AttributeCode = labelNames["AutoChannelChange"];
            ReplaceSetting = GetEnabledString(systemParameter.AutoChannelChange);
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            AttributeCode = labelNames["VacuumMode"];
            ReplaceSetting = systemParameter.VacuumMode.ToString();
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            AttributeCode = labelNames["VacuumTime"];
            ReplaceSetting = systemParameter.VacuumTime.ToString();
            fileData = OverwriteSettingFromKey(fileData, AttributeCode, ReplaceSetting);

            return fileData;
        }

        /// <summary>
        /// Sends only the active channel: the Sys file is fetched, cut down to its first line, and
        /// a single ActiveChannel row holding SelectChannel is appended before the text goes back
        /// with PutFile. A log entry with PC as sender is written whenever the put returns, whether
        /// or not the value differs from what the file held.
        /// </summary>
        public static void PutActiveChannel(IFxCommunicatorAdapter com, ISystemParameter systemParameter, IOperationLogger operationLogger)
        {
            try
            {
                String fileData = com.GetFileAllText(FileTypeCode.Sys);

                //読み込んだファイルを汎用ファイルフォーマットに変換  
                String fileContext = fileData.Substring(4);

                // The + 2 keeps the first line together with its two-character CR LF break.
                // Everything after that is removed.
                int pos = fileContext.IndexOf("\r\n") + 2;
                fileContext = fileContext.Remove(pos, (fileContext.Length - pos));
                // The indexer throws KeyNotFoundException if OutPutParameter has no ActiveChannel
                // entry, before anything is sent.
                string labelName = systemParameter.OutPutParameter["ActiveChannel"];
                // The read path ignores the ActiveChannel row, so the value sent here is not
                // refreshed from the file on the next read.
                string value = Convert.ToString(systemParameter.SelectChannel);
                // For a tail 'X\r\nA=1\r\nB=2' and SelectChannel 3, the text sent is 'X\r\n'
                // followed by the ActiveChannel label, '=3' and CR LF; the other rows are gone.
                fileContext = fileContext + labelName + "=" + value + "\r\n";

                //書き戻し
                com.PutFile(fileContext, FileTypeCode.Sys, fileContext.Length);

                //操作ログ出力用
                operationLogger.Log(OperationLogTypeCode.ChangeSettingActiveChannel, value, OperationLogSenderCode.PC);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Fetches the whole Chn file and parses it into channelParameter. tempUnit is the unit
        /// used for setting, offset and preset temperatures, while the three sleep temperatures are
        /// read with channelParameter.TempUnit; if the two differ, the two groups are converted in
        /// different units.
        /// </summary>
        public static void FileResultChannelParameterConver(IFxCommunicatorAdapter com,
            IChannelParameter channelParameter, TempUnit tempUnit, IOperationLogger operationLogger, OperationLogSenderCode sender, bool isOutputLog)
        {
            try
            {
                String allFileData = com.GetFileAllText(FileTypeCode.Chn);
                // The text reaches the parser unstripped, as on the system side.
                ReadChannelParameterFile(channelParameter, allFileData, tempUnit, operationLogger, sender, isOutputLog);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Parses the channel file row by row into channelParameter, covering three channels that
        /// each use the same set of labels. Temperatures go through GetTemperatureValue and are
        /// checked against the object's own Min and Max pairs, counts and times against fixed
        /// ranges, and flags through GetEnabled. Each accepted value is logged when it differs and
        /// isOutputLog is true, then stored. Sleep temperatures are collected during the loop and
        /// converted afterwards even when their row is missing, in which case null is what gets
        /// converted.
        /// </summary>
        public static void ReadChannelParameterFile(IChannelParameter channelParameter, String allFileDataText, TempUnit tempUnit,
            IOperationLogger operationLogger, OperationLogSenderCode sender, Boolean isOutputLog)
        {
            // データを一行づつに分割する為の文字列配列。
            string[] splitStr = { "\r\n" };
            string[] rows;
            // データを行ごとに分割する。
            rows = allFileDataText.Split(splitStr, StringSplitOptions.None);

            // A row that matches no label looks up every name in all three chains, so all of these
            // names must be keys in OutPutParameter or the indexer throws KeyNotFoundException.
            Dictionary<string, string> labelNames = channelParameter.OutPutParameter;
            // Raw sleep temperature texts, one per channel, null while the row has not been seen;
            // the last row of a label wins.
            String channel1SleepTemp = null;
            String channel2SleepTemp = null;
            String channel3SleepTemp = null;

            // Each row passes through three separate if/else chains, one per channel, because each
            // region starts with its own if; as long as the labels are distinct, a row matches at
            // most one branch.
            foreach (String strRow in rows)
            {
                String[] datas = strRow.Split('=');
                // [key]=[value]形式の1行のみ処理する
                if (datas.Length != 2) continue;

                #region チャンネル1に関するパラメータの処理
                if (datas.First() == labelNames["Channel1SettingTemp"])
                {
                    // Converted with the tempUnit argument, not channelParameter.TempUnit.
                    // SettingTempMin and SettingTempMax are both inclusive and are checked before
                    // anything is stored or logged.
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.SettingTempMax < temp || channelParameter.SettingTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    // A changed setting temperature clears Channel1OperatePreset to 0 without its
                    // own log entry. Row order matters: a Channel1OperatePreset row after this one
                    // replaces the 0, and because it is then compared with 0, restoring the old
                    // preset is logged as a change; a preset row before this one is cleared by it.
                    if (channelParameter.Channel1SettingTemp != temp)
                    {
                        //温度が変化していればプリセット設定を0にする
                        channelParameter.Channel1OperatePreset = 0;

                        if (isOutputLog == true)
                        {
                            //操作ログ出力用                          
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingSettingTemp, temp.ToString(), sender, ChannelStatus.CH1);
                        }
                    }
                    channelParameter.Channel1SettingTemp = temp;
                }
                else if (datas.First() == labelNames["Channel1TempOffset"])
                {
                    // Offsets have their own inclusive TempOffsetMin to TempOffsetMax range and
                    // never touch the operate preset; the logged text is the converted integer,
                    // not the file text.
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.TempOffsetMax < temp || channelParameter.TempOffsetMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    // The outer test only guards the log; the offset is stored below whether or
                    // not it changed.
                    if (channelParameter.Channel1TempOffset != temp)
                    {
                        if (isOutputLog == true)
                        {
                            //操作ログ出力用
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingTempOffset, (temp).ToString(), sender, ChannelStatus.CH1);
                        }
                    }
                    channelParameter.Channel1TempOffset = temp;
                }
                else if (datas.First() == labelNames["Channel1Preset1"])
                {
                    // The five presets share one inclusive range, PresetTempMin to PresetTempMax,
                    // and each logs under its own Preset1 to Preset5 code.
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.PresetTempMax < temp || channelParameter.PresetTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel1Preset1 != temp && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset1, temp.ToString(), sender, ChannelStatus.CH1);
                    }
                    channelParameter.Channel1Preset1 = temp;
                }
                else if (datas.First() == labelNames["Channel1Preset2"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.PresetTempMax < temp || channelParameter.PresetTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel1Preset2 != temp && isOutputLog == true)
                    {
                        //操作ログ出力用                                       
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset2, temp.ToString(), sender, ChannelStatus.CH1);
                    }
                    channelParameter.Channel1Preset2 = temp;
                }
                else if (datas.First() == labelNames["Channel1Preset3"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.PresetTempMax < temp || channelParameter.PresetTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel1Preset3 != temp && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset3, temp.ToString(), sender, ChannelStatus.CH1);
                    }
                    channelParameter.Channel1Preset3 = temp;
                }
                else if (datas.First() == labelNames["Channel1Preset4"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.PresetTempMax < temp || channelParameter.PresetTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel1Preset4 != temp && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset4, temp.ToString(), sender, ChannelStatus.CH1);
                    }
                    channelParameter.Channel1Preset4 = temp;
                }
                else if (datas.First() == labelNames["Channel1Preset5"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.PresetTempMax < temp || channelParameter.PresetTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel1Preset5 != temp && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset5, temp.ToString(), sender, ChannelStatus.CH1);
                    }
                    channelParameter.Channel1Preset5 = temp;
                }
                else if (datas.First() == labelNames["Channel1OperatePreset"])
                {
                    // OperatePreset accepts 0 to 5 inclusive: 05 parses to 5 and passes, 6 or -1
                    // throws. The write path pads it to two digits, which int.Parse reads back as
                    // the same number.
                    int preset = int.Parse(datas.Last().Substring(0, datas.Last().Length));
                    if (5 < preset || 0 > preset)
                    {
                        throw new Exception();
                    }

                    if (channelParameter.Channel1OperatePreset != preset && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingOperatePreset, preset.ToString(), sender, ChannelStatus.CH1);
                    }
                    channelParameter.Channel1OperatePreset = preset;
                }
                else if (datas.First() == labelNames["IsChannel1Preset1Enabled"])
                {
                    // The five enable flags of a channel use ON and OFF and log the raw file text
                    // when the flag changes.
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.IsChannel1Preset1Enabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset1Enabled, datas.Last(), sender, ChannelStatus.CH1);
                    }
                    channelParameter.IsChannel1Preset1Enabled = enabled;
                }
                else if (datas.First() == labelNames["IsChannel1Preset2Enabled"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.IsChannel1Preset2Enabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset2Enabled, datas.Last(), sender, ChannelStatus.CH1);
                    }
                    channelParameter.IsChannel1Preset2Enabled = enabled;
                }
                else if (datas.First() == labelNames["IsChannel1Preset3Enabled"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.IsChannel1Preset3Enabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset3Enabled, datas.Last(), sender, ChannelStatus.CH1);
                    }
                    channelParameter.IsChannel1Preset3Enabled = enabled;
                }
                else if (datas.First() == labelNames["IsChannel1Preset4Enabled"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.IsChannel1Preset4Enabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset4Enabled, datas.Last(), sender, ChannelStatus.CH1);
                    }
                    channelParameter.IsChannel1Preset4Enabled = enabled;
                }
                else if (datas.First() == labelNames["IsChannel1Preset5Enabled"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.IsChannel1Preset5Enabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset5Enabled, datas.Last(), sender, ChannelStatus.CH1);
                    }
                    channelParameter.IsChannel1Preset5Enabled = enabled;
                }
                else if (datas.First() == labelNames["Channel1SleepActiveTime"])
                {
                    // Both bounds are exclusive here, unlike the other range checks: 1 to 29 pass,
                    // while 0, 30 and any negative value throw.
                    int time = int.Parse(datas.Last().Substring(0, datas.Last().Length));
                    if (0 >= time || 30 <= time)
                    {
                        throw new Exception();
                    }

                    if (channelParameter.Channel1SleepActiveTime != time && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSleepActiveTime, time.ToString(), sender, ChannelStatus.CH1);
                    }

                    channelParameter.Channel1SleepActiveTime = time;
                }
                else if (datas.First() == labelNames["Channel1SleepTemp"])
                {
                    // Deferred like the system low temperature alarm, and checked against
                    // SleepTempMin and SleepTempMax after the loop.
                    channel1SleepTemp = datas.Last();
                }
                else if (datas.First() == labelNames["Channel1Sw"])
                {
                    // The switch flag uses the same ON and OFF words; PutChannelSwitch is the
                    // method that sends this row on its own.
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.Channel1Sw != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSw, datas.Last(), sender, ChannelStatus.CH1);
                    }
                    channelParameter.Channel1Sw = enabled;
                }
                #endregion

                #region チャンネル2に関するパラメータの処理      
                // A new if, not else if: the channel 2 chain is tested for every row, including
                // rows already handled by channel 1.
                if (datas.First() == labelNames["Channel2SettingTemp"])
                {
                    // Same unit and inclusive range rules as channel 1.
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.SettingTempMax < temp || channelParameter.SettingTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    // Clears Channel2OperatePreset as for channel 1, with the same dependence on
                    // whether the preset row comes before or after this one.
                    if (channelParameter.Channel2SettingTemp != temp)
                    {
                        //温度を変化した場合事前セットはOffとする
                        channelParameter.Channel2OperatePreset = 0;

                        if (isOutputLog == true)
                        {
                            //操作ログ出力用
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingSettingTemp, temp.ToString(), sender, ChannelStatus.CH2);
                        }
                    }
                    channelParameter.Channel2SettingTemp = temp;
                }
                else if (datas.First() == labelNames["Channel2TempOffset"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.TempOffsetMax < temp || channelParameter.TempOffsetMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel2TempOffset != temp)
                    {
                        if (isOutputLog == true)
                        {
                            //操作ログ出力用                           
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingTempOffset, temp.ToString(), sender, ChannelStatus.CH2);
                        }
                    }
                    channelParameter.Channel2TempOffset = temp;
                }
                else if (datas.First() == labelNames["Channel2Preset1"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.PresetTempMax < temp || channelParameter.PresetTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel2Preset1 != temp && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset1, temp.ToString(), sender, ChannelStatus.CH2);
                    }
                    channelParameter.Channel2Preset1 = temp;
                }
                else if (datas.First() == labelNames["Channel2Preset2"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.PresetTempMax < temp || channelParameter.PresetTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel2Preset2 != temp && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset2, temp.ToString(), sender, ChannelStatus.CH2);
                    }
                    channelParameter.Channel2Preset2 = temp;
                }
                else if (datas.First() == labelNames["Channel2Preset3"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.PresetTempMax < temp || channelParameter.PresetTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel2Preset3 != temp && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset3, temp.ToString(), sender, ChannelStatus.CH2);
                    }
                    channelParameter.Channel2Preset3 = temp;
                }
                else if (datas.First() == labelNames["Channel2Preset4"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.PresetTempMax < temp || channelParameter.PresetTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel2Preset4 != temp && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset4, temp.ToString(), sender, ChannelStatus.CH2);
                    }
                    channelParameter.Channel2Preset4 = temp;
                }
                else if (datas.First() == labelNames["Channel2Preset5"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.PresetTempMax < temp || channelParameter.PresetTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel2Preset5 != temp && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset5, temp.ToString(), sender, ChannelStatus.CH2);
                    }
                    channelParameter.Channel2Preset5 = temp;
                }
                else if (datas.First() == labelNames["Channel2OperatePreset"])
                {
                    // Same 0 to 5 range, compared against a value a Channel2SettingTemp row
                    // earlier in the file may just have cleared to 0.
                    int preset = int.Parse(datas.Last().Substring(0, datas.Last().Length));
                    if (5 < preset || 0 > preset)
                    {
                        throw new Exception();
                    }

                    if (channelParameter.Channel2OperatePreset != preset && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingOperatePreset, preset.ToString(), sender, ChannelStatus.CH2);
                    }
                    channelParameter.Channel2OperatePreset = preset;
                }
                else if (datas.First() == labelNames["IsChannel2Preset1Enabled"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.IsChannel2Preset1Enabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset1Enabled, datas.Last(), sender, ChannelStatus.CH2);
                    }
                    channelParameter.IsChannel2Preset1Enabled = enabled;
                }
                else if (datas.First() == labelNames["IsChannel2Preset2Enabled"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.IsChannel2Preset2Enabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset2Enabled, datas.Last(), sender, ChannelStatus.CH2);
                    }
                    channelParameter.IsChannel2Preset2Enabled = enabled;
                }
                else if (datas.First() == labelNames["IsChannel2Preset3Enabled"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.IsChannel2Preset3Enabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset3Enabled, datas.Last(), sender, ChannelStatus.CH2);
                    }
                    channelParameter.IsChannel2Preset3Enabled = enabled;
                }
                else if (datas.First() == labelNames["IsChannel2Preset4Enabled"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.IsChannel2Preset4Enabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset4Enabled, datas.Last(), sender, ChannelStatus.CH2);
                    }
                    channelParameter.IsChannel2Preset4Enabled = enabled;
                }
                else if (datas.First() == labelNames["IsChannel2Preset5Enabled"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.IsChannel2Preset5Enabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset5Enabled, datas.Last(), sender, ChannelStatus.CH2);
                    }
                    channelParameter.IsChannel2Preset5Enabled = enabled;
                }
                else if (datas.First() == labelNames["Channel2SleepActiveTime"])
                {
                    // Channel 2 sleep active time, also limited to 1 to 29.
                    int time = int.Parse(datas.Last().Substring(0, datas.Last().Length));
                    if (0 >= time || 30 <= time)
                    {
                        throw new Exception();
                    }

                    if (channelParameter.Channel2SleepActiveTime != time && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSleepActiveTime, time.ToString(), sender, ChannelStatus.CH2);
                    }

                    channelParameter.Channel2SleepActiveTime = time;
                }
                else if (datas.First() == labelNames["Channel2SleepTemp"])
                {
                    // Kept as text for the check after the loop.
                    channel2SleepTemp = datas.Last();
                }
                else if (datas.First() == labelNames["Channel2Sw"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.Channel2Sw != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSw, datas.Last(), sender, ChannelStatus.CH2);
                    }
                    channelParameter.Channel2Sw = enabled;
                }
                #endregion

                #region チャンネル3に関するパラメータの処理
                // Third independent chain; channel 3 rows follow the channel 1 rules with CH3 in
                // the log entries.
                if (datas.First() == labelNames["Channel3SettingTemp"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.SettingTempMax < temp || channelParameter.SettingTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    // A file that changes this temperature but lists the Channel3OperatePreset row
                    // earlier ends with preset 0 for channel 3.
                    if (channelParameter.Channel3SettingTemp != temp)
                    {
                        //温度が変化した場合プリセットはOffとする
                        channelParameter.Channel3OperatePreset = 0;

                        if (isOutputLog == true)
                        {
                            //操作ログ出力用
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingSettingTemp, temp.ToString(), sender, ChannelStatus.CH3);
                        }
                    }
                    channelParameter.Channel3SettingTemp = temp;
                }
                else if (datas.First() == labelNames["Channel3TempOffset"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.TempOffsetMax < temp || channelParameter.TempOffsetMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel3TempOffset != temp)
                    {
                        if (isOutputLog == true)
                        {
                            //操作ログ出力用                          
                            operationLogger.Log(OperationLogTypeCode.ChangeSettingTempOffset, temp.ToString(), sender, ChannelStatus.CH3);
                        }
                    }
                    channelParameter.Channel3TempOffset = temp;
                }
                else if (datas.First() == labelNames["Channel3Preset1"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.PresetTempMax < temp || channelParameter.PresetTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel3Preset1 != temp && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset1, temp.ToString(), sender, ChannelStatus.CH3);
                    }
                    channelParameter.Channel3Preset1 = temp;
                }
                else if (datas.First() == labelNames["Channel3Preset2"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.PresetTempMax < temp || channelParameter.PresetTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel3Preset2 != temp && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset2, temp.ToString(), sender, ChannelStatus.CH3);
                    }
                    channelParameter.Channel3Preset2 = temp;
                }
                else if (datas.First() == labelNames["Channel3Preset3"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.PresetTempMax < temp || channelParameter.PresetTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel3Preset3 != temp && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset3, temp.ToString(), sender, ChannelStatus.CH3);
                    }
                    channelParameter.Channel3Preset3 = temp;
                }
                else if (datas.First() == labelNames["Channel3Preset4"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.PresetTempMax < temp || channelParameter.PresetTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel3Preset4 != temp && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset4, temp.ToString(), sender, ChannelStatus.CH3);
                    }
                    channelParameter.Channel3Preset4 = temp;
                }
                else if (datas.First() == labelNames["Channel3Preset5"])
                {
                    int temp = GetTemperatureValue(datas.Last(), tempUnit);
                    if (channelParameter.PresetTempMax < temp || channelParameter.PresetTempMin > temp)
                    {
                        //取得した温度が設定可能な値かのチェック
                        throw new Exception();
                    }

                    if (channelParameter.Channel3Preset5 != temp && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset5, temp.ToString(), sender, ChannelStatus.CH3);
                    }
                    channelParameter.Channel3Preset5 = temp;
                }
                else if (datas.First() == labelNames["Channel3OperatePreset"])
                {
                    // Channel 3 preset, 0 to 5 inclusive.
                    int preset = int.Parse(datas.Last().Substring(0, datas.Last().Length));
                    if (5 < preset || 0 > preset)
                    {
                        throw new Exception();
                    }

                    if (channelParameter.Channel3OperatePreset != preset && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingOperatePreset, preset.ToString(), sender, ChannelStatus.CH3);
                    }
                    channelParameter.Channel3OperatePreset = preset;
                }
                else if (datas.First() == labelNames["IsChannel3Preset1Enabled"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.IsChannel3Preset1Enabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset1Enabled, datas.Last(), sender, ChannelStatus.CH3);
                    }
                    channelParameter.IsChannel3Preset1Enabled = enabled;
                }
                else if (datas.First() == labelNames["IsChannel3Preset2Enabled"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.IsChannel3Preset2Enabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset2Enabled, datas.Last(), sender, ChannelStatus.CH3);
                    }
                    channelParameter.IsChannel3Preset2Enabled = enabled;
                }
                else if (datas.First() == labelNames["IsChannel3Preset3Enabled"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.IsChannel3Preset3Enabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset3Enabled, datas.Last(), sender, ChannelStatus.CH3);
                    }
                    channelParameter.IsChannel3Preset3Enabled = enabled;
                }
                else if (datas.First() == labelNames["IsChannel3Preset4Enabled"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.IsChannel3Preset4Enabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset4Enabled, datas.Last(), sender, ChannelStatus.CH3);
                    }
                    channelParameter.IsChannel3Preset4Enabled = enabled;
                }
                else if (datas.First() == labelNames["IsChannel3Preset5Enabled"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.IsChannel3Preset5Enabled != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset5Enabled, datas.Last(), sender, ChannelStatus.CH3);
                    }
                    channelParameter.IsChannel3Preset5Enabled = enabled;
                }
                else if (datas.First() == labelNames["Channel3SleepActiveTime"])
                {
                    // Channel 3 sleep active time, 1 to 29 as for the other channels.
                    int time = int.Parse(datas.Last().Substring(0, datas.Last().Length));
                    if (0 >= time || 30 <= time)
                    {
                        throw new Exception();
                    }

                    if (channelParameter.Channel3SleepActiveTime != time && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSleepActiveTime, time.ToString(), sender, ChannelStatus.CH3);
                    }

                    channelParameter.Channel3SleepActiveTime = time;
                }
                else if (datas.First() == labelNames["Channel3SleepTemp"])
                {
                    // Kept for the check after the loop together with the other two channels.
                    channel3SleepTemp = datas.Last();
                }
                else if (datas.First() == labelNames["Channel3Sw"])
                {
                    bool enabled = GetEnabled(datas.Last());

                    if (channelParameter.Channel3Sw != enabled && isOutputLog == true)
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSw, datas.Last(), sender, ChannelStatus.CH3);
                    }
                    channelParameter.Channel3Sw = enabled;
                }
                #endregion 
            }

            //スリープ温度チェック(3ch分)            
            int channel1SleepTempRange = GetTemperatureValue(channel1SleepTemp, channelParameter.TempUnit);
            // SleepTempMin and SleepTempMax are inclusive and shared by all three channels.
            // Channel 1 is checked and stored before channel 2 is even converted, so an
            // out-of-range channel 2 value throws with channel 1 already updated.
            if (channel1SleepTempRange >= channelParameter.SleepTempMin && channel1SleepTempRange <= channelParameter.SleepTempMax)
            {
                if (channelParameter.Channel1SleepTemp != channel1SleepTempRange && isOutputLog == true)
                {
                    //操作ログ出力用
                    operationLogger.Log(OperationLogTypeCode.ChangeSettingSleepTemp, channel1SleepTempRange.ToString(), sender, ChannelStatus.CH1);
                }
                channelParameter.Channel1SleepTemp = channel1SleepTempRange;
            }
            else
            {
                throw new Exception();
            }

            // Converted with channelParameter.TempUnit, like channel 1.
            int channel2SleepTempRange = GetTemperatureValue(channel2SleepTemp, channelParameter.TempUnit);
            if (channel2SleepTempRange >= channelParameter.SleepTempMin && channel2SleepTempRange <= channelParameter.SleepTempMax)
            {
                if (channelParameter.Channel2SleepTemp != channel2SleepTempRange && isOutputLog == true)
                {
                    //操作ログ出力用
                    operationLogger.Log(OperationLogTypeCode.ChangeSettingSleepTemp, channel2SleepTempRange.ToString(), sender, ChannelStatus.CH2);
                }
                channelParameter.Channel2SleepTemp = channel2SleepTempRange;
            }
            else
            {
                throw new Exception();
            }

            // The last check; only when it passes has the whole file been applied.
            int channel3SleepTempRange = GetTemperatureValue(channel3SleepTemp, channelParameter.TempUnit);
            if (channel3SleepTempRange >= channelParameter.SleepTempMin && channel3SleepTempRange <= channelParameter.SleepTempMax)
            {
                if (channelParameter.Channel3SleepTemp != channel3SleepTempRange && isOutputLog == true)
                {
                    //操作ログ出力用
                    operationLogger.Log(OperationLogTypeCode.ChangeSettingSleepTemp, channel3SleepTempRange.ToString(), sender, ChannelStatus.CH3);
                }
                channelParameter.Channel3SleepTemp = channel3SleepTempRange;
            }
            else
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Rewrites every channel setting, the three OperatePreset rows included, into the fetched
        /// Chn text, puts it back, then logs each line that changed with PC as sender.
        /// </summary>
        public static void PutChannelParameterFile(IFxCommunicatorAdapter com, IChannelParameter channelParameter, IOperationLogger operationLogger)
        {
            try
            {
                String originalFileData = com.GetFileAllText(FileTypeCode.Chn);
                // As on the system side, the first four characters are dropped before editing and
                // are not added back before the put.
                String fileContext = originalFileData.Substring(4);
                var prevFileContext = fileContext;
                // WriteChannelParameterFile rewrites the OperatePreset rows too, unlike
                // WriteChannelParameterSaveFile.
                fileContext = WriteChannelParameterFile(channelParameter, fileContext);
                com.PutFileAllText(fileContext, FileTypeCode.Chn);

                //操作ログ出力処理
                OutputChangedChannelParameterLog(channelParameter, operationLogger, prevFileContext, fileContext);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Writes the same full channel text as PutChannelParameterFile but logs only temperature
        /// offset lines, each under the AutoCalTempOffset code; changes to any other row are
        /// written without a log entry.
        /// </summary>
        public static void PutAutoCalibChannelParameterFile(IFxCommunicatorAdapter com, IChannelParameter channelParameter, IOperationLogger operationLogger)
        {
            try
            {
                String originalFileData = com.GetFileAllText(FileTypeCode.Chn);
                String fileContext = originalFileData.Substring(4);
                var prevFileContext = fileContext;
                // The text sent is built exactly as in PutChannelParameterFile; only the log step
                // that follows differs.
                fileContext = WriteChannelParameterFile(channelParameter, fileContext);
                com.PutFileAllText(fileContext, FileTypeCode.Chn);

                //操作ログ出力処理
                OutputChangedAutoCalibChannelParameterLog(channelParameter, operationLogger, prevFileContext, fileContext);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
 

        /// <summary>
        /// Replaces the values of all sixteen settings of each of the three channels in fileData,
        /// channel by channel, and returns the result. Setting, preset and sleep temperatures go
        /// through GetTemperatureString and offsets through GetOffsetTemperatureString, all in
        /// channelParameter.TempUnit; presets and sleep times are padded to two digits. Labels
        /// missing from the text are skipped and no row is added.
        /// </summary>
        public static String WriteChannelParameterFile(IChannelParameter channelParameter,
            String fileData)
        {
            string attrCode = string.Empty;
            string setting = string.Empty;
            Dictionary<string, string> labelNames = channelParameter.OutPutParameter;
            // Read once; every temperature below is formatted in this unit.
            TempUnit nowTempUnit = channelParameter.TempUnit;

            attrCode = labelNames["Channel1SettingTemp"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel1SettingTemp, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1TempOffset"];
            // Offsets use a separate formatter from absolute temperatures, while the read path
            // converts them back with the same GetTemperatureInt it uses for absolute ones.
            setting = TemperatureConverter.GetOffsetTemperatureString(channelParameter.Channel1TempOffset, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);
            
            attrCode = labelNames["Channel1Preset1"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset1, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1Preset2"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset2, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1Preset3"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset3, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1Preset4"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset4, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1Preset5"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset5, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1OperatePreset"];
            // PadLeft(2, '0') turns 3 into 03 and leaves 12 as 12; nothing is cut, so 123 would
            // stay three digits.
            setting = channelParameter.Channel1OperatePreset.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel1Preset1Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel1Preset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel1Preset2Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel1Preset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel1Preset3Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel1Preset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel1Preset4Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel1Preset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel1Preset5Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel1Preset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1SleepActiveTime"];
            // Padded the same way, e.g. 5 becomes 05.
            setting = channelParameter.Channel1SleepActiveTime.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1SleepTemp"];
            // Sleep temperature uses the same formatter as the setting temperature; on reading it
            // is converted with channelParameter.TempUnit after the loop.
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel1SleepTemp, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1Sw"];
            setting = GetEnabledString(channelParameter.Channel1Sw);
            // Sw is written as ON or OFF through the one-argument GetEnabledString.
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            // Channel 2 repeats the channel 1 sequence with its own labels and properties.
            attrCode = labelNames["Channel2SettingTemp"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel2SettingTemp, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2TempOffset"];
            setting = TemperatureConverter.GetOffsetTemperatureString(channelParameter.Channel2TempOffset, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2Preset1"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset1, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2Preset2"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset2, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2Preset3"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset3, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2Preset4"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset4, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2Preset5"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset5, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2OperatePreset"];
            setting = channelParameter.Channel2OperatePreset.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel2Preset1Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel2Preset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel2Preset2Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel2Preset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel2Preset3Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel2Preset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel2Preset4Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel2Preset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel2Preset5Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel2Preset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2SleepActiveTime"];
            setting = channelParameter.Channel2SleepActiveTime.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2SleepTemp"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel2SleepTemp, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2Sw"];
            setting = GetEnabledString(channelParameter.Channel2Sw);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            // Channel 3 repeats the same sequence once more.
            attrCode = labelNames["Channel3SettingTemp"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel3SettingTemp, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3TempOffset"];
            setting = TemperatureConverter.GetOffsetTemperatureString(channelParameter.Channel3TempOffset, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3Preset1"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel3Preset1, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3Preset2"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel3Preset2, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3Preset3"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel3Preset3, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3Preset4"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel3Preset4, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3Preset5"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel3Preset5, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3OperatePreset"];
            setting = channelParameter.Channel3OperatePreset.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel3Preset1Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel3Preset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel3Preset2Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel3Preset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel3Preset3Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel3Preset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel3Preset4Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel3Preset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel3Preset5Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel3Preset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3SleepActiveTime"];
            setting = channelParameter.Channel3SleepActiveTime.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3SleepTemp"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel3SleepTemp, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3Sw"];
            setting = GetEnabledString(channelParameter.Channel3Sw);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            return fileData;
        }

        /// <summary>
        /// 保存設定ファイル用のチャンネルパラメータのファイルを生成します。
        /// </summary>
        public static String WriteChannelParameterSaveFile(IChannelParameter channelParameter,
            String fileData)
        {
            // Same as WriteChannelParameterFile except that the three OperatePreset rows are never
            // rewritten, so they keep whatever the incoming text holds; nothing is fetched, put or
            // logged here.
            string attrCode = string.Empty;
            string setting = string.Empty;
            Dictionary<string, string> labelNames = channelParameter.OutPutParameter;
            // All temperatures below use this unit, as in the device write.
            TempUnit nowTempUnit = channelParameter.TempUnit;

            attrCode = labelNames["Channel1SettingTemp"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel1SettingTemp, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1TempOffset"];
            // Offsets again use GetOffsetTemperatureString.
            setting = TemperatureConverter.GetOffsetTemperatureString(channelParameter.Channel1TempOffset, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1Preset1"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset1, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1Preset2"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset2, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1Preset3"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset3, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1Preset4"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset4, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1Preset5"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel1Preset5, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            // The Channel1OperatePreset step of the device write is absent: the enable flags
            // follow the presets directly.
            attrCode = labelNames["IsChannel1Preset1Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel1Preset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel1Preset2Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel1Preset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel1Preset3Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel1Preset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel1Preset4Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel1Preset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel1Preset5Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel1Preset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1SleepActiveTime"];
            // Two-digit padding as in the device write, e.g. 7 becomes 07.
            setting = channelParameter.Channel1SleepActiveTime.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1SleepTemp"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel1SleepTemp, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel1Sw"];
            setting = GetEnabledString(channelParameter.Channel1Sw);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            // Channel 2 block, again without an OperatePreset step.
            attrCode = labelNames["Channel2SettingTemp"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel2SettingTemp, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2TempOffset"];
            setting = TemperatureConverter.GetOffsetTemperatureString(channelParameter.Channel2TempOffset, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2Preset1"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset1, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2Preset2"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset2, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2Preset3"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset3, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2Preset4"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset4, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2Preset5"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel2Preset5, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel2Preset1Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel2Preset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel2Preset2Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel2Preset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel2Preset3Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel2Preset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel2Preset4Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel2Preset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel2Preset5Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel2Preset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2SleepActiveTime"];
            setting = channelParameter.Channel2SleepActiveTime.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2SleepTemp"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel2SleepTemp, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel2Sw"];
            setting = GetEnabledString(channelParameter.Channel2Sw);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            // Channel 3 block, again without an OperatePreset step.
            attrCode = labelNames["Channel3SettingTemp"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel3SettingTemp, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3TempOffset"];
            setting = TemperatureConverter.GetOffsetTemperatureString(channelParameter.Channel3TempOffset, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3Preset1"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel3Preset1, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3Preset2"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel3Preset2, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3Preset3"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel3Preset3, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3Preset4"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel3Preset4, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3Preset5"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel3Preset5, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel3Preset1Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel3Preset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel3Preset2Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel3Preset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel3Preset3Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel3Preset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel3Preset4Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel3Preset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["IsChannel3Preset5Enabled"];
            setting = GetEnabledString(channelParameter.IsChannel3Preset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3SleepActiveTime"];
            setting = channelParameter.Channel3SleepActiveTime.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3SleepTemp"];
            setting = TemperatureConverter.GetTemperatureString(channelParameter.Channel3SleepTemp, nowTempUnit);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            attrCode = labelNames["Channel3Sw"];
            setting = GetEnabledString(channelParameter.Channel3Sw);
            fileData = OverwriteSettingFromKey(fileData, attrCode, setting);

            return fileData;
        }

        /// <summary>
        /// Sends only the setting temperatures flagged as changed. The Chn text is cut to its first
        /// line, and for each channel whose CHn_SetTemp_Changed flag is true two rows are appended:
        /// the setting temperature and the two-digit operate preset. The trimmed text replaces the
        /// file through PutFileAllText, and the log entries collected on the way are written only
        /// after that call returns.
        /// </summary>
        public static void PutSettingTemp(IFxCommunicatorAdapter com, IChannelParameter channelParameter, IOperationLogger operationLogger)
        {
            try
            {
                //作成したログデータ群
                List<Tuple<OperationLogTypeCode, string, ChannelStatus>> logData = new List<Tuple<OperationLogTypeCode, string, ChannelStatus>>();

                string allFileData = com.GetFileAllText(FileTypeCode.Chn);
                //読み込んだファイルを汎用ファイルフォーマットに変換  
                String fileContext = allFileData.Substring(4);

                // Same first-line cut as PutActiveChannel: the + 2 keeps the CR LF, and for a text
                // without CR LF, IndexOf gives -1, pos becomes 1 and only the first character
                // survives.
                int pos = fileContext.IndexOf("\r\n") + 2;
                fileContext = fileContext.Remove(pos, (fileContext.Length - pos));

                // label and value are reused for each appended row.
                string labelName = string.Empty;
                string value = string.Empty;

                // Every appended temperature is formatted in this unit.
                TempUnit nowTempUnit = channelParameter.TempUnit;

                var labelNames = channelParameter.OutPutParameter;

                // With a flag true, both the temperature and the preset are appended even if the
                // preset did not change; with no flag set, only the first line is sent. With CH1
                // and CH3 flagged, four rows follow the first line: CH1 temperature, CH1 preset,
                // CH3 temperature, CH3 preset.
                if (channelParameter.CH1_SetTemp_Changed == true)
                {
                    labelName = labelNames["Channel1SettingTemp"];
                    // The log later receives this same formatted text, not the integer property.
                    value = TemperatureConverter.GetTemperatureString(channelParameter.Channel1SettingTemp, nowTempUnit);
                    fileContext = fileContext + labelName + "=" + value + "\r\n";
                    logData.Add(Tuple.Create(OperationLogTypeCode.ChangeSettingSettingTemp, value, ChannelStatus.CH1));

                    labelName = labelNames["Channel1OperatePreset"];
                    // Padded to two digits as in the full write, e.g. 0 becomes 00.
                    value = channelParameter.Channel1OperatePreset.ToString().PadLeft(2, '0');
                    fileContext = fileContext + labelName + "=" + value + "\r\n";
                    logData.Add(Tuple.Create(OperationLogTypeCode.ChangeSettingOperatePreset, value, ChannelStatus.CH1));

                }
                // Tested independently of CH1, so any combination of channels can go out in one
                // file.
                if (channelParameter.CH2_SetTemp_Changed == true)
                {
                    labelName = labelNames["Channel2SettingTemp"];
                    value = TemperatureConverter.GetTemperatureString(channelParameter.Channel2SettingTemp, nowTempUnit);
                    fileContext = fileContext + labelName + "=" + value + "\r\n";
                    logData.Add(Tuple.Create(OperationLogTypeCode.ChangeSettingSettingTemp, value, ChannelStatus.CH2));

                    labelName = labelNames["Channel2OperatePreset"];
                    value = channelParameter.Channel2OperatePreset.ToString().PadLeft(2, '0');
                    fileContext = fileContext + labelName + "=" + value + "\r\n";
                    logData.Add(Tuple.Create(OperationLogTypeCode.ChangeSettingOperatePreset, value, ChannelStatus.CH2));
                }
                if (channelParameter.CH3_SetTemp_Changed == true)
                {
                    labelName = labelNames["Channel3SettingTemp"];
                    value = TemperatureConverter.GetTemperatureString(channelParameter.Channel3SettingTemp, nowTempUnit);
                    fileContext = fileContext + labelName + "=" + value + "\r\n";
                    logData.Add(Tuple.Create(OperationLogTypeCode.ChangeSettingSettingTemp, value, ChannelStatus.CH3));

                    labelName = labelNames["Channel3OperatePreset"];
                    value = channelParameter.Channel3OperatePreset.ToString().PadLeft(2, '0');
                    fileContext = fileContext + labelName + "=" + value + "\r\n";
                    logData.Add(Tuple.Create(OperationLogTypeCode.ChangeSettingOperatePreset, value, ChannelStatus.CH3));
                }
                // Only after this returns are the collected entries logged; if it throws, the
                // catch rethrows and nothing is logged.
                com.PutFileAllText(fileContext, FileTypeCode.Chn);

                //操作ログ出力用
                foreach (var data in logData)
                {
                    // Each entry carries the exact text sent, PC as sender and its channel.
                    operationLogger.Log(data.Item1, data.Item2, OperationLogSenderCode.PC, data.Item3);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Works like PutSettingTemp for offsets: one row per channel whose CHn_OffsetTemp_Changed
        /// flag is true, formatted with GetOffsetTemperatureString, and no preset rows.
        /// </summary>
        public static void PutTempOffset(IFxCommunicatorAdapter com, IChannelParameter channelParameter, IOperationLogger operationLogger)
        {
            try
            {
                //作成したログデータ群
                List<Tuple<OperationLogTypeCode, string, ChannelStatus>> logData = new List<Tuple<OperationLogTypeCode, string, ChannelStatus>>();

                string allFileData = com.GetFileAllText(FileTypeCode.Chn);
                //読み込んだファイルを汎用ファイルフォーマットに変換  
                String fileContext = allFileData.Substring(4);

                // Cut to the first line as in the other partial writes.
                int pos = fileContext.IndexOf("\r\n") + 2;
                fileContext = fileContext.Remove(pos, (fileContext.Length - pos));

                string labelName = string.Empty;
                string value = string.Empty;
                TempUnit nowTempUnit = channelParameter.TempUnit;
                var labelNames = channelParameter.OutPutParameter;

                // Each offset flag is tested on its own, so any subset of channels is sent.
                if (channelParameter.CH1_OffsetTemp_Changed == true)
                {
                    labelName = labelNames["Channel1TempOffset"];
                    // The logged value is the formatted offset text written to the file.
                    value = TemperatureConverter.GetOffsetTemperatureString(channelParameter.Channel1TempOffset, nowTempUnit);
                    fileContext = fileContext + labelName + "=" + value + "\r\n";
                    logData.Add(Tuple.Create(OperationLogTypeCode.ChangeSettingTempOffset, value, ChannelStatus.CH1));
                }

                if (channelParameter.CH2_OffsetTemp_Changed == true)
                {
                    labelName = labelNames["Channel2TempOffset"];
                    value = TemperatureConverter.GetOffsetTemperatureString(channelParameter.Channel2TempOffset, nowTempUnit);
                    fileContext = fileContext + labelName + "=" + value + "\r\n";
                    logData.Add(Tuple.Create(OperationLogTypeCode.ChangeSettingTempOffset, value, ChannelStatus.CH2));
                }

                if (channelParameter.CH3_OffsetTemp_Changed == true)
                {
                    labelName = labelNames["Channel3TempOffset"];
                    value = TemperatureConverter.GetOffsetTemperatureString(channelParameter.Channel3TempOffset, nowTempUnit);
                    fileContext = fileContext + labelName + "=" + value + "\r\n";
                    logData.Add(Tuple.Create(OperationLogTypeCode.ChangeSettingTempOffset, value, ChannelStatus.CH3));
                }

                // Sent with PutFileAllText like PutSettingTemp, whereas PutActiveChannel and
                // PutChannelSwitch use PutFile with a length.
                com.PutFileAllText(fileContext, FileTypeCode.Chn);

                //操作ログ出力用
                foreach (var data in logData)
                {
                    operationLogger.Log(data.Item1, data.Item2, OperationLogSenderCode.PC, data.Item3);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends a single switch row for one channel and logs it. CH1 and CH2 pick their own rows;
        /// any other ChannelStatus value falls to the else branch and writes channel 3. The entry
        /// is logged whether or not the switch actually changed.
        /// </summary>
        public static void PutChannelSwitch(IFxCommunicatorAdapter com, IChannelParameter channelParameter,
            ChannelStatus channel, IOperationLogger operationLogger)
        {
            try
            {
                //作成したログデータ群
                List<Tuple<OperationLogTypeCode, string, ChannelStatus>> logData = new List<Tuple<OperationLogTypeCode, string, ChannelStatus>>();

                string allFileData = com.GetFileAllText(FileTypeCode.Chn);
                //読み込んだファイルを汎用ファイルフォーマットに変換  
                String fileContext = allFileData.Substring(4);

                int pos = fileContext.IndexOf("\r\n") + 2;
                fileContext = fileContext.Remove(pos, (fileContext.Length - pos));

                string labelName = string.Empty;
                string value = string.Empty;
                var labelNames = channelParameter.OutPutParameter;

                // The channel argument, not any changed flag, picks the row.
                if (channel == ChannelStatus.CH1)
                {
                    labelName = labelNames["Channel1Sw"];
                    value = GetEnabledString(channelParameter.Channel1Sw);
                    logData.Add(Tuple.Create(OperationLogTypeCode.ChangeSettingSw, value, ChannelStatus.CH1));
                }
                else if (channel == ChannelStatus.CH2)
                {
                    labelName = labelNames["Channel2Sw"];
                    value = GetEnabledString(channelParameter.Channel2Sw);
                    logData.Add(Tuple.Create(OperationLogTypeCode.ChangeSettingSw, value, ChannelStatus.CH2));
                }
                else
                {
                    labelName = labelNames["Channel3Sw"];
                    value = GetEnabledString(channelParameter.Channel3Sw);
                    logData.Add(Tuple.Create(OperationLogTypeCode.ChangeSettingSw, value, ChannelStatus.CH3));
                }
                // Exactly one row is appended after the first line, since the branches above only
                // choose the label and value.
                fileContext = fileContext + labelName + "=" + value + "\r\n";
                // PutFile receives the text together with its length in characters.
                com.PutFile(fileContext, FileTypeCode.Chn, fileContext.Length);

                //操作ログ出力用
                foreach (var data in logData)
                {
                    operationLogger.Log(data.Item1, data.Item2, OperationLogSenderCode.PC, data.Item3);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Replaces the text between "key=" and the next line break. The first occurrence of key=
        /// is the one used, so a label that also appears inside another label followed by "=" would
        /// match the wrong line. The value ends at "\r\n" or at the end of the text, and a text
        /// without key= is returned as it is.
        /// </summary>
        private static String OverwriteSettingFromKey(String fileData, String key, String overwriteStr)
        {
            key += "=";

            //キーを設定ファイルから探してキーが見つかったindexを取得
            if (fileData.IndexOf(key) < 0)
            {
                return fileData;
            }
            // Example: fileData 'A=1\r\nB=22\r\n' with key B searches for 'B=', found at 5, so the
            // value starts at 7. The tail '22\r\n' plus the added CR LF has its first break at 2,
            // so two characters are removed, and inserting 5 at 7 gives 'A=1\r\nB=5\r\n'.
            int setValueIndex = key.Length + fileData.IndexOf(key);

            //取得した文字列から改行文字のindexを取得して、指定範囲の文字列を置き換える
            int replaceStrLen = (fileData.Substring(setValueIndex) + "\r\n").IndexOf("\r\n");
            fileData = fileData.Remove(setValueIndex, replaceStrLen);
            // Remove and Insert at the same index leave everything before the value and from its
            // line break onward untouched.
            return fileData.Insert(setValueIndex, overwriteStr);
        }

        /// <summary>
        /// Every read path converts temperature text through TemperatureConverter.GetTemperatureInt
        /// with an explicit unit through this wrapper.
        /// </summary>
        private static int GetTemperatureValue(String stringValue, TempUnit tempUnit)
        {
            return TemperatureConverter.GetTemperatureInt(stringValue, tempUnit);
        }

        /// <summary>
        /// Maps the four flag words used in the files to bool: ON and Lock give true, OFF and
        /// Unlock give false. The match is exact and case-sensitive, so on, Off or a value with
        /// trailing spaces throws, and the read methods let that exception end the read.
        /// </summary>
        private static bool GetEnabled(String stringValue)
        {

            // Substring(0, Length) yields the same text, so the switch compares the value itself;
            // a null value throws NullReferenceException here.
            switch (stringValue.Substring(0, stringValue.Length))
            {
                case "ON": return true;
                case "Lock": return true;
                case "OFF": return false;
                case "Unlock": return false;
                default:
                    {
                        //特定のExceptionではなく、常に新たなExceptionを投げる
                        throw new Exception();
                    }
            }
        }

        /// <summary>
        /// Passing null as the name selects the ON or OFF wording.
        /// </summary>
        private static String GetEnabledString(bool enabled)
        {
            return GetEnabledString(enabled, null);
        }

        /// <summary>
        /// Chooses the word pair from the setting's name: the three partial-lock settings use Lock
        /// and Unlock, anything else, including a null name turned into an empty string by ??, uses
        /// ON and OFF. (true, TempSetLockOnPartialLock) gives Lock and (false, null) gives OFF;
        /// both pairs read back through GetEnabled to the same bool.
        /// </summary>
        private static String GetEnabledString(bool enabled, String variableName)
        {
            switch (variableName ?? "")
            {
                case "OffsetLockOnPartialLock":
                case "PresetSelectLockOnPartialLock":
                case "TempSetLockOnPartialLock":
                    return enabled ? "Lock" : "Unlock";
                default:
                    return enabled ? "ON" : "OFF";
            }
        }

        /// <summary>
        /// Accepts exactly three characters that are either the literal --- or each one of the
        /// capital letters A to F. ABF and --- pass; abc, AB1, A-B and ABCD fail. A null argument
        /// throws at the Length check.
        /// </summary>
        private static Boolean CheckPasswordString(String checkstr)
        {
            if (checkstr.Length != 3)
            {
                return false;
            }
            // --- is accepted as a whole before the letter check, which would otherwise reject the
            // dashes.
            if (checkstr == "---")
            {
                return true;
            }
            // Each position is taken as a one-character string and compared with the six allowed
            // letters; the first miss returns false.
            for (int count = 0; count < 3; count++)
            {
                string str = checkstr.Substring(count, 1);
                if (str != "A" && str != "B" && str != "C" && str != "D" && str != "E" && str != "F")
                {
                    return false;
                }
            }
            return true;

        }

        /// <summary>
        /// システムパラメータの変更ログ
        /// 保存時とダンプリード用の操作ログ出力を行う
        /// </summary>
        /// <param name="originalData">元データ</param>
        /// <param name="changedData">変更後データ</param>
        private static void OutputChangedSystemParameterLog(ISystemParameter systemParameter, IOperationLogger operationLogger, string originalData, string changedData)
        {
            //行単位で比較して違いがあれば操作ログ出力を行う
            string[] splitStr = { "\r\n" };
            // Both texts are split the same way, and because OverwriteSettingFromKey only replaces
            // text within a line, row i of each names the same setting as long as no written value
            // contains CR LF.
            var originalDataSplit = originalData.Split(splitStr, StringSplitOptions.None);
            var changedDataSplit = changedData.Split(splitStr, StringSplitOptions.None);
            Dictionary<string, string> labelNames = systemParameter.OutPutParameter;
            // The loop stops at the shorter array, so rows beyond it are never compared.
            for (int i = 0; i < originalDataSplit.Length && i < changedDataSplit.Length; i++)
            {
                // Rows equal in both texts are skipped, so only settings whose written text
                // changed produce an entry.
                if (originalDataSplit[i] != changedDataSplit[i])
                {
                    // The entry uses the new text from changedData as written to the file, and the
                    // row must still split into exactly two parts to be logged.
                    String[] datas = changedDataSplit[i].Split('=');
                    // [key]=[value]形式の1行のみ処理する
                    if (datas.Length != 2) continue;

                    // Each matched label maps to the same log code the read path uses, with PC as
                    // sender.
                    if (datas.First() == labelNames["IsSleepEnabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsSleepEnabled, datas.Last(), OperationLogSenderCode.PC);
                    }
                    // The password row is logged as asterisks of the same length, and the
                    // ActiveChannel row, which the read path ignores, is logged here when its text
                    // changed.
                    if (datas.First() == labelNames["IsAutoShutOffEnabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsAutoShutOffEnabled, datas.Last(), OperationLogSenderCode.PC);
                    }
                    else if (datas.First() == labelNames["AutoShutOffActiveTime"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingAutoShutOffActiveTime, datas.Last(), OperationLogSenderCode.PC);
                    }
                    else if (datas.First() == labelNames["IsErrorAlarmEnabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsErrorAlarmEnabled, datas.Last(), OperationLogSenderCode.PC);
                    }
                    else if (datas.First() == labelNames["IsReadyAlarmEnabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsReadyAlarmEnabled, datas.Last(), OperationLogSenderCode.PC);
                    }
                    else if (datas.First() == labelNames["LowTempAlarm"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingLowTempAlarm, datas.Last(), OperationLogSenderCode.PC);
                    }
                    else if (datas.First() == labelNames["PasswordLock"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPasswordLock, datas.Last(), OperationLogSenderCode.PC);
                    }
                    else if (datas.First() == labelNames["OffsetLockOnPartialLock"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingOffsetLockOnPartialLock, datas.Last(), OperationLogSenderCode.PC);
                    }
                    else if (datas.First() == labelNames["PresetSelectLockOnPartialLock"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPresetSelectLockOnPartialLock, datas.Last(), OperationLogSenderCode.PC);
                    }
                    else if (datas.First() == labelNames["TempSetLockOnPartialLock"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingTempSetLockOnPartialLock, datas.Last(), OperationLogSenderCode.PC);
                    }
                    else if (datas.First() == labelNames["Password"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPassword, new string('*', datas.Last().Length), OperationLogSenderCode.PC);
                    }
                    else if (datas.First() == labelNames["TempUnit"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingTempUnit, datas.Last(), OperationLogSenderCode.PC);
                    }
                    else if (datas.First() == labelNames["ActiveChannel"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingActiveChannel, datas.Last(), OperationLogSenderCode.PC);
                    }
                    else if (datas.First() == labelNames["AutoChannelChange"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingAutoChannelChange, datas.Last(), OperationLogSenderCode.PC);
                    }
                    else if (datas.First() == labelNames["VacuumMode"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingVacuumMode, datas.Last(), OperationLogSenderCode.PC);
                    }
                    else if (datas.First() == labelNames["VacuumTime"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingVacuumTime, datas.Last(), OperationLogSenderCode.PC);
                    }
                }
            }
        }

        /// <summary>
        /// チャンネルパラメータの変更ログ
        /// 保存時とダンプリード用の操作ログ出力を行う
        /// </summary>
        /// <param name="originalData">元データ</param>
        /// <param name="changedData">変更後データ</param>
        private static void OutputChangedChannelParameterLog(IChannelParameter channelParameter, IOperationLogger operationLogger, string originalData, string changedData)
        {
            //行単位で比較して違いがあれば操作ログ出力を行う
            string[] splitStr = { "\r\n" };
            // Same line-by-line comparison as on the system side, matched against the channel
            // labels.
            var originalDataSplit = originalData.Split(splitStr, StringSplitOptions.None);
            var changedDataSplit = changedData.Split(splitStr, StringSplitOptions.None);
            Dictionary<string, string> labelNames = channelParameter.OutPutParameter;

            for (int i = 0; i < originalDataSplit.Length && i < changedDataSplit.Length; i++)
            {
                // Only rows whose formatted value changed reach the label chains below.
                if (originalDataSplit[i] != changedDataSplit[i])
                {
                    String[] datas = changedDataSplit[i].Split('=');
                    // [key]=[value]形式の1行のみ処理する
                    if (datas.Length != 2) continue;

                    #region チャンネル1に関するパラメータの処理
                    // As in ReadChannelParameterFile, each channel region begins with a fresh if,
                    // so a changed row runs through all three chains and is logged with the CH
                    // value of the chain whose label it matches.
                    if (datas.First() == labelNames["Channel1SettingTemp"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSettingTemp, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    else if (datas.First() == labelNames["Channel1TempOffset"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingTempOffset, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    else if (datas.First() == labelNames["Channel1Preset1"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset1, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    else if (datas.First() == labelNames["Channel1Preset2"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset2, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    else if (datas.First() == labelNames["Channel1Preset3"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset3, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    else if (datas.First() == labelNames["Channel1Preset4"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset4, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    else if (datas.First() == labelNames["Channel1Preset5"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset5, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    else if (datas.First() == labelNames["Channel1OperatePreset"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingOperatePreset, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    else if (datas.First() == labelNames["IsChannel1Preset1Enabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset1Enabled, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    else if (datas.First() == labelNames["IsChannel1Preset2Enabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset2Enabled, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    else if (datas.First() == labelNames["IsChannel1Preset3Enabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset3Enabled, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    else if (datas.First() == labelNames["IsChannel1Preset4Enabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset4Enabled, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    else if (datas.First() == labelNames["IsChannel1Preset5Enabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset5Enabled, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    else if (datas.First() == labelNames["Channel1SleepActiveTime"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSleepActiveTime, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    else if (datas.First() == labelNames["Channel1SleepTemp"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSleepTemp, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    else if (datas.First() == labelNames["Channel1Sw"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSw, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    #endregion

                    #region チャンネル2に関するパラメータの処理
                    // Channel 2 chain, logged with CH2.
                    if (datas.First() == labelNames["Channel2SettingTemp"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSettingTemp, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    else if (datas.First() == labelNames["Channel2TempOffset"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingTempOffset, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    else if (datas.First() == labelNames["Channel2Preset1"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset1, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    else if (datas.First() == labelNames["Channel2Preset2"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset2, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    else if (datas.First() == labelNames["Channel2Preset3"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset3, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    else if (datas.First() == labelNames["Channel2Preset4"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset4, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    else if (datas.First() == labelNames["Channel2Preset5"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset5, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    else if (datas.First() == labelNames["Channel2OperatePreset"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingOperatePreset, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    else if (datas.First() == labelNames["IsChannel2Preset1Enabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset1Enabled, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    else if (datas.First() == labelNames["IsChannel2Preset2Enabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset2Enabled, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    else if (datas.First() == labelNames["IsChannel2Preset3Enabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset3Enabled, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    else if (datas.First() == labelNames["IsChannel2Preset4Enabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset4Enabled, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    else if (datas.First() == labelNames["IsChannel2Preset5Enabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset5Enabled, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    else if (datas.First() == labelNames["Channel2SleepActiveTime"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSleepActiveTime, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    else if (datas.First() == labelNames["Channel2SleepTemp"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSleepTemp, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    else if (datas.First() == labelNames["Channel2Sw"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSw, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    #endregion

                    #region チャンネル3に関するパラメータの処理
                    // Channel 3 chain, logged with CH3.
                    if (datas.First() == labelNames["Channel3SettingTemp"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSettingTemp, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    else if (datas.First() == labelNames["Channel3TempOffset"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingTempOffset, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    else if (datas.First() == labelNames["Channel3Preset1"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset1, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    else if (datas.First() == labelNames["Channel3Preset2"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset2, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    else if (datas.First() == labelNames["Channel3Preset3"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset3, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    else if (datas.First() == labelNames["Channel3Preset4"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset4, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    else if (datas.First() == labelNames["Channel3Preset5"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingPreset5, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    else if (datas.First() == labelNames["Channel3OperatePreset"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingOperatePreset, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    else if (datas.First() == labelNames["IsChannel3Preset1Enabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset1Enabled, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    else if (datas.First() == labelNames["IsChannel3Preset2Enabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset2Enabled, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    else if (datas.First() == labelNames["IsChannel3Preset3Enabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset3Enabled, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    else if (datas.First() == labelNames["IsChannel3Preset4Enabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset4Enabled, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    else if (datas.First() == labelNames["IsChannel3Preset5Enabled"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingIsPreset5Enabled, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    else if (datas.First() == labelNames["Channel3SleepActiveTime"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSleepActiveTime, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    else if (datas.First() == labelNames["Channel3SleepTemp"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSleepTemp, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    else if (datas.First() == labelNames["Channel3Sw"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.ChangeSettingSw, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Compares the texts line by line like OutputChangedChannelParameterLog but reacts only to
        /// the three temperature offset labels, logging each changed offset text under
        /// AutoCalTempOffset with PC as sender; other changed rows produce no entry.
        /// </summary>
        private static void OutputChangedAutoCalibChannelParameterLog(IChannelParameter channelParameter, IOperationLogger operationLogger, string originalData, string changedData)
        {
            //行単位で比較して違いがあれば操作ログ出力を行う
            string[] splitStr = { "\r\n" };
            var originalDataSplit = originalData.Split(splitStr, StringSplitOptions.None);
            var changedDataSplit = changedData.Split(splitStr, StringSplitOptions.None);
            Dictionary<string, string> labelNames = channelParameter.OutPutParameter;

            for (int i = 0; i < originalDataSplit.Length && i < changedDataSplit.Length; i++)
            {
                if (originalDataSplit[i] != changedDataSplit[i])
                {
                    String[] datas = changedDataSplit[i].Split('=');
                    // [key]=[value]形式の1行のみ処理する
                    if (datas.Length != 2) continue;

                    #region チャンネル1に関するパラメータの処理
                    // The region markers between these branches are preprocessor directives only,
                    // so the three tests form one if/else-if chain.
                    if (datas.First() == labelNames["Channel1TempOffset"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.AutoCalTempOffset, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH1);
                    }
                    #endregion

                    #region チャンネル2に関するパラメータの処理
                    else if (datas.First() == labelNames["Channel2TempOffset"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.AutoCalTempOffset, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH2);
                    }
                    #endregion

                    #region チャンネル3に関するパラメータの処理
                    else if (datas.First() == labelNames["Channel3TempOffset"])
                    {
                        //操作ログ出力用
                        operationLogger.Log(OperationLogTypeCode.AutoCalTempOffset, datas.Last(), OperationLogSenderCode.PC, ChannelStatus.CH3);
                    }
                    #endregion
                }
            }
        }
    }
}
