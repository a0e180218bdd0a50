/*
 * Converts between the device's key=value text files and parameter objects, one pair of methods
 * for the system file and one for the channel file. Reading fetches the file text through the
 * adapter, splits it into lines, matches each key against the object's OutPutParameter name map,
 * checks ranges and assigns the values. Writing fetches the current file, drops its first four
 * characters, splices each setting's new value over the old one with OverwriteSettingFromKey, and
 * sends the edited text back. The SaveFile variants apply the same edits to text they are given,
 * but leave some keys untouched. An out-of-range or unrecognised value ends a read with an
 * exception.
 */
using System;
using System.Collections.Generic;
using FX971_DeviceCommunication.CodeDefinitions;
using FX971_DeviceCommunication.Interface;

namespace FX971_DeviceCommunication
{
	/// <summary>
	/// Holds no state; every member is static, so the read and write methods can be called in any
	/// order and share only the objects passed to them.
	/// </summary>
	public class FileResultConverter
	{
		/// <summary>
		/// Obtain a configuration file and convert it to a systemParameter.
		/// </summary>
		/// <param name="com">Obtained from here.</param>
		/// <param name="systemParameter">Converted data is stored here.</param>
		/// <exception cref="System.Exception"></exception>
		public static void FileResultSystemParameterConver(IFxCommunicatorAdapter com, ISystemParameter systemParameter)
		{
			try
			{
				// The text is parsed as fetched, without the four-character trim the Put methods
				// apply; only lines whose key part exactly equals a mapped name have any effect.
				String fileText = com.GetFileAllText(FileTypeCode.Sys);
				// Passing true lets a TempUnit line in the file set the object's unit, which then
				// governs how the two temperature values are converted after the loop.
				ReadSystemParameterFile(systemParameter, fileText, true);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		///  Convert a system parameter file and store it in a system parameter object.
		/// </summary>
		/// <param name="systemParameter">The converted system parameter is stored.</param>
		/// <param name="allFileDataText">Original File Data (Query Result).</param>
		/// <param name="IsTempModeReadable">TempUnit is loaded into systemParameter.</param>
		/// <exception cref="System.Exception"></exception>
		public static void ReadSystemParameterFile(ISystemParameter systemParameter, String allFileDataText, Boolean IsTempModeReadable)
		{

			String[] lineSplitChars = { "\r\n" };
			String[] lineDataStrings;
			String[] equalSplitStrings; // In FX-971, only one equal is used.

			// Maps logical setting names to the key text used in the file. Each branch below
			// indexes it, so a line whose key matches nothing looks up every name in turn, and a
			// name missing from the map throws KeyNotFoundException.
			Dictionary<String, String> startKeyNames = systemParameter.OutPutParameter;
			// Both temperatures are kept as text until the loop ends, so they are converted with
			// the final TempUnit no matter where the TempUnit line sits in the file.
			String sleepTempStr = null;
			String lowTempAlarmStr = null;

			// Lines are split on "\r\n", as the station sends them. A line that still holds a stray '\r' or '\n'
			// will not match its key and is skipped silently.
			lineDataStrings = allFileDataText.Split(lineSplitChars, StringSplitOptions.None);

			// Line order matters only for repeated keys: a later line overwrites the value an
			// earlier one stored.
			foreach (String onedata in lineDataStrings)
			{
				equalSplitStrings = onedata.Split('=');
				// Lines without '=', empty lines and values holding a second '=' split into other
				// than two parts and are skipped; for example "A=B=C" gives three parts.
				if (equalSplitStrings.Length == 2)
				{
					// Comparison is exact and case-sensitive with no trimming, so "Key = ON" with
					// spaces around '=' will not match its key.
					if (equalSplitStrings[0] == startKeyNames["IsSleepEnabled"])
					{
						systemParameter.IsSleepEnabled = GetEnabled(equalSplitStrings[1]);
					}
					else if (equalSplitStrings[0] == startKeyNames["SleepActiveTime"])
					{
						// The whole value is parsed as an integer, so "05" gives 5 and non-numeric
						// text throws FormatException.
						int val = int.Parse(equalSplitStrings[1].Substring(0, equalSplitStrings[1].Length));
						// Only 1 through 29 are accepted; 0 or 30 throws.
						if (val > 0 && val < 30)
						{
							systemParameter.SleepActiveTime = val;
						}
						else
						{
							throw new Exception();
						}
					}
					else if (equalSplitStrings[0] == startKeyNames["SleepTemp"])
					{
						sleepTempStr = equalSplitStrings[1];
					}
					else if (equalSplitStrings[0] == startKeyNames["IsAutoShutOffEnabled"])
					{
						systemParameter.IsAutoShutOffEnabled = GetEnabled(equalSplitStrings[1]);
					}
					else if (equalSplitStrings[0] == startKeyNames["AutoShutOffActiveTime"])
					{
						int val = int.Parse(equalSplitStrings[1].Substring(0, equalSplitStrings[1].Length));
						// Only 30 through 60 are accepted; 29 or 61 throws.
						if (val > 29 && val < 61)
						{
							systemParameter.AutoShutOffActiveTime = val;
						}
						else
						{
							throw new Exception();
						}
					}
					else if (equalSplitStrings[0] == startKeyNames["IsErrorAlarmEnabled"])
					{
						systemParameter.IsErrorAlarmEnabled = GetEnabled(equalSplitStrings[1]);
					}
					else if (equalSplitStrings[0] == startKeyNames["IsReadyAlarmEnabled"])
					{
						systemParameter.IsReadyAlarmEnabled = GetEnabled(equalSplitStrings[1]);
					}
					else if (equalSplitStrings[0] == startKeyNames["LowTempAlarm"])
					{
						lowTempAlarmStr = equalSplitStrings[1];
					}
					else if (equalSplitStrings[0] == startKeyNames["PasswordLock"])
					{
						// The text must name a LockStatus member exactly as written by the enum's
						// ToString, otherwise Enum.Parse throws.
						systemParameter.PasswordLock = (LockStatus)Enum.Parse(typeof(LockStatus), equalSplitStrings[1]);
					}
					else if (equalSplitStrings[0] == startKeyNames["OffsetLockOnPartialLock"])
					{
						systemParameter.OffsetLockOnPartialLock = GetEnabled(equalSplitStrings[1]);
					}
					else if (equalSplitStrings[0] == startKeyNames["PresetSelectLockOnPartialLock"])
					{
						systemParameter.PresetSelectLockOnPartialLock = GetEnabled(equalSplitStrings[1]);
					}
					else if (equalSplitStrings[0] == startKeyNames["TempSetLockOnPartialLock"])
					{
						systemParameter.TempSetLockOnPartialLock = GetEnabled(equalSplitStrings[1]);
					}
					else if (equalSplitStrings[0] == startKeyNames["Password"])
					{
						// Accepts only three characters that are either "---" or letters A to F;
						// anything else throws.
						if (CheckPasswordString(equalSplitStrings[1]))
						{
							systemParameter.Password = equalSplitStrings[1];
						}
						else
						{
							throw new Exception();
						}
					}
					else if (equalSplitStrings[0] == startKeyNames["TempUnit"])
					{
						// When false, the TempUnit line is ignored and the unit already in the
						// object is used for the conversions below.
						if (IsTempModeReadable)
						{
							systemParameter.TempUnit = (TempUnit)Enum.Parse(typeof(TempUnit), equalSplitStrings[1]);
						}
					}
				}
			}

			// Both bounds are inclusive and come from the object itself, so a value equal to
			// SleepTempMin or SleepTempMax is accepted.
			var sleepTemp = GetTemperatureValue(sleepTempStr, systemParameter.TempUnit);
			if (sleepTemp >= systemParameter.SleepTempMin && sleepTemp <= systemParameter.SleepTempMax)
			{
				systemParameter.SleepTemp = sleepTemp;
			}
			else
			{
				throw new Exception();
			}

			// Same inclusive check as the sleep temperature, against the object's low-alarm
			// bounds.
			var lowTempAlarm = GetTemperatureValue(lowTempAlarmStr, systemParameter.TempUnit);
			if (lowTempAlarm >= systemParameter.LowTempAlarmMin && lowTempAlarm <= systemParameter.LowTempAlarmMax)
			{
				systemParameter.LowTempAlarm = lowTempAlarm;
			}
			else
			{
				throw new Exception();
			}
		}

		/// <summary>
		/// Writes the system parameters back including the TempUnit line; the variant below leaves
		/// that line as it was.
		/// </summary>
		public static void PutSystemParameterFileForTempmode(IFxCommunicatorAdapter com, ISystemParameter systemParameter)
		{
			try
			{
				String fileText = com.GetFileAllText(FileTypeCode.Sys);
				// The first four characters of the fetched text are dropped before editing and are
				// not sent back; text shorter than four characters throws
				// ArgumentOutOfRangeException.
				fileText = fileText.Substring(4);
				fileText = WriteSystemParameterFile(systemParameter, fileText, true);
				com.PutFileAllText(fileText, FileTypeCode.Sys);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Same round trip as the method above, but passes false so the file's TempUnit line is not
		/// rewritten.
		/// </summary>
		public static void PutSystemParameterFile(IFxCommunicatorAdapter com, ISystemParameter systemParameter)
		{
			try
			{
				String fileText = com.GetFileAllText(FileTypeCode.Sys);
				fileText = fileText.Substring(4);
				fileText = WriteSystemParameterFile(systemParameter, fileText, false);
				com.PutFileAllText(fileText, FileTypeCode.Sys);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Each setting is formatted to text and spliced over the value after its key; a key absent
		/// from the text is left out rather than added, so the result keeps the input's layout and
		/// extra lines.
		/// </summary>
		public static String WriteSystemParameterFile(ISystemParameter systemParameter, String fileData, Boolean IsTempModeWriteable)
		{
			String keyName = String.Empty;
			String keyValue = String.Empty;
			String optionKey = String.Empty;
			Dictionary<String, String> startKeyNames = systemParameter.OutPutParameter;
			// Temperatures are written in the object's current unit, so the text always follows
			// that unit even when the TempUnit line is not rewritten.
			TempUnit tempUnit = systemParameter.TempUnit; // for temperature conversion

			keyName = startKeyNames["IsSleepEnabled"];
			keyValue = GetEnabledString(systemParameter.IsSleepEnabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["SleepActiveTime"];
			// Pads to two digits, so 5 is written as "05"; the read side parses either form.
			keyValue = systemParameter.SleepActiveTime.ToString().PadLeft(2, '0');
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["SleepTemp"];
			keyValue = TemperatureConverter.GetTemperatureString(systemParameter.SleepTemp, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["IsAutoShutOffEnabled"];
			keyValue = GetEnabledString(systemParameter.IsAutoShutOffEnabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["AutoShutOffActiveTime"];
			// Written without padding; the accepted range 30 to 60 already gives two digits.
			keyValue = systemParameter.AutoShutOffActiveTime.ToString();
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["IsErrorAlarmEnabled"];
			keyValue = GetEnabledString(systemParameter.IsErrorAlarmEnabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["IsReadyAlarmEnabled"];
			keyValue = GetEnabledString(systemParameter.IsReadyAlarmEnabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["LowTempAlarm"];
			keyValue = TemperatureConverter.GetTemperatureString(systemParameter.LowTempAlarm, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["PasswordLock"];
			// The enum's member name is written, which is the form Enum.Parse reads back in
			// ReadSystemParameterFile.
			keyValue = systemParameter.PasswordLock.ToString();
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			// The option name is passed so these three flags are written as Lock/Unlock instead of
			// ON/OFF; GetEnabled reads both spellings back.
			optionKey = "OffsetLockOnPartialLock";
			keyName = startKeyNames[optionKey];
			keyValue = GetEnabledString(systemParameter.OffsetLockOnPartialLock, optionKey);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			optionKey = "PresetSelectLockOnPartialLock";
			keyName = startKeyNames[optionKey];
			keyValue = GetEnabledString(systemParameter.PresetSelectLockOnPartialLock, optionKey);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			optionKey = "TempSetLockOnPartialLock";
			keyName = startKeyNames[optionKey];
			keyValue = GetEnabledString(systemParameter.TempSetLockOnPartialLock, optionKey);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["Password"];
			// Written as stored, without the CheckPasswordString test that the read side applies.
			keyValue = systemParameter.Password;
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			// With the flag false, the file keeps its existing TempUnit even though temperatures
			// above were formatted in the object's unit.
			if (IsTempModeWriteable)
			{
				keyName = startKeyNames["TempUnit"];
				keyValue = systemParameter.TempUnit.ToString();
				fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);
			}

			return fileData;
		}

		/// <summary>
		/// Applies the same edits in the same order as WriteSystemParameterFile called with false,
		/// so the TempUnit line is never changed here.
		/// </summary>
		public static String WriteSystemParameterSaveFile(ISystemParameter systemParameter, String fileData)
		{
			String keyName = String.Empty;
			String keyValue = String.Empty;
			String optionKey = String.Empty;

			Dictionary<String, String> startKeyNames = systemParameter.OutPutParameter;
			TempUnit tempUnit = systemParameter.TempUnit; // for temperature conversion

			keyName = startKeyNames["IsSleepEnabled"];
			keyValue = GetEnabledString(systemParameter.IsSleepEnabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["SleepActiveTime"];
			keyValue = systemParameter.SleepActiveTime.ToString().PadLeft(2, '0');
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["SleepTemp"];
			keyValue = TemperatureConverter.GetTemperatureString(systemParameter.SleepTemp, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["IsAutoShutOffEnabled"];
			keyValue = GetEnabledString(systemParameter.IsAutoShutOffEnabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["AutoShutOffActiveTime"];
			keyValue = systemParameter.AutoShutOffActiveTime.ToString();
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["IsErrorAlarmEnabled"];
			keyValue = GetEnabledString(systemParameter.IsErrorAlarmEnabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["IsReadyAlarmEnabled"];
			keyValue = GetEnabledString(systemParameter.IsReadyAlarmEnabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["LowTempAlarm"];
			keyValue = TemperatureConverter.GetTemperatureString(systemParameter.LowTempAlarm, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["PasswordLock"];
			keyValue = systemParameter.PasswordLock.ToString();
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			optionKey = "OffsetLockOnPartialLock";
			keyName = startKeyNames[optionKey];
			keyValue = GetEnabledString(systemParameter.OffsetLockOnPartialLock, optionKey);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			optionKey = "PresetSelectLockOnPartialLock";
			keyName = startKeyNames[optionKey];
			keyValue = GetEnabledString(systemParameter.PresetSelectLockOnPartialLock, optionKey);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			optionKey = "TempSetLockOnPartialLock";
			keyName = startKeyNames[optionKey];
			keyValue = GetEnabledString(systemParameter.TempSetLockOnPartialLock, optionKey);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["Password"];
			keyValue = systemParameter.Password;
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			return fileData;
		}

		/// <summary>
		/// Obtain a configuration file and convert it to a ChannelParameter.
		/// </summary>
		/// <param name="com">Obtained from here.</param>
		/// <param name="channelParameter">Converted data is stored here.</param>
		/// <param name="tempUnit">Temperature information used at the time of acquisition.</param>
		/// <exception cref="System.Exception"></exception>
		public static void FileResultChannelParameterConver(IFxCommunicatorAdapter com, IChannelParameter channelParameter, TempUnit tempUnit)
		{
			try
			{
				String fileText = com.GetFileAllText(FileTypeCode.Chn);
				// The unit comes from the caller, not from the channel file or the object's own
				// TempUnit, and is used for every temperature on this read.
				ReadChannelParameterFile(channelParameter, fileText, tempUnit);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		///  Convert a channel parameter file and store it in a channel parameter object.
		/// </summary>
		/// <param name="channelParameter">The converted channel parameter is stored.</param>
		/// <param name="allFileDataText">Original File Data (Query Result).</param>
		/// <param name="tempUnit">Temperature information used at the time of acquisition.</param>
		/// <exception cref="System.Exception"></exception>
		public static void ReadChannelParameterFile(IChannelParameter channelParameter, String allFileDataText, TempUnit tempUnit)
		{
			String[] lineSplitChars = { "\r\n" };
			String[] lineDataStrings;
			String[] equalSplitStrings; // In FX-971, only one equal is used.

			// Same name map rule as the system file: a mapped name missing from the dictionary
			// throws as soon as a line reaches its lookup.
			Dictionary<String, String> startKeyNames = channelParameter.OutPutParameter;

			// Uses the same "\r\n" splitting and exact key match as the system file reader.
			lineDataStrings = allFileDataText.Split(lineSplitChars, StringSplitOptions.None);

			foreach (String onedata in lineDataStrings)
			{
				equalSplitStrings = onedata.Split('=');
				if (equalSplitStrings.Length == 2)
				{
					if (equalSplitStrings[0] == startKeyNames["SettingTemp"])
					{
						var settingTemp = GetTemperatureValue(equalSplitStrings[1], tempUnit);
						// Rejects a value outside the object's bounds; both bounds are inclusive.
						if (channelParameter.SettingTempMax < settingTemp || channelParameter.SettingTempMin > settingTemp)
						{
							throw new Exception();
						}
						else
						{
							// A changed setting temperature clears the selected preset to 0 before
							// storing. If an OperatePreset line comes earlier in the file, this
							// reset overwrites it; for example stored 350, file 360 and an earlier
							// "OperatePreset=02" leaves 0, while a later OperatePreset line wins.
							if (channelParameter.SettingTemp != settingTemp) { channelParameter.OperatePreset = 0; }
							channelParameter.SettingTemp = settingTemp;
						}
					}
					else if (equalSplitStrings[0] == startKeyNames["TempOffset"])
					{
						var tempOffset = GetTemperatureValue(equalSplitStrings[1], tempUnit);
						// Offset uses its own pair of bounds, separate from the setting
						// temperature.
						if (channelParameter.TempOffsetMax < tempOffset || channelParameter.TempOffsetMin > tempOffset)
						{
							throw new Exception();
						}
						else
						{
							channelParameter.TempOffset = tempOffset;
						}
					}
					else if (equalSplitStrings[0] == startKeyNames["Preset1"])
					{
						var preset1 = GetTemperatureValue(equalSplitStrings[1], tempUnit);
						// All five presets share the same PresetTempMin and PresetTempMax bounds.
						if (channelParameter.PresetTempMax < preset1 || channelParameter.PresetTempMin > preset1)
						{
							throw new Exception();
						}
						else
						{
							channelParameter.Preset1 = preset1;
						}
					}
					else if (equalSplitStrings[0] == startKeyNames["Preset2"])
					{
						var preset2 = GetTemperatureValue(equalSplitStrings[1], tempUnit);
						if (channelParameter.PresetTempMax < preset2 || channelParameter.PresetTempMin > preset2)
						{
							throw new Exception();
						}
						else
						{
							channelParameter.Preset2 = preset2;
						}
					}
					else if (equalSplitStrings[0] == startKeyNames["Preset3"])
					{
						var preset3 = GetTemperatureValue(equalSplitStrings[1], tempUnit);
						if (channelParameter.PresetTempMax < preset3 || channelParameter.PresetTempMin > preset3)
						{
							throw new Exception();
						}
						else
						{
							channelParameter.Preset3 = preset3;
						}
					}
					else if (equalSplitStrings[0] == startKeyNames["Preset4"])
					{
						var preset4 = GetTemperatureValue(equalSplitStrings[1], tempUnit);
						if (channelParameter.PresetTempMax < preset4 || channelParameter.PresetTempMin > preset4)
						{
							throw new Exception();
						}
						else
						{
							channelParameter.Preset4 = preset4;
						}
					}

					else if (equalSplitStrings[0] == startKeyNames["Preset5"])
					{
						var preset5 = GetTemperatureValue(equalSplitStrings[1], tempUnit);
						if (channelParameter.PresetTempMax < preset5 || channelParameter.PresetTempMin > preset5)
						{
							throw new Exception();
						}
						else
						{
							channelParameter.Preset5 = preset5;
						}
					}
					else if (equalSplitStrings[0] == startKeyNames["OperatePreset"])
					{
						// Parses the whole value, so "02" gives 2; only 0 through 5 pass the check
						// below.
						Int32 operatePreset = Int32.Parse(equalSplitStrings[1].Substring(0, equalSplitStrings[1].Length));
						if (5 < operatePreset || 0 > operatePreset)
						{
							throw new Exception();
						}
						else
						{
							channelParameter.OperatePreset = operatePreset;
						}
					}
					else if (equalSplitStrings[0] == startKeyNames["IsPreset1Enabled"])
					{
						// GetEnabled accepts ON, OFF, Lock and Unlock; any other text throws.
						channelParameter.IsPreset1Enabled = GetEnabled(equalSplitStrings[1]);
					}
					else if (equalSplitStrings[0] == startKeyNames["IsPreset2Enabled"])
					{
						channelParameter.IsPreset2Enabled = GetEnabled(equalSplitStrings[1]);
					}
					else if (equalSplitStrings[0] == startKeyNames["IsPreset3Enabled"])
					{
						channelParameter.IsPreset3Enabled = GetEnabled(equalSplitStrings[1]);
					}
					else if (equalSplitStrings[0] == startKeyNames["IsPreset4Enabled"])
					{
						channelParameter.IsPreset4Enabled = GetEnabled(equalSplitStrings[1]);
					}
					else if (equalSplitStrings[0] == startKeyNames["IsPreset5Enabled"])
					{
						channelParameter.IsPreset5Enabled = GetEnabled(equalSplitStrings[1]);
					}
				}
			}
		}

		public static void PutChannelParameterFile(IFxCommunicatorAdapter com, IChannelParameter channelParameter)
		{
			try
			{
				String fileText = com.GetFileAllText(FileTypeCode.Chn);
				// Drops the first four characters of the fetched text before editing, as on the
				// system parameter write path.
				fileText = fileText.Substring(4);
				fileText = WriteChannelParameterFile(channelParameter, fileText);
				com.PutFileAllText(fileText, FileTypeCode.Chn);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Unlike the reader, which takes the unit as an argument, the writer formats temperatures
		/// in the object's own TempUnit.
		/// </summary>
		public static String WriteChannelParameterFile(IChannelParameter channelParameter, String fileData)
		{
			String keyName = String.Empty;
			String keyValue = String.Empty;


			Dictionary<String, String> startKeyNames = channelParameter.OutPutParameter;
			TempUnit tempUnit = channelParameter.TempUnit; // for temperature conversion

			keyName = startKeyNames["SettingTemp"];
			keyValue = TemperatureConverter.GetTemperatureString(channelParameter.SettingTemp, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["TempOffset"];
			// The offset goes through the separate offset formatter, not the one used for the
			// absolute temperatures.
			keyValue = TemperatureConverter.GetOffsetTemperatureString(channelParameter.TempOffset, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["Preset1"];
			keyValue = TemperatureConverter.GetTemperatureString(channelParameter.Preset1, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["Preset2"];
			keyValue = TemperatureConverter.GetTemperatureString(channelParameter.Preset2, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["Preset3"];
			keyValue = TemperatureConverter.GetTemperatureString(channelParameter.Preset3, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["Preset4"];
			keyValue = TemperatureConverter.GetTemperatureString(channelParameter.Preset4, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["Preset5"];
			keyValue = TemperatureConverter.GetTemperatureString(channelParameter.Preset5, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["OperatePreset"];
			// Pads to two digits, so preset 3 is written as "03".
			keyValue = channelParameter.OperatePreset.ToString().PadLeft(2, '0');
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["IsPreset1Enabled"];
			keyValue = GetEnabledString(channelParameter.IsPreset1Enabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["IsPreset2Enabled"];
			keyValue = GetEnabledString(channelParameter.IsPreset2Enabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["IsPreset3Enabled"];
			keyValue = GetEnabledString(channelParameter.IsPreset3Enabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["IsPreset4Enabled"];
			keyValue = GetEnabledString(channelParameter.IsPreset4Enabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["IsPreset5Enabled"];
			keyValue = GetEnabledString(channelParameter.IsPreset5Enabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			return fileData;

		}

		/// <summary>
		/// Makes the same edits as WriteChannelParameterFile except OperatePreset, whose line keeps
		/// whatever value the given text already holds.
		/// </summary>
		public static String WriteChannelParameterSaveFile(IChannelParameter channelParameter, String fileData)
		{
			String keyName = String.Empty;
			String keyValue = String.Empty;

			Dictionary<String, String> startKeyNames = channelParameter.OutPutParameter;
			TempUnit tempUnit = channelParameter.TempUnit; // for temperature conversion

			keyName = startKeyNames["SettingTemp"];
			keyValue = TemperatureConverter.GetTemperatureString(channelParameter.SettingTemp, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["TempOffset"];
			keyValue = TemperatureConverter.GetOffsetTemperatureString(channelParameter.TempOffset, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["Preset1"];
			keyValue = TemperatureConverter.GetTemperatureString(channelParameter.Preset1, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["Preset2"];
			keyValue = TemperatureConverter.GetTemperatureString(channelParameter.Preset2, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["Preset3"];
			keyValue = TemperatureConverter.GetTemperatureString(channelParameter.Preset3, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["Preset4"];
			keyValue = TemperatureConverter.GetTemperatureString(channelParameter.Preset4, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["Preset5"];
			keyValue = TemperatureConverter.GetTemperatureString(channelParameter.Preset5, tempUnit);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["IsPreset1Enabled"];
			keyValue = GetEnabledString(channelParameter.IsPreset1Enabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["IsPreset2Enabled"];
			keyValue = GetEnabledString(channelParameter.IsPreset2Enabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["IsPreset3Enabled"];
			keyValue = GetEnabledString(channelParameter.IsPreset3Enabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["IsPreset4Enabled"];
			keyValue = GetEnabledString(channelParameter.IsPreset4Enabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			keyName = startKeyNames["IsPreset5Enabled"];
			keyValue = GetEnabledString(channelParameter.IsPreset5Enabled);
			fileData = OverwriteSettingFromKey(fileData, keyName, keyValue);

			return fileData;

		}

		/// <summary>
		/// File strings for the system parameters or channel parameters obtained, 
		///  assigned to the key name search and the header of the value. 
		///  For example, set a key [Reporting Rate =] to the input, 
		///  it will update to [Reporting Rate = 3.0sec] of strings.
		///  It is a file string that is the return value.
		/// </summary>
		/// <param name="fileData">File strings to be updated.</param>
		/// <param name="key">Key to start from.</param>
		/// <param name="overwriteStr">The string to overwrite after the key.</param>
		private static String OverwriteSettingFromKey(String fileData, String key, String overwriteStr)
		{
			// The key is matched as "key=", and only its first occurrence is replaced; a key absent
			// from the text leaves it as it is. The old value runs up to "\r\n", which is kept, or
			// to the end of the text. For example, with key "K" and value "10", "K=05\r\n" becomes
			// "K=10\r\n".
			key = key + "=";
			// Returns the text unchanged when "key=" does not occur anywhere in it.
			if (fileData.IndexOf(key) < 0)
			{
				return fileData;
			}
			// Points just past the '=', where the old value starts.
			int index = key.Length + fileData.IndexOf(key);
			// Appending "\r\n" makes sure IndexOf finds a match, so on a final line without a
			// terminator the whole remainder is removed; for example the tail "05" gives "05\r\n"
			// and a length of 2.
			int removeLength = (fileData.Substring(index) + "\r\n").IndexOf("\r\n");
			fileData = fileData.Remove(index, removeLength);
			// The new value goes in at the same place, leaving the key and any following "\r\n" in
			// position.
			return fileData.Insert(index, overwriteStr);
		}

		/// <summary>
		/// Convert the string to integer value
		/// </summary>
		/// <param name="stringValue">Value to be converted</param>
		/// <param name="tempUnit">Temperature information used in value.</param>
		/// <returns>Conversion result</returns>
		private static int GetTemperatureValue(string stringValue, TempUnit tempUnit)
		{
			// Converts using the given unit rather than the object's, so callers decide which unit
			// the text is read in.
			return TemperatureConverter.GetTemperatureInt(stringValue, tempUnit);
		}

		/// <summary>
		/// Returns a converted Bool value from a string converted ON/OFF.
		/// </summary>
		/// <param name="stringValue"> The converted value (ON/OFF) of any setting</param>
		/// <returns>Enabled (Booleans)</returns>
		private static Boolean GetEnabled(string stringValue)
		{
			// The whole value is compared exactly and case-sensitively, so "on" or "ON " does not
			// match.
			switch (stringValue.Substring(0, stringValue.Length))
			{
				case "ON":
				case "Lock":
					return true;// enabled
				case "OFF":
				case "Unlock":
					return false; // disabled
				default:
					// Any other text, the empty string included, throws a plain Exception that
					// ends the whole read.
					throw new Exception();
			}
		}

		/// <summary>
		/// Convert a Bool value to a string of ON/OFF to be used in the code.
		/// </summary>
		/// <param name="enabled">Values to be converted (Acceptable error)</param>
		/// <returns>Conversion result</returns>
		private static string GetEnabledString(Boolean enabled)
		{
			// Passing no option name always gives the ON/OFF spelling.
			return GetEnabledString(enabled, null);
		}

		private static string GetEnabledString(Boolean enabled, String variableName)
		{
			// Only the three partial-lock names give Lock/Unlock; any other name, including null,
			// falls through to ON/OFF.
			switch (variableName ?? "")
			{
				case "OffsetLockOnPartialLock":
				case "PresetSelectLockOnPartialLock":
				case "TempSetLockOnPartialLock":
					return (enabled) ? "Lock" : "Unlock";
			}
			return (enabled) ? "ON" : "OFF";

		}

		/// <summary>
		/// It is decided whether the configuration value of the administrator password is appropriate.
		/// ※ Value of the remote controller to make the changes：
		/// "3 digit number [A to F]"、"3 digit numbers[---]" only
		/// </summary>
		/// <param name="checkstr">Value to be checked.(Administrator password composition)</param>
		/// <returns>Is it in the format.</returns>
		private static Boolean CheckPasswordString(string checkstr)
		{
			// Any length other than three is rejected before the content is looked at.
			if (checkstr.Length != 3)
			{
				return false;
			}
			// Exactly three hyphens is accepted as a whole value.
			if (checkstr == "---")
			{
				return true;
			}
			else
			{
				// only A~F
				for (int cnt = 0; cnt < 3; cnt++)
				{

					string checkSubStr = checkstr.Substring(cnt, 1);
					// Only uppercase A to F pass, so "abc" fails at the first character and "A1F"
					// fails at the second.
					if (checkSubStr != "A" && checkSubStr != "B" && checkSubStr != "C" && checkSubStr != "D" && checkSubStr != "E" && checkSubStr != "F")
					{
						return false;
					}

				}
			}
			return true;
		}

	}
}
