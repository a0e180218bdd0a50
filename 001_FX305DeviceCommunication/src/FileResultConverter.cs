/*
 * Moves settings between the device's text files and parameter objects. Readers fetch the system
 * (Sys) or channel (Chn) file through the adapter and split it into CRLF lines. They match each
 * "key=value" line against the key names in the object's OutPutParameter dictionary, then check
 * and store the value, throwing on anything outside the accepted set. Device writers fetch the
 * current file, drop its first four characters, replace each known key's value in place and send
 * the text back. The Save writers apply the same replacements to text the caller supplies. Readers
 * and writers share formats: zero-padded numbers, ON/OFF and Lock/Unlock words.
 */
using System;
using System.Collections.Generic;
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Interface;

namespace FX305_DeviceCommunication
{
    /// <summary>
    /// Holds no state; every member is static and works only on the arguments passed in.
    /// </summary>
    public class FileResultConverter
    {
        #region SystemSetting
        /// <summary>
        /// コンバータ (TempモードでもREAD)
        /// </summary>
        public static void FileResultSystemParameterConver(IFxCommunicatorAdapter com, ISystemParameter systemParameter)
        {
            // Passing true means a TempUnit line in the file is applied to systemParameter. The
            // text is handed to the parser exactly as the adapter returns it. Any exception from
            // either step reaches the caller.
            try
            {
                string readSysData = com.GetFileAllText(FileTypeCode.Sys);
                ReadSystemParameterFile(systemParameter, readSysData, true);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// システム設定fileから各プロパティへの読み込み(TempModeで読み込み時はtempUnitが無くなるので追加パラメータで対応)
        /// </summary>
        public static void ReadSystemParameterFile(ISystemParameter systemParameter, string allFileDataText, bool IsTempModeReadable)
        {
            // Only CRLF separates lines. A line is considered only if splitting on '=' gives
            // exactly two parts, so blank lines, lines without '=' and lines such as "X=A=B" are
            // skipped. Keys that match no branch are ignored, and a property whose key is absent
            // from the file keeps its old value. Each opParam lookup uses the Dictionary indexer,
            // so a missing entry raises KeyNotFoundException.
            string[] newLine = { "\r\n" };
            string[] separatedFile = allFileDataText.Split(newLine, StringSplitOptions.None);

            Dictionary<string, string> opParam = systemParameter.OutPutParameter;
            foreach (string line in separatedFile)
            {
                string[] keyValuePair = line.Split('=');
                if (keyValuePair.Length == 2)
                {
                    if (keyValuePair[0] == opParam["SolderTypeParam"])
                    {
                        // Enum.Parse here is case-sensitive and throws ArgumentException for a
                        // name it cannot match.
                        systemParameter.SolderTypeParam = (SolderType)Enum.Parse(typeof(SolderType), keyValuePair[1]);
                    }
                    else if (keyValuePair[0] == opParam["SolderPotSizeParam"])
                    {
                        string potSizeValStr = keyValuePair[1].Substring(0, keyValuePair[1].Length);
                        // The file holds pot size as three digits, but the property holds it
                        // without leading zeros: "050" becomes "50". Any other text, including
                        // "50", throws.
                        switch (potSizeValStr)
                        {
                            case "050":
                                systemParameter.SolderPotSizeParam = "50";
                                break;
                            case "075":
                                systemParameter.SolderPotSizeParam = "75";
                                break;
                            case "100":
                                systemParameter.SolderPotSizeParam = "100";
                                break;
                            default:
                                throw new Exception();
                        }
                    }
                    else if (keyValuePair[0] == opParam["IsLifeTimerEnabled"])
                    {
                        systemParameter.IsLifeTimerEnabled = GetEnabled(keyValuePair[1]);
                    }
                    else if (keyValuePair[0] == opParam["LifeTimerTime"])
                    {
                        // The value must be exactly three characters and parse to 1–999. It is
                        // stored times ten: "025" becomes 250. "000" and two-character text such
                        // as "25" both throw.
                        if (keyValuePair[1].Length == 3)
                        {
                            //3桁数値を想定
                            int lifeTimer = int.Parse(keyValuePair[1].Substring(0, keyValuePair[1].Length));
                            if (0 < lifeTimer && lifeTimer < 1000) systemParameter.LifeTimerTime = lifeTimer * 10;
                            else throw new Exception();
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    else if (keyValuePair[0] == opParam["IsShutOffTimerEnabled"])
                    {
                        systemParameter.IsShutOffTimerEnabled = GetEnabled(keyValuePair[1]);
                    }
                    else if (keyValuePair[0] == opParam["ShutOffTimerTime"])
                    {
                        string shutOffValStr = keyValuePair[1].Substring(0, keyValuePair[1].Length);
                        // Only the twelve three-digit values from "060" to "720" in steps of 60
                        // are accepted. "060" is stored as "60", and the others are stored as the
                        // same text. Anything else throws.
                        switch (shutOffValStr)
                        {
                            case "060":
                                systemParameter.ShutOffTimerTime = "60";
                                break;
                            case "120":
                                systemParameter.ShutOffTimerTime = "120";
                                break;
                            case "180":
                                systemParameter.ShutOffTimerTime = "180";
                                break;
                            case "240":
                                systemParameter.ShutOffTimerTime = "240";
                                break;
                            case "300":
                                systemParameter.ShutOffTimerTime = "300";
                                break;
                            case "360":
                                systemParameter.ShutOffTimerTime = "360";
                                break;
                            case "420":
                                systemParameter.ShutOffTimerTime = "420";
                                break;
                            case "480":
                                systemParameter.ShutOffTimerTime = "480";
                                break;
                            case "540":
                                systemParameter.ShutOffTimerTime = "540";
                                break;
                            case "600":
                                systemParameter.ShutOffTimerTime = "600";
                                break;
                            case "660":
                                systemParameter.ShutOffTimerTime = "660";
                                break;
                            case "720":
                                systemParameter.ShutOffTimerTime = "720";
                                break;
                            default:
                                throw new Exception();
                        }
                    }
                    else if (keyValuePair[0] == opParam["IsReadyAlarmEnabled"])
                    {
                        systemParameter.IsReadyAlarmEnabled = GetEnabled(keyValuePair[1]);
                    }
                    else if (keyValuePair[0] == opParam["PasswordLock"])
                    {
                        // The enum member name is read back exactly as WriteSystemParameterFile
                        // writes it with ToString.
                        systemParameter.PasswordLock = (LockStatus)Enum.Parse(typeof(LockStatus), keyValuePair[1]);
                    }
                    else if (keyValuePair[0] == opParam["OffsetLockOnPartialLock"])
                    {
                        // GetEnabled accepts both word pairs for any key, so "ON" here reads as
                        // true just as "Lock" does.
                        systemParameter.OffsetLockOnPartialLock = GetEnabled(keyValuePair[1]);
                    }
                    else if (keyValuePair[0] == opParam["PresetSelectLockOnPartialLock"])
                    {
                        systemParameter.PresetSelectLockOnPartialLock = GetEnabled(keyValuePair[1]);
                    }
                    else if (keyValuePair[0] == opParam["TempSetLockOnPartialLock"])
                    {
                        systemParameter.TempSetLockOnPartialLock = GetEnabled(keyValuePair[1]);
                    }
                    else if (keyValuePair[0] == opParam["Password"])
                    {
                        // The value must be three characters from A–F or exactly "---". Anything
                        // else throws and stops the rest of the file from being read.
                        if (CheckPasswordString(keyValuePair[1]))
                        {
                            systemParameter.Password = keyValuePair[1];
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    else if (keyValuePair[0] == opParam["TempUnit"])
                    {
                        // When the flag is false, the TempUnit line is still matched but skipped,
                        // so systemParameter.TempUnit keeps its current value.
                        if (IsTempModeReadable)
                        {
                            systemParameter.TempUnit = (TempUnit)Enum.Parse(typeof(TempUnit), keyValuePair[1]);
                        }
                    }
                }
            }
        }

        // 本器への書き込み TempModeにおいてコンバータ
        /// <summary>
        /// システム設定fileをTempMode本器へWriteするためのコンバータ(WriteFileでも、書き込み不可設定を考慮)
        /// </summary>
        public static void PutSystemParameterFileForTempmode(IFxCommunicatorAdapter com, ISystemParameter systemParameter)
        {
            try
            {
                // Reads the device's current Sys file so that lines this class does not manage are
                // written back unchanged.
                string tempFileStr = com.GetFileAllText(FileTypeCode.Sys);
                // 本器からの応答付属文字列削除
                tempFileStr = tempFileStr.Substring(4);

                // Passing true also writes TempUnit. This is the only difference from
                // PutSystemParameterFile.
                tempFileStr = WriteSystemParameterFile(systemParameter, tempFileStr, true);

                com.PutFileAllText(tempFileStr, FileTypeCode.Sys);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        // 本器への書き込み
        public static void PutSystemParameterFile(IFxCommunicatorAdapter com, ISystemParameter systemParameter)
        {
            try
            {
                // The device text must be at least four characters long, or Substring(4) below
                // throws ArgumentOutOfRangeException before anything is written.
                string tempFileStr = com.GetFileAllText(FileTypeCode.Sys);
                // 本器からの応答付属文字列削除
                tempFileStr = tempFileStr.Substring(4);

                // Passing false leaves the TempUnit line exactly as the device sent it.
                tempFileStr = WriteSystemParameterFile(systemParameter, tempFileStr, false);

                com.PutFileAllText(tempFileStr, FileTypeCode.Sys);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// システム設定fileへの書き込み記述
        /// </summary>
        public static string WriteSystemParameterFile(ISystemParameter systemParameter, string fileData, bool IsTempModeWriteable)
        {
            // Each step looks up the key name in OutPutParameter, formats the property as the
            // reader expects it and replaces that key's value in fileData. A key missing from the
            // text is skipped without error.
            string key = string.Empty;
            string overwriteStr = string.Empty;
            string variableName = string.Empty;
            Dictionary<string, string> opParam = systemParameter.OutPutParameter;

            // SolderType
            key = opParam["SolderTypeParam"];
            overwriteStr = systemParameter.SolderTypeParam.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // SolderPotSize
            key = opParam["SolderPotSizeParam"];
            // Reverses the reader's mapping by restoring the leading zero: "50" is written as
            // "050".
            switch (systemParameter.SolderPotSizeParam)
            {
                case "50":
                    overwriteStr = "050";
                    break;
                case "75":
                    overwriteStr = "075";
                    break;
                case "100":
                    overwriteStr = "100";
                    break;
            }
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // LifeTimer EnDis
            key = opParam["IsLifeTimerEnabled"];
            overwriteStr = GetEnabledString(systemParameter.IsLifeTimerEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // LifeTimerTime
            key = opParam["LifeTimerTime"];
            // Reverses the reader's ×10 with integer division and pads to three digits. 250 is
            // written as "025", and 5 is written as "000".
            overwriteStr = (systemParameter.LifeTimerTime / 10).ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // ShutOffTimer EnDis
            key = opParam["IsShutOffTimerEnabled"];
            overwriteStr = GetEnabledString(systemParameter.IsShutOffTimerEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // ShutOffTimerTime
            key = opParam["ShutOffTimerTime"];
            // Reverses the reader's mapping: "60" is written as "060", and the other eleven values
            // keep their text.
            switch (systemParameter.ShutOffTimerTime)
            {
                case "60":
                    overwriteStr = "060";
                    break;
                case "120":
                    overwriteStr = "120";
                    break;
                case "180":
                    overwriteStr = "180";
                    break;
                case "240":
                    overwriteStr = "240";
                    break;
                case "300":
                    overwriteStr = "300";
                    break;
                case "360":
                    overwriteStr = "360";
                    break;
                case "420":
                    overwriteStr = "420";
                    break;
                case "480":
                    overwriteStr = "480";
                    break;
                case "540":
                    overwriteStr = "540";
                    break;
                case "600":
                    overwriteStr = "600";
                    break;
                case "660":
                    overwriteStr = "660";
                    break;
                case "720":
                    overwriteStr = "720";
                    break;
            }
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // ReadyAlarm EnDis
            key = opParam["IsReadyAlarmEnabled"];
            overwriteStr = GetEnabledString(systemParameter.IsReadyAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // PasswordLock
            key = opParam["PasswordLock"];
            // ToString gives the enum member name, which the reader's Enum.Parse accepts.
            overwriteStr = systemParameter.PasswordLock.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // Lock関連のTempSelectは本器の「パスワードあり、Partial設定(個別パスワード設定)」でのみ書き込み可能
            variableName = "OffsetLockOnPartialLock";
            key = opParam[variableName];
            // Passing the name makes GetEnabledString write Lock/Unlock for these three keys
            // instead of ON/OFF.
            overwriteStr = GetEnabledString(systemParameter.OffsetLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            variableName = "PresetSelectLockOnPartialLock";
            key = opParam[variableName];
            overwriteStr = GetEnabledString(systemParameter.PresetSelectLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            variableName = "TempSetLockOnPartialLock";
            key = opParam[variableName];
            overwriteStr = GetEnabledString(systemParameter.TempSetLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // Password
            key = opParam["Password"];
            // The password text is written as it is held, with no padding or mapping.
            overwriteStr = systemParameter.Password;
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // The TempUnit line is replaced only when the flag is true. Otherwise the text
            // received keeps its TempUnit value.
            if (IsTempModeWriteable)
            {
                // TempUnit
                key = opParam["TempUnit"];
                overwriteStr = systemParameter.TempUnit.ToString();
                fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            }
            return fileData;
        }
        // 保存file書き出し用
        public static string WriteSystemParameterSaveFile(ISystemParameter systemParameter, string fileData)
        {
            // Runs the same replacements as WriteSystemParameterFile but has no TempUnit step, so
            // any TempUnit line in fileData is left untouched. The text comes from the caller and
            // no prefix is removed.
            string key = string.Empty;
            string overwriteStr = string.Empty;
            string variableName = string.Empty;
            Dictionary<string, string> opParam = systemParameter.OutPutParameter;

            // SolderType
            key = opParam["SolderTypeParam"];
            overwriteStr = systemParameter.SolderTypeParam.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // SolderPotSize
            key = opParam["SolderPotSizeParam"];
            switch (systemParameter.SolderPotSizeParam)
            {
                case "50":
                    overwriteStr = "050";
                    break;
                case "75":
                    overwriteStr = "075";
                    break;
                case "100":
                    overwriteStr = "100";
                    break;
            }
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // LifeTimer EnDis
            key = opParam["IsLifeTimerEnabled"];
            overwriteStr = GetEnabledString(systemParameter.IsLifeTimerEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // LifeTimerTime
            key = opParam["LifeTimerTime"];
            overwriteStr = (systemParameter.LifeTimerTime / 10).ToString().PadLeft(3, '0');
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // ShutOffTimer EnDis
            key = opParam["IsShutOffTimerEnabled"];
            overwriteStr = GetEnabledString(systemParameter.IsShutOffTimerEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // ShutOffTimerTime
            key = opParam["ShutOffTimerTime"];
            switch (systemParameter.ShutOffTimerTime)
            {
                case "60":
                    overwriteStr = "060";
                    break;
                case "120":
                    overwriteStr = "120";
                    break;
                case "180":
                    overwriteStr = "180";
                    break;
                case "240":
                    overwriteStr = "240";
                    break;
                case "300":
                    overwriteStr = "300";
                    break;
                case "360":
                    overwriteStr = "360";
                    break;
                case "420":
                    overwriteStr = "420";
                    break;
                case "480":
                    overwriteStr = "480";
                    break;
                case "540":
                    overwriteStr = "540";
                    break;
                case "600":
                    overwriteStr = "600";
                    break;
                case "660":
                    overwriteStr = "660";
                    break;
                case "720":
                    overwriteStr = "720";
                    break;
            }
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // ReadyAlarm EnDis
            key = opParam["IsReadyAlarmEnabled"];
            overwriteStr = GetEnabledString(systemParameter.IsReadyAlarmEnabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // PasswordLock
            key = opParam["PasswordLock"];
            overwriteStr = systemParameter.PasswordLock.ToString();
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // Lock関連のTempSelectは本器の「パスワードあり、Partial設定(個別パスワード設定)」でのみ書き込み可能
            variableName = "OffsetLockOnPartialLock";
            key = opParam[variableName];
            overwriteStr = GetEnabledString(systemParameter.OffsetLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            variableName = "PresetSelectLockOnPartialLock";
            key = opParam[variableName];
            overwriteStr = GetEnabledString(systemParameter.PresetSelectLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            variableName = "TempSetLockOnPartialLock";
            key = opParam[variableName];
            overwriteStr = GetEnabledString(systemParameter.TempSetLockOnPartialLock, variableName);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // Password
            key = opParam["Password"];
            overwriteStr = systemParameter.Password;
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            return fileData;
        }
        #endregion
        #region ChannelSetting
        /// <summary>
        /// コンバータ
        /// </summary>
        public static void FileResultChannelParameterConver(IFxCommunicatorAdapter com, IChannelParameter channelParameter, TempUnit tempUnit)
        {
            try
            {
                // The caller's tempUnit, not a value from the file, decides how every temperature
                // string is parsed.
                string readChnData = com.GetFileAllText(FileTypeCode.Chn);
                ReadChannelParameterFile(channelParameter, readChnData, tempUnit);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        ///  channel設定fileから各プロパティへの読み込み
        /// </summary>
        public static void ReadChannelParameterFile(IChannelParameter channelParameter, string allFileDataText, TempUnit tempUnit)
        {
            // Lines are split and filtered by the same rules as ReadSystemParameterFile: CRLF
            // breaks, exactly one '=', and unknown or blank lines skipped.
            string[] newLine = { "\r\n" };
            string[] separatedFile = allFileDataText.Split(newLine, StringSplitOptions.None);

            Dictionary<string, string> opParam = channelParameter.OutPutParameter;
            foreach (string line in separatedFile)
            {
                string[] keyValuePair = line.Split('=');
                if (keyValuePair.Length == 2)
                {
                    if (keyValuePair[0] == opParam["SettingTemp"])
                    {
                        // The text is converted by TemperatureConverter for the given unit, then
                        // checked against the inclusive SettingTempMin–SettingTempMax range held
                        // by channelParameter. Those limits must be set before this call, or valid
                        // files may throw.
                        int getTempInt = GetTemperatureValue(keyValuePair[1], tempUnit);
                        if (channelParameter.SettingTempMax >= getTempInt && channelParameter.SettingTempMin <= getTempInt)
                        {
                            channelParameter.SettingTemp = getTempInt;
                        }
                        else throw new Exception();
                    }
                    else if (keyValuePair[0] == opParam["TempOffset"])
                    {
                        // The offset uses the same parser but its own TempOffsetMin–TempOffsetMax
                        // range. The writer formats it with GetOffsetTemperatureString rather than
                        // GetTemperatureString.
                        int getTempInt = GetTemperatureValue(keyValuePair[1], tempUnit);
                        if (channelParameter.TempOffsetMax >= getTempInt && channelParameter.TempOffsetMin <= getTempInt)
                        {
                            channelParameter.TempOffset = getTempInt;
                        }
                        else throw new Exception();
                    }
                    else if (keyValuePair[0] == opParam["Preset1"])
                    {
                        // All five presets share the one PresetTempMin–PresetTempMax range.
                        int getTempInt = GetTemperatureValue(keyValuePair[1], tempUnit);
                        if (channelParameter.PresetTempMax >= getTempInt && channelParameter.PresetTempMin <= getTempInt)
                        {
                            channelParameter.Preset1 = getTempInt;
                        }
                        else throw new Exception();
                    }
                    else if (keyValuePair[0] == opParam["Preset2"])
                    {
                        int getTempInt = GetTemperatureValue(keyValuePair[1], tempUnit);
                        if (channelParameter.PresetTempMax >= getTempInt && channelParameter.PresetTempMin <= getTempInt)
                        {
                            channelParameter.Preset2 = getTempInt;
                        }
                        else throw new Exception();
                    }
                    else if (keyValuePair[0] == opParam["Preset3"])
                    {
                        int getTempInt = GetTemperatureValue(keyValuePair[1], tempUnit);
                        if (channelParameter.PresetTempMax >= getTempInt && channelParameter.PresetTempMin <= getTempInt)
                        {
                            channelParameter.Preset3 = getTempInt;
                        }
                        else throw new Exception();
                    }
                    else if (keyValuePair[0] == opParam["Preset4"])
                    {
                        int getTempInt = GetTemperatureValue(keyValuePair[1], tempUnit);
                        if (channelParameter.PresetTempMax >= getTempInt && channelParameter.PresetTempMin <= getTempInt)
                        {
                            channelParameter.Preset4 = getTempInt;
                        }
                        else throw new Exception();
                    }
                    else if (keyValuePair[0] == opParam["Preset5"])
                    {
                        int getTempInt = GetTemperatureValue(keyValuePair[1], tempUnit);
                        if (channelParameter.PresetTempMax >= getTempInt && channelParameter.PresetTempMin <= getTempInt)
                        {
                            channelParameter.Preset5 = getTempInt;
                        }
                        else throw new Exception();
                    }
                    else if (keyValuePair[0] == opParam["OperatePreset"])
                    {
                        // Accepts 0–5 inclusive. The writer pads to two digits, so "03" reads back
                        // as 3, and "06" or "-1" throws.
                        int presetValue = int.Parse(keyValuePair[1].Substring(0, keyValuePair[1].Length));
                        if (5 >= presetValue && 0 <= presetValue)
                        {
                            channelParameter.OperatePreset = presetValue;
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    else if (keyValuePair[0] == opParam["IsPreset1Enabled"])
                    {
                        // These use the ON/OFF pair, but GetEnabled would also accept Lock/Unlock.
                        channelParameter.IsPreset1Enabled = GetEnabled(keyValuePair[1]);
                    }
                    else if (keyValuePair[0] == opParam["IsPreset2Enabled"])
                    {
                        channelParameter.IsPreset2Enabled = GetEnabled(keyValuePair[1]);
                    }
                    else if (keyValuePair[0] == opParam["IsPreset3Enabled"])
                    {
                        channelParameter.IsPreset3Enabled = GetEnabled(keyValuePair[1]);
                    }
                    else if (keyValuePair[0] == opParam["IsPreset4Enabled"])
                    {
                        channelParameter.IsPreset4Enabled = GetEnabled(keyValuePair[1]);
                    }
                    else if (keyValuePair[0] == opParam["IsPreset5Enabled"])
                    {
                        channelParameter.IsPreset5Enabled = GetEnabled(keyValuePair[1]);
                    }
                }
            }
        }
        // 本器への書き込み
        public static void PutChannelParameterFile(IFxCommunicatorAdapter com, IChannelParameter channelParameter)
        {
            try
            {
                // The channel file is fetched so that lines this class does not manage keep their
                // text when it is sent back.
                string tempFileStr = com.GetFileAllText(FileTypeCode.Chn);
                // 本器からの応答付属文字列削除
                tempFileStr = tempFileStr.Substring(4);
                tempFileStr = WriteChannelParameterFile(channelParameter, tempFileStr);

                com.PutFileAllText(tempFileStr, FileTypeCode.Chn);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// channel設定fileへの書き込み記述
        /// </summary>
        public static string WriteChannelParameterFile(IChannelParameter channelParameter, string fileData)
        {
            // The steps are the same as the system writer's: look up the key name, format the
            // property, and replace the first "key=" value in fileData.
            string key = string.Empty;
            string overwriteStr = string.Empty;
            Dictionary<string, string> opParam = channelParameter.OutPutParameter;
            // The unit comes from channelParameter here, while the reader takes it as an argument.
            // The two must agree for a written value to read back as the same number.
            TempUnit tempUnit = channelParameter.TempUnit;

            // SettingTemp
            key = opParam["SettingTemp"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.SettingTemp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // TempOffset
            key = opParam["TempOffset"];
            // Offsets use a separate formatter from absolute temperatures.
            overwriteStr = TemperatureConverter.GetOffsetTemperatureString(channelParameter.TempOffset, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // Preset1
            key = opParam["Preset1"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset1, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // Preset2
            key = opParam["Preset2"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset2, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // Preset3
            key = opParam["Preset3"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset3, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // Preset4
            key = opParam["Preset4"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset4, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // Preset5
            key = opParam["Preset5"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset5, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // OperatePreset
            key = opParam["OperatePreset"];
            // Padded to two digits: 3 is written as "03". A value of 10 or more keeps all its
            // digits.
            overwriteStr = channelParameter.OperatePreset.ToString().PadLeft(2, '0');
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // IsPreset1Enabled
            key = opParam["IsPreset1Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // IsPreset2Enabled
            key = opParam["IsPreset2Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // IsPreset3Enabled
            key = opParam["IsPreset3Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // IsPreset4Enabled
            key = opParam["IsPreset4Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // IsPreset5Enabled
            key = opParam["IsPreset5Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            return fileData;
        }
        // 保存file書き出し用
        public static string WriteChannelParameterSaveFile(IChannelParameter channelParameter, string fileData)
        {
            // Runs the same replacements as WriteChannelParameterFile but has no OperatePreset
            // step, so the OperatePreset line in fileData keeps whatever value it already has.
            string key = string.Empty;
            string overwriteStr = string.Empty;
            Dictionary<string, string> opParam = channelParameter.OutPutParameter;
            TempUnit tempUnit = channelParameter.TempUnit;

            // SettingTemp
            key = opParam["SettingTemp"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.SettingTemp, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // TempOffset
            key = opParam["TempOffset"];
            overwriteStr = TemperatureConverter.GetOffsetTemperatureString(channelParameter.TempOffset, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // Preset1
            key = opParam["Preset1"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset1, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // Preset2
            key = opParam["Preset2"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset2, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // Preset3
            key = opParam["Preset3"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset3, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // Preset4
            key = opParam["Preset4"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset4, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // Preset5
            key = opParam["Preset5"];
            overwriteStr = TemperatureConverter.GetTemperatureString(channelParameter.Preset5, tempUnit);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // IsPreset1Enabled
            key = opParam["IsPreset1Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset1Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // IsPreset2Enabled
            key = opParam["IsPreset2Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset2Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // IsPreset3Enabled
            key = opParam["IsPreset3Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset3Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // IsPreset4Enabled
            key = opParam["IsPreset4Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset4Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);
            // IsPreset5Enabled
            key = opParam["IsPreset5Enabled"];
            overwriteStr = GetEnabledString(channelParameter.IsPreset5Enabled);
            fileData = OverwriteSettingFromKey(fileData, key, overwriteStr);

            return fileData;
        }
        #endregion
        /// <summary>
        /// key一致の上書きメソッド
        /// </summary>
        private static string OverwriteSettingFromKey(string fileData, string key, string overwriteStr)
        {
            // Appending '=' makes the search find the key only where '=' directly follows it.
            key += "=";
            // Only the first occurrence is replaced; a key absent from the text leaves it as it is.
            if (fileData.IndexOf(key) < 0)
            {
                return fileData;
            }
            // Example: in "A=1\r\nB=22\r\n" with key "B", "B=" is found at index 5, so valueIndex
            // is 7. The CRLF search finds offset 2, so "22" is removed and the new value is
            // inserted at index 7.
            int valueIndex = key.Length + fileData.IndexOf(key);
            // The value runs up to the next CRLF, or to the end of a text whose last line has none.
            int removeLength = (fileData.Substring(valueIndex) + "\r\n").IndexOf("\r\n");
            fileData = fileData.Remove(valueIndex, removeLength);
            return fileData.Insert(valueIndex, overwriteStr);
        }
        /// <summary>
        /// 取得した文字列の温度値数値を返す
        /// </summary>
        private static int GetTemperatureValue(string stringValue, TempUnit tempUnit)
        {
            // A thin pass-through kept so every temperature parse in this class goes through one
            // call.
            return TemperatureConverter.GetTemperatureInt(stringValue, tempUnit);
        }
        /// <summary>
        /// ON/Lockで有効
        /// </summary>
        private static bool GetEnabled(string stringValue)
        {
            // Matching is exact and case-sensitive: "on", an empty string or any other text
            // throws.
            switch (stringValue.Substring(0, stringValue.Length))
            {
                case "ON":
                case "Lock":
                    return true;
                case "OFF":
                case "Unlock":
                    return false;
                default:
                    throw new Exception();
            }
        }
        /// <summary>
        /// A null name falls to the default arm, which gives ON/OFF.
        /// </summary>
        private static string GetEnabledString(bool enabled) => GetEnabledString(enabled, null);
        private static string GetEnabledString(bool enabled, string variableName) => variableName switch
        {
            // Lockワードがあるので少し不規則
            "OffsetLockOnPartialLock" or "PresetSelectLockOnPartialLock" or "TempSetLockOnPartialLock" => enabled ? "Lock" : "Unlock",
            _ => enabled ? "ON" : "OFF",
        };
        /// <summary>
        /// パスワードチェックString判定 3文字　使用可文字　A～F　"---"←特殊
        /// </summary>
        private static bool CheckPasswordString(string checkstr)
        {
            // The length check runs first, so "---" is the only non-letter value that passes.
            // "AB-" fails, and lowercase "abc" fails because only uppercase A–F are allowed. "FAC"
            // passes.
            if (checkstr.Length != 3) return false;

            if (checkstr == "---") return true;
            for (int i = 0; i < 3; i++)
            {
                string checksubStr = checkstr.Substring(i, 1);
                if (checksubStr is not ("A" or "B" or "C" or "D" or "E" or "F")) return false;
            }
            return true;
        }
    }
}
