/*
 * Lets the user edit a soldering station's system parameters, channel parameters and status ID on
 * working copies held by the dialog, and sends them to the shared view model only when Confirm is
 * pressed. When the window is first rendered, it takes the view model from DataContext, points the
 * setting controls at the dialog itself, and copies the view model's values into SystemParameter,
 * ChannelParameter and Status. Confirm compares each group with the view model, sends only the
 * groups that differ, and recomputes the maximum setting temperature when the pot size changed.
 * Load and Save read and write a parameter file through delegates on the models, using a key
 * template from GetFileDataFormat; after a load, every property change rebuilds that text and
 * compares it with the loaded text to toggle a "*" in the title. Text boxes filter typed and
 * pasted input with regexes, and press-and-hold buttons step values through one shared
 * ContinuousClick.
 */
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_SolderingStationApp.Models;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FX305_SolderingStationApp.Dialogs
{
	// Interaction logic for ParameterSettingDialog.xaml
	public partial class ParameterSettingDialog : ExtensionWindow
	{
		/// <summary>
		/// Null until OnContentRendered assigns it. ParametersChangedEventHandler can fire earlier,
		/// but it only reaches this field once a file load has set _isFileLoaded.
		/// </summary>
		private ViewModel _viewModel;
		/// <summary>
		/// True while the title carries the "*" marker. It keeps the marker from being appended
		/// twice or stripped when it is absent.
		/// </summary>
		private bool _isLoadedFileChanged;
		/// <summary>
		/// Reset to false at the start of every load attempt and set to true only after a load
		/// fully succeeds, so property changes made while a file is being read are not tracked.
		/// </summary>
		private bool _isFileLoaded;
		/// <summary>
		/// Raw text of the last file read in ButtonLoad_Click. It is the reference that the rebuilt
		/// file text is compared with to decide the title marker.
		/// </summary>
		private string _loadedFileData;
		/// <summary>
		/// Written as a side effect of IsParametersEqual and IsSystemParametersEqual.
		/// ButtonConfirm_Click reads it right after calling IsSystemParametersChanged and clears it
		/// once the maximum has been updated.
		/// </summary>
		private bool _isSolderPotChanged;

		/// <summary>
		/// Working copy bound to the controls. Edits stay here until Confirm passes them to the
		/// view model's SystemParameterModel.
		/// </summary>
		public SystemParameterModel SystemParameter { get; set; } = new SystemParameterModel();
		public ChannelParameterModel ChannelParameter { get; set; } = new ChannelParameterModel();
		public StatusModel Status { get; set; } = new StatusModel();

		/// <summary>
		/// Key-to-display-text tables exposed as public properties. The menu controls get this
		/// dialog as their DataContext in OnContentRendered, so their bindings can reach these
		/// tables.
		/// </summary>
		public Dictionary<LockStatus, string> DictionaryLockStatus { get; set; } =
			new Dictionary<LockStatus, string>
			{
				{ LockStatus.Unlock, "Unlock" },
				{ LockStatus.Partial, "Partial" },
				{ LockStatus.Lock, "Lock" },
			};

		public Dictionary<SolderType, string> DictionarySolderType { get; set; } =
			new Dictionary<SolderType, string>
			{
				{ SolderType.Sn_Pb, "Sn_Pb" },
				{ SolderType.Sn_Ag_Cu, "Sn_Ag_Cu" },
				{ SolderType.Sn_Cu, "Sn_Cu" },
				{ SolderType.Sn, "Sn" },
				{ SolderType.Sn_Bi, "Sn_Bi" },
			};

		/// <summary>
		/// PLT is shown as "50". ButtonConfirm_Click and ButtonLoad_Click therefore match both "50"
		/// and "PLT" when they switch on SolderPotSizeParam.
		/// </summary>
		public Dictionary<SolderPotSize, string> DictionarySolderPotSize { get; set; } =
			new Dictionary<SolderPotSize, string>
			{
				{ SolderPotSize.PLT, "50" },
				{ SolderPotSize.size75, "75" },
				{ SolderPotSize.size100, "100" },
			};

		/// <summary>
		/// Twelve entries whose display texts run from 60 to 720 in steps of 60.
		/// </summary>
		public Dictionary<ShutOffTime, string> DictionaryShutOffTime { get; set; } =
			new Dictionary<ShutOffTime, string>
			{
				{ ShutOffTime.min60, "60" },
				{ ShutOffTime.min120, "120" },
				{ ShutOffTime.min180, "180" },
				{ ShutOffTime.min240, "240" },
				{ ShutOffTime.min300, "300" },
				{ ShutOffTime.min360, "360" },
				{ ShutOffTime.min420, "420" },
				{ ShutOffTime.min480, "480" },
				{ ShutOffTime.min540, "540" },
				{ ShutOffTime.min600, "600" },
				{ ShutOffTime.min660, "660" },
				{ ShutOffTime.min720, "720" },
			};

		/// <summary>
		/// Shared by every press-and-hold button. Each Downed handler adds its step method to
		/// Value_Increment or Value_Decrement and starts the timer, and the matching Upped handler
		/// stops the timer and removes that same method, so only the held button's method stays
		/// attached.
		/// </summary>
		private ContinuousClick continuousClick = new ContinuousClick();

		/// <summary>
		/// _regexBar accepts text starting with "-". _regexNumber accepts only a whole number, a
		/// pasted one with a leading "-" too, so a pasted "7x" is refused. _regexAlphabetAF needs an
		/// uppercase A to F at the start. _regexAscii accepts only text made wholly of printable
		/// ASCII characters from space to tilde.
		/// </summary>
		private readonly Regex _regexBar = new Regex(@"^-{1,3}");
		private readonly Regex _regexNumber = new Regex(@"^-?[0-9]+$");
		private readonly Regex _regexAlphabetAF = new Regex(@"^[A-F]{1,3}");
		private readonly Regex _regexAscii = new Regex(@"^[ -~]+$");

		/// <summary>
		/// Constructor; DataContext is not read here, so the view model is not available until the
		/// window renders.
		/// </summary>
		public ParameterSettingDialog()
		{
			InitializeComponent();

			// One handler listens to all three working copies, so any edit can update the title's
			// change marker after a file has been loaded.
			SystemParameter.PropertyChanged += ParametersChangedEventHandler;
			ChannelParameter.PropertyChanged += ParametersChangedEventHandler;
			Status.PropertyChanged += ParametersChangedEventHandler;

			// Makes Enter act as Close, which can offer to send unsent edits before the window
			// goes away.
			buttonClose.IsDefault = true; 
			_isFileLoaded = false;
		}

		protected override void OnContentRendered(EventArgs e)
		{
			base.OnContentRendered(e);

			// The cast throws if DataContext is not a ViewModel. Every later handler that uses
			// _viewModel depends on this assignment.
			_viewModel = (ViewModel)DataContext;
			// Lets the view model close this dialog through a delegate it holds.
			_viewModel.CloseParameterSettingDialog = () =>
			{
				Close();
			};
			// Sets the flag on the view model's shared model, not on the dialog's working copy.
			_viewModel.SystemParameterModel.IsParameterSettingDialogEnabled = true;

			// Each of these controls gets the dialog as its DataContext, so their bindings resolve
			// against SystemParameter, ChannelParameter, Status and the dictionaries instead of
			// the view model.
			comboBoxMenuSolderType.DataContext = this;
			comboBoxMenuSolderPotSize.DataContext = this;
			toggleButtonShutOffMenuOnOff.DataContext = this;
			comboBoxMenuShutOffMenuTimeSetting.DataContext = this;
			toggleButtonLifeTimerMenuOnOff.DataContext = this;
			textLifeTimerMenuTimeSetting.DataContext = this;
			toggleButtonAlarmMenuReadyAlarm.DataContext = this;
			comboBoxLockMenuPasswordLock.DataContext = this;
			textLockMenuPasswordSetting.DataContext = this;
			toggleButtonLockMenuOffsetLock.DataContext = this;
			toggleButtonLockMenuPresetSelectLock.DataContext = this;
			toggleButtonLockMenuTempSetLock.DataContext = this;
			textTempMenuSettingTempSetting.DataContext = this;
			textTempMenuOffsetTempSetting.DataContext = this;
			textTempMenuPreset1TempSetting.DataContext = this;
			textTempMenuPreset2TempSetting.DataContext = this;
			textTempMenuPreset3TempSetting.DataContext = this;
			textTempMenuPreset4TempSetting.DataContext = this;
			textTempMenuPreset5TempSetting.DataContext = this;
			toggleButtonTempMenuPreset1Func.DataContext = this;
			toggleButtonTempMenuPreset2Func.DataContext = this;
			toggleButtonTempMenuPreset3Func.DataContext = this;
			toggleButtonTempMenuPreset4Func.DataContext = this;
			toggleButtonTempMenuPreset5Func.DataContext = this;
			textStationIdSetting.DataContext = this;

			// The copy runs after the DataContexts are set, so the controls show the station's
			// current values from the first frame that binds.
			SetParameters(
				_viewModel.SystemParameterModel,
				_viewModel.ChannelParameterModel,
				_viewModel.StatusModel);
		}

		/// <summary>
		/// Also used to throw away a partly read file, by reloading the working copies from the
		/// view model.
		/// </summary>
		private void SetParameters(SystemParameterModel sys, ChannelParameterModel chn, StatusModel st)
		{
			//  Copy the information to the dialog model
			CopyParameters(sys, chn, st, SystemParameter, ChannelParameter, Status);
		}

		/// <summary>
		/// Copies field by field from the source models to the destination models. TempUnit and
		/// SettingTempMax are assigned before the values they qualify. From the status model, only
		/// Id is copied.
		/// </summary>
		private void CopyParameters(SystemParameterModel sourceSys, ChannelParameterModel sourceChn, StatusModel sourceSt,
			SystemParameterModel destinationSys, ChannelParameterModel destinationChn, StatusModel destinationSt)
		{
			destinationSys.TempUnit = sourceSys.TempUnit;

			destinationSys.SolderTypeParam = sourceSys.SolderTypeParam;
			destinationSys.SolderPotSizeParam = sourceSys.SolderPotSizeParam;
			destinationSys.IsLifeTimerEnabled = sourceSys.IsLifeTimerEnabled;
			destinationSys.LifeTimerTime = sourceSys.LifeTimerTime;
			destinationSys.IsShutOffTimerEnabled = sourceSys.IsShutOffTimerEnabled;
			destinationSys.ShutOffTimerTime = sourceSys.ShutOffTimerTime;
			destinationSys.IsReadyAlarmEnabled = sourceSys.IsReadyAlarmEnabled;

			destinationSys.PasswordLock = sourceSys.PasswordLock;
			destinationSys.OffsetLockOnPartialLock = sourceSys.OffsetLockOnPartialLock;
			destinationSys.PresetSelectLockOnPartialLock = sourceSys.PresetSelectLockOnPartialLock;
			destinationSys.TempSetLockOnPartialLock = sourceSys.TempSetLockOnPartialLock;
			destinationSys.Password = sourceSys.Password;

			// The channel's own TempUnit and SettingTempMax are copied, but none of the equality
			// methods compare them.
			destinationChn.TempUnit = sourceChn.TempUnit;
			destinationChn.SettingTempMax = sourceChn.SettingTempMax;

			destinationChn.SettingTemp = sourceChn.SettingTemp;
			destinationChn.SettingTempOffset = sourceChn.SettingTempOffset;
			destinationChn.TempOffset = sourceChn.TempOffset;


			destinationChn.Preset1 = sourceChn.Preset1;
			destinationChn.Preset2 = sourceChn.Preset2;
			destinationChn.Preset3 = sourceChn.Preset3;
			destinationChn.Preset4 = sourceChn.Preset4;
			destinationChn.Preset5 = sourceChn.Preset5;

			destinationChn.OperatePreset = sourceChn.OperatePreset;

			destinationChn.IsPreset1Enabled = sourceChn.IsPreset1Enabled;
			destinationChn.IsPreset2Enabled = sourceChn.IsPreset2Enabled;
			destinationChn.IsPreset3Enabled = sourceChn.IsPreset3Enabled;
			destinationChn.IsPreset4Enabled = sourceChn.IsPreset4Enabled;
			destinationChn.IsPreset5Enabled = sourceChn.IsPreset5Enabled;

			// Id is the only status field kept in the dialog.
			destinationSt.Id = sourceSt.Id;
		}
		/// <summary>
		/// Compares the working copies with the given models. ButtonClose_Click uses it to decide
		/// whether to offer sending. It also updates _isSolderPotChanged through IsParametersEqual.
		/// </summary>
		private bool IsParametersChanged(SystemParameterModel sys, ChannelParameterModel chn, StatusModel st)
		{
			//  Compair the preferences
			return !IsParametersEqual(SystemParameter, ChannelParameter, Status, sys, chn, st);
		}

		/// <summary>
		/// Returns at the first difference. It also writes _isSolderPotChanged, even when the solder
		/// type differs too: true when the pot sizes differ, false when they match.
		/// </summary>
		private bool IsParametersEqual(
			SystemParameterModel sys1, ChannelParameterModel chn1, StatusModel st1,
			SystemParameterModel sys2, ChannelParameterModel chn2, StatusModel st2)
		{
			// Example: the solder type changes from Sn to Sn_Bi while the pot stays "75". The flag
			// becomes false and the method returns false. If the pot also went from "75" to "100",
			// the flag becomes true.
			if (sys1.SolderTypeParam != sys2.SolderTypeParam)
			{
				_isSolderPotChanged = sys1.SolderPotSizeParam != sys2.SolderPotSizeParam;
				return false;
			}
			if (sys1.SolderPotSizeParam != sys2.SolderPotSizeParam)
			{
				_isSolderPotChanged = true;
				return false;
			}
			// From this point the pot sizes match, so the flag is cleared before any later check
			// can return.
			_isSolderPotChanged = false;
			if (sys1.IsLifeTimerEnabled != sys2.IsLifeTimerEnabled)
				return false;
			if (sys1.LifeTimerTime != sys2.LifeTimerTime)
				return false;
			if (sys1.IsShutOffTimerEnabled != sys2.IsShutOffTimerEnabled)
				return false;
			if (sys1.ShutOffTimerTime != sys2.ShutOffTimerTime)
				return false;
			if (sys1.IsReadyAlarmEnabled != sys2.IsReadyAlarmEnabled)
				return false;
			if (sys1.PasswordLock != sys2.PasswordLock)
				return false;
			if (sys1.OffsetLockOnPartialLock != sys2.OffsetLockOnPartialLock)
				return false;
			if (sys1.PresetSelectLockOnPartialLock != sys2.PresetSelectLockOnPartialLock)
				return false;
			if (sys1.TempSetLockOnPartialLock != sys2.TempSetLockOnPartialLock)
				return false;
			if (sys1.Password != sys2.Password)
				return false;
			// TempUnit is the last system field compared, so a unit change alone is still reported
			// as a difference.
			if (sys1.TempUnit != sys2.TempUnit)
				return false;


			// The channel checks include SettingTempOffset and OperatePreset, along with the
			// temperatures, the five presets and their enable flags.
			if (chn1.SettingTemp != chn2.SettingTemp)
				return false;
			if (chn1.TempOffset != chn2.TempOffset)
				return false;
			if (chn1.SettingTempOffset != chn2.SettingTempOffset)
				return false;
			if (chn1.Preset1 != chn2.Preset1)
				return false;
			if (chn1.Preset2 != chn2.Preset2)
				return false;
			if (chn1.Preset3 != chn2.Preset3)
				return false;
			if (chn1.Preset4 != chn2.Preset4)
				return false;
			if (chn1.Preset5 != chn2.Preset5)
				return false;
			if (chn1.OperatePreset != chn2.OperatePreset)
				return false;
			if (chn1.IsPreset1Enabled != chn2.IsPreset1Enabled)
				return false;
			if (chn1.IsPreset2Enabled != chn2.IsPreset2Enabled)
				return false;
			if (chn1.IsPreset3Enabled != chn2.IsPreset3Enabled)
				return false;
			if (chn1.IsPreset4Enabled != chn2.IsPreset4Enabled)
				return false;
			if (chn1.IsPreset5Enabled != chn2.IsPreset5Enabled)
				return false;


			// Status is compared by Id alone.
			if (st1.Id != st2.Id)
				return false;

			return true;
		}

		/// <summary>
		/// Used by ButtonConfirm_Click with the view model's model as the second argument, so the
		/// pot-size flag reflects the dialog copy compared with the station.
		/// </summary>
		private bool IsSystemParametersChanged(SystemParameterModel sys)
		{
			//  Compair the preferences
			return !IsSystemParametersEqual(SystemParameter, sys);
		}
		/// <summary>
		/// Has the same side effect on _isSolderPotChanged as IsParametersEqual, and
		/// ButtonConfirm_Click depends on it.
		/// </summary>
		private bool IsSystemParametersEqual(
			SystemParameterModel sys1, SystemParameterModel sys2)
		{
			if (sys1.SolderTypeParam != sys2.SolderTypeParam)
			{
				_isSolderPotChanged = sys1.SolderPotSizeParam != sys2.SolderPotSizeParam;
				return false;
			}
			if (sys1.SolderPotSizeParam != sys2.SolderPotSizeParam)
			{
				_isSolderPotChanged = true;
				return false;
			}
			_isSolderPotChanged = false;
			if (sys1.IsLifeTimerEnabled != sys2.IsLifeTimerEnabled)
				return false;
			if (sys1.LifeTimerTime != sys2.LifeTimerTime)
				return false;
			if (sys1.IsShutOffTimerEnabled != sys2.IsShutOffTimerEnabled)
				return false;
			if (sys1.ShutOffTimerTime != sys2.ShutOffTimerTime)
				return false;
			if (sys1.IsReadyAlarmEnabled != sys2.IsReadyAlarmEnabled)
				return false;
			if (sys1.PasswordLock != sys2.PasswordLock)
				return false;
			if (sys1.OffsetLockOnPartialLock != sys2.OffsetLockOnPartialLock)
				return false;
			if (sys1.PresetSelectLockOnPartialLock != sys2.PresetSelectLockOnPartialLock)
				return false;
			if (sys1.TempSetLockOnPartialLock != sys2.TempSetLockOnPartialLock)
				return false;
			if (sys1.Password != sys2.Password)
				return false;
			if (sys1.TempUnit != sys2.TempUnit)
				return false;
			return true;
		}

		/// <summary>
		/// Checks the channel group on its own, so Confirm can send channel values independently of
		/// system values.
		/// </summary>
		private bool IsChannelParametersChanged(ChannelParameterModel chn)
		{
			//  Compair the preferences
			return !IsChannelParametersEqual(ChannelParameter, chn);
		}
		/// <summary>
		/// Compares SettingTemp, TempOffset, the five preset temperatures and the five enable
		/// flags, and returns at the first difference.
		/// </summary>
		private bool IsChannelParametersEqual(
			ChannelParameterModel chn1, ChannelParameterModel chn2)
		{
			if (chn1.SettingTemp != chn2.SettingTemp)
				return false;
			if (chn1.TempOffset != chn2.TempOffset)
				return false;
			if (chn1.Preset1 != chn2.Preset1)
				return false;
			if (chn1.Preset2 != chn2.Preset2)
				return false;
			if (chn1.Preset3 != chn2.Preset3)
				return false;
			if (chn1.Preset4 != chn2.Preset4)
				return false;
			if (chn1.Preset5 != chn2.Preset5)
				return false;
			if (chn1.IsPreset1Enabled != chn2.IsPreset1Enabled)
				return false;
			if (chn1.IsPreset2Enabled != chn2.IsPreset2Enabled)
				return false;
			if (chn1.IsPreset3Enabled != chn2.IsPreset3Enabled)
				return false;
			if (chn1.IsPreset4Enabled != chn2.IsPreset4Enabled)
				return false;
			if (chn1.IsPreset5Enabled != chn2.IsPreset5Enabled)
				return false;
			return true;
		}

		/// <summary>
		/// Only Id decides whether SetIndividualId is called.
		/// </summary>
		private bool IsStatusChanged(StatusModel st)
		{
			//  Compair the preferences
			return !IsStatusEqual(Status, st);
		}
		/// <summary>
		/// Returns true when both Ids are equal under the type's != operator.
		/// </summary>
		private bool IsStatusEqual(StatusModel st1, StatusModel st2)
		{
			if (st1.Id != st2.Id)
				return false;

			return true;
		}

		/// <summary>
		/// Reads the error flags on the working copies and returns true at the first one set.
		/// Confirm calls this before sending anything, so one invalid field blocks every group.
		/// </summary>
		private bool HasParametersError()
		{
			if (SystemParameter.HasLifeTimerTimeError)
				return true;

			if (SystemParameter.HasPasswordError)
				return true;

			if (ChannelParameter.HasSettingTempError)
				return true;

			if (ChannelParameter.HasSettingTempOffsetError)
				return true;

			if (ChannelParameter.HasPreset1Error)
				return true;

			if (ChannelParameter.HasPreset2Error)
				return true;

			if (ChannelParameter.HasPreset3Error)
				return true;

			if (ChannelParameter.HasPreset4Error)
				return true;

			if (ChannelParameter.HasPreset5Error)
				return true;


			return false;
		}

		/// <summary>
		/// Does nothing until a load has succeeded. After that, each property change rebuilds the
		/// file text and compares it with the loaded text.
		/// </summary>
		private void ParametersChangedEventHandler(object sender, PropertyChangedEventArgs e)
		{
			//  If it is loaded from file. Re-check to determine whether there is a change
			if (_isFileLoaded)
			{
				// The text is built the same way each time: the key template first, then the
				// system values, then the channel values.
				string fileData = GetFileDataFormat();
				fileData = _viewModel.SystemParameterModel.WriteParameterFile.Invoke(SystemParameter, fileData);
				fileData = _viewModel.ChannelParameterModel.WriteParameterFile.Invoke(ChannelParameter, fileData);
				// The marker comes off only when the rebuilt text equals the loaded text character
				// for character. Example: Preset1 changes from 300 to 301 and the title gains "*";
				// setting it back to 300 removes it.
				if (!fileData.Equals(_loadedFileData))
				{
					if (!_isLoadedFileChanged)
						Title = Title + "*";

					_isLoadedFileChanged = true;
				}
				else
				{
					// Removes the marker only if it was added, and Replace strips every "*" in the
					// title.
					if (_isLoadedFileChanged)
						Title = Title.Replace("*", "");

					_isLoadedFileChanged = false;
				}
			}
		}

		/// <summary>
		/// Builds one "key=0" line per parameter, ending in CRLF, with each key looked up in the
		/// models' OutPutParameter dictionaries by property name. A key that is missing from a
		/// dictionary makes the indexer throw KeyNotFoundException.
		/// </summary>
		private string GetFileDataFormat()
		{
			// Twelve system lines are followed by twelve channel lines, 24 in all. TempUnit,
			// SettingTempOffset, OperatePreset and the status Id have no line here.
			StringBuilder str = new StringBuilder();
			Dictionary<string, string> dicCommData
				= SystemParameter.OutPutParameter;
			// Each value starts as 0; the models' write delegates then receive this text to fill
			// in the values.
			str.Append(dicCommData["SolderTypeParam"]); str.Append("=0\r\n");
			str.Append(dicCommData["SolderPotSizeParam"]); str.Append("=0\r\n");
			str.Append(dicCommData["IsLifeTimerEnabled"]); str.Append("=0\r\n");
			str.Append(dicCommData["LifeTimerTime"]); str.Append("=0\r\n");
			str.Append(dicCommData["IsShutOffTimerEnabled"]); str.Append("=0\r\n");
			str.Append(dicCommData["ShutOffTimerTime"]); str.Append("=0\r\n");
			str.Append(dicCommData["IsReadyAlarmEnabled"]); str.Append("=0\r\n");
			str.Append(dicCommData["PasswordLock"]); str.Append("=0\r\n");
			str.Append(dicCommData["OffsetLockOnPartialLock"]); str.Append("=0\r\n");
			str.Append(dicCommData["PresetSelectLockOnPartialLock"]); str.Append("=0\r\n");
			str.Append(dicCommData["TempSetLockOnPartialLock"]); str.Append("=0\r\n");
			str.Append(dicCommData["Password"]); str.Append("=0\r\n");

			// The same variable is reused for the channel dictionary. The system lines above were
			// already appended, so their order in the text is fixed.
			dicCommData
				= ChannelParameter.OutPutParameter;
			str.Append(dicCommData["SettingTemp"]); str.Append("=0\r\n");
			str.Append(dicCommData["TempOffset"]); str.Append("=0\r\n");
			str.Append(dicCommData["Preset1"]); str.Append("=0\r\n");
			str.Append(dicCommData["Preset2"]); str.Append("=0\r\n");
			str.Append(dicCommData["Preset3"]); str.Append("=0\r\n");
			str.Append(dicCommData["Preset4"]); str.Append("=0\r\n");
			str.Append(dicCommData["Preset5"]); str.Append("=0\r\n");
			str.Append(dicCommData["IsPreset1Enabled"]); str.Append("=0\r\n");
			str.Append(dicCommData["IsPreset2Enabled"]); str.Append("=0\r\n");
			str.Append(dicCommData["IsPreset3Enabled"]); str.Append("=0\r\n");
			str.Append(dicCommData["IsPreset4Enabled"]); str.Append("=0\r\n");
			str.Append(dicCommData["IsPreset5Enabled"]); str.Append("=0\r\n");
			// The resulting text is passed through WriteParameterFile when tracking changes and
			// through WriteParameterSaveFile when saving.
			return str.ToString();
		}

		/// <summary>
		/// Runs as soon as the selection changes, before Confirm, and sets the maximum on both the
		/// dialog copy and the view model. SettingTemp is not clamped here. SelectedItem is an
		/// object and may be null while items load, which is why it is checked first. The values
		/// are PLT 530 or 990, 75 500 or 940, and 100 450 or 850; any unit other than Celsius takes
		/// the second value.
		/// </summary>
		private void PotSize_Changed(object sender, SelectionChangedEventArgs e)
		{
			//Set the maximum temperature when changing the pot size
			// The selected value is the pot size text the model holds; the size is the item's key.
			object potsize = (comboBoxMenuSolderPotSize.SelectedItem as KeyValuePair<SolderPotSize, string>?)?.Key;
			// The nullable cast yields null when no item is selected or the item is not a pot-size
			// pair, and the handler then leaves the maximum unchanged.
			if (potsize == null)
				return;
			SolderPotSize size;
			if (potsize is SolderPotSize)
				size = (SolderPotSize)potsize;
			else
				return;

			// A SolderPotSize value outside these three cases leaves both maximums as they were.
			switch (size)
			{
				case SolderPotSize.PLT:
					if (SystemParameter.TempUnit == TempUnit.Celsius)
					{
						ChannelParameter.SettingTempMax = 530;
						_viewModel.ChannelParameterModel.SettingTempMax = 530;
					}
					else
					{
						ChannelParameter.SettingTempMax = 990;
						_viewModel.ChannelParameterModel.SettingTempMax = 990;
					}
					break;
				case SolderPotSize.size75:
					if (SystemParameter.TempUnit == TempUnit.Celsius)
					{
						ChannelParameter.SettingTempMax = 500;
						_viewModel.ChannelParameterModel.SettingTempMax = 500;
					}
					else
					{
						ChannelParameter.SettingTempMax = 940;
						_viewModel.ChannelParameterModel.SettingTempMax = 940;
					}
					break;
				case SolderPotSize.size100:
					if (SystemParameter.TempUnit == TempUnit.Celsius)
					{
						ChannelParameter.SettingTempMax = 450;
						_viewModel.ChannelParameterModel.SettingTempMax = 450;
					}
					else
					{
						ChannelParameter.SettingTempMax = 850;
						_viewModel.ChannelParameterModel.SettingTempMax = 850;
					}
					break;
			}
		}


		private void PotSize_Changed2(object sender, SelectionChangedEventArgs e)
		{

		}
		/// <summary>
		/// Steps down by 10, but only while the value is above LifeTimerTimeMin.
		/// </summary>
		private void ButtonLifeTimerMenuTimeDown_Click(object sender, RoutedEventArgs e)
		{
			if (SystemParameter.LifeTimerTime > SystemParameter.LifeTimerTimeMin)
				SystemParameter.LifeTimerTime -= 10;
		}

		/// <summary>
		/// Steps up by 10, but only while the value is below LifeTimerTimeMax.
		/// </summary>
		private void ButtonLifeTimerMenuTimeUp_Click(object sender, RoutedEventArgs e)
		{
			if (SystemParameter.LifeTimerTime < SystemParameter.LifeTimerTimeMax)
				SystemParameter.LifeTimerTime += 10;
		}

		/// <summary>
		/// Runs in a fixed order: the error check, then the system group, then the channel group,
		/// then the status Id. Each group is sent only if it differs from the view model, so
		/// pressing Confirm with nothing changed sends nothing.
		/// </summary>
		private void ButtonConfirm_Click(object sender, RoutedEventArgs e)
		{
			// The error dialog is shown and nothing is sent, even for groups without errors.
			if (HasParametersError())
			{
				_viewModel.ChannelParameterModel.ShowParameterErrorDialog(this);
				return;
			}
			try
			{
				// This call also sets _isSolderPotChanged, which the block below reads.
				if (IsSystemParametersChanged(_viewModel.SystemParameterModel))
				{
					_viewModel.SystemParameterModel.SetSystemParameter(SystemParameter);

					// Recomputes the maximum from the pot size that was just sent, using the same
					// figures as PotSize_Changed.
					if (_isSolderPotChanged)
					{
						// SolderPotSizeParam is a string. A value matching none of the cases
						// leaves the maximum unchanged, and the flag is still cleared.
						switch (SystemParameter.SolderPotSizeParam)
						{
							case "50":
							case "PLT":
								if (SystemParameter.TempUnit == TempUnit.Celsius)
								{
									ChannelParameter.SettingTempMax = 530;
									_viewModel.ChannelParameterModel.SettingTempMax = 530;
								}
								else
								{
									ChannelParameter.SettingTempMax = 990;
									_viewModel.ChannelParameterModel.SettingTempMax = 990;
								}
								break;
							case "75":
								if (SystemParameter.TempUnit == TempUnit.Celsius)
								{
									ChannelParameter.SettingTempMax = 500;
									_viewModel.ChannelParameterModel.SettingTempMax = 500;
								}
								else
								{
									ChannelParameter.SettingTempMax = 940;
									_viewModel.ChannelParameterModel.SettingTempMax = 940;
								}
								// For 75 and 100, SettingTemp is lowered to the new maximum.
								// Example: 100 in Celsius gives 450, so a SettingTemp of 480
								// becomes 450. This runs before the channel comparison, so the
								// lowered value makes the channel group differ and it is sent
								// next.
								if (ChannelParameter.SettingTemp > ChannelParameter.SettingTempMax)
								{
									ChannelParameter.SettingTemp = ChannelParameter.SettingTempMax;
								}
								break;
							case "100":
								if (SystemParameter.TempUnit == TempUnit.Celsius)
								{
									ChannelParameter.SettingTempMax = 450;
									_viewModel.ChannelParameterModel.SettingTempMax = 450;
								}
								else
								{
									ChannelParameter.SettingTempMax = 850;
									_viewModel.ChannelParameterModel.SettingTempMax = 850;
								}
								if (ChannelParameter.SettingTemp > ChannelParameter.SettingTempMax)
								{
									ChannelParameter.SettingTemp = ChannelParameter.SettingTempMax;
								}
								break;
						}
						// Cleared here as well as by the equality methods, so a later Confirm does
						// not reuse a stale value.
						_isSolderPotChanged = false;
					}
				}
				// Checks the operating preset's range first. If it passes, the old
				// operating-preset temperature is captured, the channel values are sent, and the
				// setting box is refreshed if that preset's temperature changed.
				if (IsChannelParametersChanged(_viewModel.ChannelParameterModel))
				{
					// Returning here leaves any system values already sent in place, and the
					// status Id is not sent.
					if (!Check_OprPresetTempRange())
					{
						_viewModel.ChannelParameterModel.ShowUpdateErrorDialog(this);
						return;
					}
					else
					{
						// Must run before SetChannelParameter, because it reads the view model's
						// preset value from before the update.
						Copy_PresetOrg(out int opr_preset_num, out int preset_temp);
						_viewModel.ChannelParameterModel.SetChannelParameter(ChannelParameter);
						// Compares the newly sent preset with the captured temperature; see
						// Check_OperatingPresetTempChanged.
						Check_OperatingPresetTempChanged(opr_preset_num, preset_temp);
					}
				}
				// Sends the Id alone through SetIndividualId.
				if (IsStatusChanged(_viewModel.StatusModel))
				{
					_viewModel.StatusModel.SetIndividualId(Status.Id);
				}
			}
			catch
			{
				// Any exception from the sends above ends here with the update error dialog.
				// Groups sent before the failure stay sent.
				_viewModel.ChannelParameterModel.ShowUpdateErrorDialog(this);
			}
		}

		/// <summary>
		/// Opens a file chooser, then reads the file into the working copies. Nothing is sent to
		/// the station; Confirm is still needed for that.
		/// </summary>
		private void ButtonLoad_Click(object sender, RoutedEventArgs e)
		{
			using (var dialog = new CommonOpenFileDialog(this.Title))
			{
				// An empty or null configured location falls back to the C: drive root.
				string path = _viewModel.ApplicationSetting.ParameterFileLocation;

				dialog.IsFolderPicker = false;
				dialog.InitialDirectory = string.IsNullOrEmpty(path) ? "C:\\" : path;

				// Cancelling leaves the title, the flags and the working copies untouched.
				if (dialog.ShowDialog(this) == CommonFileDialogResult.Ok)
				{
					// The title and both flags are reset before reading, so a failed load leaves
					// no marker and no change tracking.
					this.Title = Properties.Resources.ParameterSetting_Tittle;
					_isLoadedFileChanged = false;
					_isFileLoaded = false;
					try
					{
						// Read the file
						using (StreamReader reader = new StreamReader(dialog.FileName))
						{
							try
							{
								// Kept for ParametersChangedEventHandler to compare against.
								// During the reads below, property changes fire but are not
								// tracked, because _isFileLoaded is false.
								_loadedFileData = reader.ReadToEnd();

								// System values are read first so the pot size and unit from the
								// file decide the maximum before the channel values are read in.
								_viewModel.SystemParameterModel.ReadParameterFile(SystemParameter, _loadedFileData);
								// Only the dialog copy's maximum is set here; the view model's
								// maximum is left as it was.
								switch (SystemParameter.SolderPotSizeParam)
								{
									case "50":
									case "PLT":
										if (SystemParameter.TempUnit == TempUnit.Celsius)
										{
											ChannelParameter.SettingTempMax = 530;
										}
										else
										{
											ChannelParameter.SettingTempMax = 990;
										}
										break;
									case "75":
										if (SystemParameter.TempUnit == TempUnit.Celsius)
										{
											ChannelParameter.SettingTempMax = 500;
										}
										else
										{
											ChannelParameter.SettingTempMax = 940;
										}
										break;
									case "100":
										if (SystemParameter.TempUnit == TempUnit.Celsius)
										{
											ChannelParameter.SettingTempMax = 450;
										}
										else
										{
											ChannelParameter.SettingTempMax = 850;
										}
										break;
								}
								// The channel values are read last, after SettingTempMax matches
								// the loaded pot size.
								_viewModel.ChannelParameterModel.ReadParameterFile(ChannelParameter, _loadedFileData);
							}
							catch (Exception)
							{
								// A parse failure discards the partly read values by copying the
								// view model's values back, and that also restores SettingTempMax.
								_viewModel.ChannelParameterModel.ShowParameterErrorDialog(this);
								SetParameters(
									_viewModel.SystemParameterModel,
									_viewModel.ChannelParameterModel,
									_viewModel.StatusModel);
								return;
								
							}
						}
					}
					catch (Exception)
					{
						// Catches failures from opening the file as well as from the reads.
						_viewModel.ChannelParameterModel.ShowParameterErrorDialog(this);
						SetParameters(
							_viewModel.SystemParameterModel,
							_viewModel.ChannelParameterModel,
							_viewModel.StatusModel);
						return;
						
					}
					// Example: with the resource title T and the file "a.csv", the title becomes
					// "T a.csv". Tracking starts only after this point.
					this.Title = this.Title + " " + Path.GetFileName(dialog.FileName);
					_isFileLoaded = true;
				}
			}
		}

		/// <summary>
		/// Writes the working copies to a new file. It refuses existing files and reopens the
		/// dialog until the write succeeds or the user cancels.
		/// </summary>
		private void ButtonSave_Click(object sender, RoutedEventArgs e)
		{
			using (var dialog = new CommonSaveFileDialog(this.Title))
			{
				string path = _viewModel.ApplicationSetting.ParameterFileLocation;

				// Only the suggested name; the user can change it.
				dialog.DefaultFileName = "FX-305-Parameter.csv";
				dialog.InitialDirectory = string.IsNullOrEmpty(path) ? "C:\\" : path;
				// The library's overwrite prompt is off because the loop below rejects any
				// existing file outright.
				dialog.OverwritePrompt = false; 

				// Each pass shows the dialog again, after either a rejected name or a failed
				// write.
				while (true)
				{
					if (dialog.ShowDialog(this) == CommonFileDialogResult.Ok)
					{
						//  Refuse to overwrite an existing file
						string selectFileName = dialog.FileName;
						// Lists the target folder and compares each full path with the chosen
						// path, ignoring case.
						string[] files = Directory.GetFiles(Path.GetDirectoryName(selectFileName));
						// isNewFile stays true when no file in the folder has the chosen path in any
						// letter case (the file system ignores it).
						bool isNewFile = true;

						foreach (string file in files)
						{
							if (string.Equals(selectFileName, file, StringComparison.OrdinalIgnoreCase))
							{
								isNewFile = false;
								break;
							}
						}
						// The save path uses the WriteParameterSaveFile delegates, not the
						// WriteParameterFile delegates used for change tracking. Saving leaves
						// _loadedFileData and the title marker as they are.
						if (isNewFile)
						{
							string fileData = GetFileDataFormat();
							fileData = _viewModel.SystemParameterModel.WriteParameterSaveFile.Invoke(SystemParameter, fileData);
							fileData = _viewModel.ChannelParameterModel.WriteParameterSaveFile.Invoke(ChannelParameter, fileData);
							// Write the file. When it cannot be written, the reason is shown and the
							// save dialog opens again.
							try
							{
								using (StreamWriter writer = new StreamWriter(dialog.FileName, false, Encoding.GetEncoding("UTF-8")))
								{
									writer.Write(fileData);
								}
							}
							catch (Exception ex)
							{
								MessageBox.Show(this, ex.Message, Properties.Resources.Save_Tittle);
								// The exception message is shown, and the loop reopens the dialog
								// so another name can be picked.
								continue;
							}
							return;
						}
						else
						{
							// The error dialog is shown, and the loop then asks again.
							_viewModel.ChannelParameterModel.ShowOverwriteErrorDialog(this);
						}
					}
					else
					{
						// Cancelling the save dialog ends the loop without writing anything.
						break;
					}
				}
			}
		}

		/// <summary>
		/// Values edited here and not yet sent are offered for sending before the dialog closes.
		/// </summary>
		private void ButtonClose_Click(object sender, RoutedEventArgs e)
		{
			// SaveDialog is shown only when the working copies differ from the view model. Because
			// of short-circuit evaluation, an unchanged dialog closes with no prompt.
			if (IsParametersChanged(_viewModel.SystemParameterModel, _viewModel.ChannelParameterModel, _viewModel.StatusModel)
				&& new SaveDialog { Owner = this }.ShowDialog() == true)
			{
				// Reuses the Confirm path, including its error checks and error dialogs.
				ButtonConfirm_Click(sender, e);
			}
			// Closes in every case, including when Confirm stopped on an error.
			Close();
		}

		/// <summary>
		/// Checks each typed chunk against _regexNumber. Example: "5" passes, but a lone "-" fails
		/// because at least one digit is required.
		/// </summary>
		private void TextLifeTimerMenuTimeSetting_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			if (!_regexNumber.IsMatch(e.Text))
			{
				//  Cancel the input if it is not a number
				e.Handled = true;
			}
		}

		/// <summary>
		/// A clipboard without text gives null from the as-cast, and the paste is cancelled. A
		/// pasted "-12" passes.
		/// </summary>
		private void TextLifeTimerMenuTimeSetting_Pasting(object sender, DataObjectPastingEventArgs e)
		{
			string text = e.DataObject.GetData(typeof(string)) as string;
			if ((text == null) || !_regexNumber.IsMatch(text))
			{
				//  Cancel processing if it is not a number
				e.CancelCommand();
			}
		}

		/// <summary>
		/// Reads PasswordLock from the working copy, so changing the lock combo box changes this
		/// filter at once. Example: under Lock, "-" is refused; under Unlock, it is accepted.
		/// </summary>
		private void TextLockMenuPasswordSetting_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			if (SystemParameter.PasswordLock != LockStatus.Unlock)
			{
				//  if "Partial" or "Lock", A-F  Enter only
				if (!_regexAlphabetAF.IsMatch(e.Text))
				{
					e.Handled = true;
				}
			}
			else
			{
				//  When "Unlock", A-F or bars are accepted
				bool isError = true;
				// Under Unlock, either pattern is enough, and both only check how the text starts.
				if (_regexAlphabetAF.IsMatch(e.Text))
				{
					isError = false;
				}
				else if (_regexBar.IsMatch(e.Text))
				{
					isError = false;
				}
				if (isError)
				{
					e.Handled = true;
				}
			}
		}
		/// <summary>
		/// The rules are the same as for typing, but they apply to the whole pasted text, and
		/// because the patterns only check the start, the rest of the text is not checked. Example:
		/// under Unlock, "-Q" is accepted through _regexBar.
		/// </summary>
		private void TextLockMenuPasswordSetting_Pasting(object sender, DataObjectPastingEventArgs e)
		{
			string text = e.DataObject.GetData(typeof(string)) as string;
			if (text == null) 
			{
				//Cancel processing
				e.CancelCommand();
				return;
			}
			// Example: under Partial or Lock, a pasted "ABZ" is accepted because it starts with A.
			if (SystemParameter.PasswordLock != LockStatus.Unlock)
			{
				//  if "Partial" or "Lock", A-F  Enter only
				if (!_regexAlphabetAF.IsMatch(text))
				{
					//  Cancel processing if it does not start with A to F
					e.CancelCommand();
				}
			}
			else
			{
				//  When "Unlock", A-F or bars are accepted
				bool isError = true;
				// The bar pattern is tried first here, the reverse of the typing handler's order.
				// Since either match accepts, the result is the same.
				if (_regexBar.IsMatch(text))
				{
					isError = false;
				}
				else if (_regexAlphabetAF.IsMatch(text))
				{
					isError = false;
				}
				if (isError)
				{
					//  Cancel processing if it starts with neither A to F nor a bar
					e.CancelCommand();
				}
			}
		}
		/// <summary>
		/// The five preset boxes and the offset box below use this same digit filter for typing and
		/// pasting.
		/// </summary>
		private void TextTempMenuSettingTempSetting_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			if (!_regexNumber.IsMatch(e.Text))
			{
				// Cancel if not a number.
				e.Handled = true;
			}
		}
		/// <summary>
		/// A null or non-numeric paste is cancelled before it reaches the box.
		/// </summary>
		private void TextTempMenuSettingTempSetting_Pasting(object sender, DataObjectPastingEventArgs e)
		{
			string text = e.DataObject.GetData(typeof(string)) as string;
			if ((text == null) || !_regexNumber.IsMatch(text))
			{
				// Cancel processing if the text is not a number.
				e.CancelCommand();
			}
		}
		/// <summary>
		/// The offset box uses the same pattern, so a typed minus sign is refused here as well,
		/// while a pasted one passes.
		/// </summary>
		private void TextTempMenuOffsetTempSetting_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			if (!_regexNumber.IsMatch(e.Text))
			{
				// Cancel if not a number.
				e.Handled = true;
			}
		}
		private void TextTempMenuOffsetTempSetting_Pasting(object sender, DataObjectPastingEventArgs e)
		{
			string text = e.DataObject.GetData(typeof(string)) as string;
			if ((text == null) || !_regexNumber.IsMatch(text))
			{
				// Cancel processing if the text is not a number.
				e.CancelCommand();
			}
		}
		private void TextTempMenuPreset1TempSetting_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			if (!_regexNumber.IsMatch(e.Text))
			{
				// Cancel if not a number.
				e.Handled = true;
			}
		}
		private void TextTempMenuPreset1TempSetting_Pasting(object sender, DataObjectPastingEventArgs e)
		{
			string text = e.DataObject.GetData(typeof(string)) as string;
			if ((text == null) || !_regexNumber.IsMatch(text))
			{
				// Cancel processing if the text is not a number.
				e.CancelCommand();
			}
		}
		private void TextTempMenuPreset2TempSetting_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			if (!_regexNumber.IsMatch(e.Text))
			{
				// Cancel if not a number.
				e.Handled = true;
			}
		}
		private void TextTempMenuPreset2TempSetting_Pasting(object sender, DataObjectPastingEventArgs e)
		{
			string text = e.DataObject.GetData(typeof(string)) as string;
			if ((text == null) || !_regexNumber.IsMatch(text))
			{
				// Cancel processing if the text is not a number.
				e.CancelCommand();
			}
		}
		private void TextTempMenuPreset3TempSetting_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			if (!_regexNumber.IsMatch(e.Text))
			{
				// Cancel if not a number.
				e.Handled = true;
			}
		}
		private void TextTempMenuPreset3TempSetting_Pasting(object sender, DataObjectPastingEventArgs e)
		{
			string text = e.DataObject.GetData(typeof(string)) as string;
			if ((text == null) || !_regexNumber.IsMatch(text))
			{
				// Cancel processing if the text is not a number.
				e.CancelCommand();
			}
		}
		private void TextTempMenuPreset4TempSetting_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			if (!_regexNumber.IsMatch(e.Text))
			{
				// Cancel if not a number.
				e.Handled = true;
			}
		}
		private void TextTempMenuPreset4TempSetting_Pasting(object sender, DataObjectPastingEventArgs e)
		{
			string text = e.DataObject.GetData(typeof(string)) as string;
			if ((text == null) || !_regexNumber.IsMatch(text))
			{
				// Cancel processing if the text is not a number.
				e.CancelCommand();
			}
		}
		private void TextTempMenuPreset5TempSetting_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			if (!_regexNumber.IsMatch(e.Text))
			{
				// Cancel if not a number.
				e.Handled = true;
			}
		}
		private void TextTempMenuPreset5TempSetting_Pasting(object sender, DataObjectPastingEventArgs e)
		{
			string text = e.DataObject.GetData(typeof(string)) as string;
			if ((text == null) || !_regexNumber.IsMatch(text))
			{
				// Cancel processing if the text is not a number.
				e.CancelCommand();
			}
		}
		/// <summary>
		/// The check runs per typed chunk. A paste passes only if all of its characters are
		/// printable ASCII.
		/// </summary>
		private void TextStationIdSetting_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			//  Only ASCII character codes can be entered
			if (!_regexAscii.IsMatch(e.Text))
			{
				// Example: "é" is refused, while a space or "~" passes.
				e.Handled = true;
			}
		}
		/// <summary>
		/// A null or non-ASCII paste is cancelled, so the Id text can only hold characters from
		/// space to tilde.
		/// </summary>
		private void TextStationIdSetting_Pasting(object sender, DataObjectPastingEventArgs e)
		{
			//  Cancel if a character is not ASCII.
			string text = e.DataObject.GetData(typeof(string)) as string;
			if ((text == null) || !_regexAscii.IsMatch(text))
			{
				e.CancelCommand();
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		
		/// <summary>
		/// Refuses the Space key for each box wired to this handler, before any text-input filter
		/// runs.
		/// </summary>
		private void SettingTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Space)
			{
				e.Handled = true;
			}
		}
		/// <summary>
		/// When the box is emptied, it is set to "0" with the text selected. Example: after
		/// deleting "120", the box shows a selected "0", and typing 5 gives "5", not "05".
		/// </summary>
		private void TextLifeTimerMenuTimeSetting_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Return 0 if the setting value is empty
			if (textLifeTimerMenuTimeSetting.Text == "")
			{
				// Setting Text raises TextChanged again, but the box is no longer empty, so the
				// handler does not loop.
				textLifeTimerMenuTimeSetting.Text = "0";
				// Selecting the "0" means the next keystroke replaces it.
				textLifeTimerMenuTimeSetting.SelectAll();
			}
		}
		private void TextTempMenuSettingTempSetting_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Return 0 if the setting value is empty
			if (textTempMenuSettingTempSetting.Text == "")
			{
				textTempMenuSettingTempSetting.Text = "0";
				textTempMenuSettingTempSetting.SelectAll();
			}
		}
		private void TextTempMenuOffsetTempSetting_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Return 0 if the setting value is empty
			if (textTempMenuOffsetTempSetting.Text == "")
			{
				textTempMenuOffsetTempSetting.Text = "0";
				textTempMenuOffsetTempSetting.SelectAll();
			}
		}
		private void TextTempMenuPreset1TempSetting_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Return 0 if the setting value is empty
			if (textTempMenuPreset1TempSetting.Text == "")
			{
				textTempMenuPreset1TempSetting.Text = "0";
				textTempMenuPreset1TempSetting.SelectAll();
			}
		}
		private void TextTempMenuPreset2TempSetting_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Return 0 if the setting value is empty
			if (textTempMenuPreset2TempSetting.Text == "")
			{
				textTempMenuPreset2TempSetting.Text = "0";
				textTempMenuPreset2TempSetting.SelectAll();
			}
		}
		private void TextTempMenuPreset3TempSetting_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Return 0 if the setting value is empty
			if (textTempMenuPreset3TempSetting.Text == "")
			{
				textTempMenuPreset3TempSetting.Text = "0";
				textTempMenuPreset3TempSetting.SelectAll();
			}
		}
		private void TextTempMenuPreset4TempSetting_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Return 0 if the setting value is empty
			if (textTempMenuPreset4TempSetting.Text == "")
			{
				textTempMenuPreset4TempSetting.Text = "0";
				textTempMenuPreset4TempSetting.SelectAll();
			}
		}
		private void TextTempMenuPreset5TempSetting_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Return 0 if the setting value is empty
			if (textTempMenuPreset5TempSetting.Text == "")
			{
				textTempMenuPreset5TempSetting.Text = "0";
				textTempMenuPreset5TempSetting.SelectAll();
			}
		}

		//  Operate a button "Press and hold" to increase / decrease the value

		private void LifeTimerMenuTimeUp_Downed(object sender, MouseButtonEventArgs e)
		{
			// The first press rounds up to the next multiple of ten. Example: 123 becomes 123 - 3
			// + 10 = 130, and 120 becomes 130.
			if (SystemParameter.LifeTimerTime < SystemParameter.LifeTimerTimeMax)
			{
				//  Adjust numbers to units of ten
				if (SystemParameter.LifeTimerTime % 10 == 0)
					SystemParameter.LifeTimerTime += 10;
				else
					SystemParameter.LifeTimerTime = SystemParameter.LifeTimerTime - (SystemParameter.LifeTimerTime % 10) + 10;
			}
			//  Keep the button pressed to repeat the increment
			continuousClick.Value_Increment += LifeTimerMenuTimeIncrement;
			// Starts repeating at the low speed; each tick calls LifeTimerMenuTimeIncrement until
			// the button is released.
			continuousClick.Start_IncrementTimerLowSpeed();
		}
		/// <summary>
		/// The timer is stopped before the method is removed, so no further tick reaches it.
		/// </summary>
		private void LifeTimerMenuTimeUp_Upped(object sender, MouseButtonEventArgs e)
		{
			continuousClick.Stop_Increment();
			continuousClick.Value_Increment -= LifeTimerMenuTimeIncrement;
		}
		/// <summary>
		/// A timer tick adds 10 while the value is below the maximum.
		/// </summary>
		private void LifeTimerMenuTimeIncrement(object sender, EventArgs e)
		{
			if (SystemParameter.LifeTimerTime < SystemParameter.LifeTimerTimeMax)
				SystemParameter.LifeTimerTime += 10;
		}

		private void LifeTimerMenuTimeDown_Downed(object sender, MouseButtonEventArgs e)
		{
			// The first press rounds down to a multiple of ten. Example: 123 becomes 120, and 120
			// becomes 110.
			if (SystemParameter.LifeTimerTime > SystemParameter.LifeTimerTimeMin)
			{
				//  Adjust numbers to units of ten
				if (SystemParameter.LifeTimerTime % 10 == 0)
					SystemParameter.LifeTimerTime -= 10;
				else
					SystemParameter.LifeTimerTime -= (SystemParameter.LifeTimerTime % 10);
			}
			// Repeats the decrement while the button is held, the mirror of the increment path.
			continuousClick.Value_Decrement += LifeTimerMenuTimeDecrement;
			continuousClick.Start_DecrementTimerLowSpeed();
		}
		private void LifeTimerMenuTimeDown_Upped(object sender, MouseButtonEventArgs e)
		{
			continuousClick.Stop_Decrement();
			continuousClick.Value_Decrement -= LifeTimerMenuTimeDecrement;
		}
		/// <summary>
		/// A timer tick subtracts 10 while the value is above the minimum.
		/// </summary>
		private void LifeTimerMenuTimeDecrement(object sender, EventArgs e)
		{
			if (SystemParameter.LifeTimerTime > SystemParameter.LifeTimerTimeMin)
				SystemParameter.LifeTimerTime -= 10;
		}


		/// <summary>
		/// Steps SettingTemp by 1 within SettingTempMin and SettingTempMax. A lower maximum set by
		/// a pot-size change stops the increment there.
		/// </summary>
		private void SetTempUp_Downed(object sender, MouseButtonEventArgs e)
		{
			if (ChannelParameter.SettingTemp < ChannelParameter.SettingTempMax)
			{
				ChannelParameter.SettingTemp++;
			}
			// The same press-and-hold pattern as the life timer: one step now, then repeated steps
			// until Upped.
			continuousClick.Value_Increment += SetTempIncrement;
			continuousClick.Start_IncrementTimerLowSpeed();
		}
		/// <summary>
		/// Each Upped handler removes the method its Downed handler added, so the shared
		/// ContinuousClick does not keep calling stale step methods.
		/// </summary>
		private void SetTempUp_Upped(object sender, MouseButtonEventArgs e)
		{
			continuousClick.Stop_Increment();
			continuousClick.Value_Increment -= SetTempIncrement;
		}
		private void SetTempIncrement(object sender, EventArgs e)
		{
			if (ChannelParameter.SettingTemp < ChannelParameter.SettingTempMax)
			{
				ChannelParameter.SettingTemp++;
			}
		}
		/// <summary>
		/// Decrements stop at SettingTempMin.
		/// </summary>
		private void SetTempDown_Downed(object sender, MouseButtonEventArgs e)
		{
			if (ChannelParameter.SettingTemp > ChannelParameter.SettingTempMin)
			{
				ChannelParameter.SettingTemp--;
			}
			continuousClick.Value_Decrement += SetTempDecrement;
			continuousClick.Start_DecrementTimerLowSpeed();
		}
		private void SetTempDown_Upped(object sender, MouseButtonEventArgs e)
		{
			continuousClick.Stop_Decrement();
			continuousClick.Value_Decrement -= SetTempDecrement;
		}
		private void SetTempDecrement(object sender, EventArgs e)
		{
			if (ChannelParameter.SettingTemp > ChannelParameter.SettingTempMin)
			{
				ChannelParameter.SettingTemp--;
			}
		}
		/// <summary>
		/// The offset steps by 1 within TempOffsetMin and TempOffsetMax.
		/// </summary>
		private void OffsetTempUp_Downed(object sender, MouseButtonEventArgs e)
		{
			if (ChannelParameter.TempOffset < ChannelParameter.TempOffsetMax)
			{
				ChannelParameter.TempOffset++;
			}
			continuousClick.Value_Increment += OffsetIncrement;
			continuousClick.Start_IncrementTimerLowSpeed();
		}
		private void OffsetTempUp_Upped(object sender, MouseButtonEventArgs e)
		{
			continuousClick.Stop_Increment();
			continuousClick.Value_Increment -= OffsetIncrement;
		}
		private void OffsetIncrement(object sender, EventArgs e)
		{
			if (ChannelParameter.TempOffset < ChannelParameter.TempOffsetMax)
			{
				ChannelParameter.TempOffset++;
			}
		}
		private void OffsetTempDown_Downed(object sender, MouseButtonEventArgs e)
		{
			if (ChannelParameter.TempOffset > ChannelParameter.TempOffsetMin)
			{
				ChannelParameter.TempOffset--;
			}
			continuousClick.Value_Decrement += OffsetDecrement;
			continuousClick.Start_DecrementTimerLowSpeed();
		}
		private void OffsetTempDown_Upped(object sender, MouseButtonEventArgs e)
		{
			continuousClick.Stop_Decrement();
			continuousClick.Value_Decrement -= OffsetDecrement;
		}
		private void OffsetDecrement(object sender, EventArgs e)
		{
			if (ChannelParameter.TempOffset > ChannelParameter.TempOffsetMin)
			{
				ChannelParameter.TempOffset--;
			}
		}
		/// <summary>
		/// The presets step by 1 within PresetTempMin and PresetTempMax, which are separate from
		/// the setting-temperature limits that Check_OprPresetTempRange applies.
		/// </summary>
		private void Preset1TempUp_Downed(object sender, MouseButtonEventArgs e)
		{
			if (ChannelParameter.Preset1 < ChannelParameter.PresetTempMax)
			{
				ChannelParameter.Preset1++;
			}
			continuousClick.Value_Increment += Preset1Increment;
			continuousClick.Start_IncrementTimerLowSpeed();
		}
		private void Preset1TempUp_Upped(object sender, MouseButtonEventArgs e)
		{
			continuousClick.Stop_Increment();
			continuousClick.Value_Increment -= Preset1Increment;
		}
		private void Preset1Increment(object sender, EventArgs e)
		{
			if (ChannelParameter.Preset1 < ChannelParameter.PresetTempMax)
			{
				ChannelParameter.Preset1++;
			}
		}
		private void Preset1TempDown_Downed(object sender, MouseButtonEventArgs e)
		{
			if (ChannelParameter.Preset1 > ChannelParameter.PresetTempMin)
			{
				ChannelParameter.Preset1--;
			}
			continuousClick.Value_Decrement += Preset1Decrement;
			continuousClick.Start_DecrementTimerLowSpeed();
		}
		private void Preset1TempDown_Upped(object sender, MouseButtonEventArgs e)
		{
			continuousClick.Stop_Decrement();
			continuousClick.Value_Decrement -= Preset1Decrement;
		}
		private void Preset1Decrement(object sender, EventArgs e)
		{
			if (ChannelParameter.Preset1 > ChannelParameter.PresetTempMin)
			{
				ChannelParameter.Preset1--;
			}
		}
		private void Preset2TempUp_Downed(object sender, MouseButtonEventArgs e)
		{
			if (ChannelParameter.Preset2 < ChannelParameter.PresetTempMax)
			{
				ChannelParameter.Preset2++;
			}
			continuousClick.Value_Increment += Preset2Increment;
			continuousClick.Start_IncrementTimerLowSpeed();
		}
		private void Preset2TempUp_Upped(object sender, MouseButtonEventArgs e)
		{
			continuousClick.Stop_Increment();
			continuousClick.Value_Increment -= Preset2Increment;
		}
		private void Preset2Increment(object sender, EventArgs e)
		{
			if (ChannelParameter.Preset2 < ChannelParameter.PresetTempMax)
			{
				ChannelParameter.Preset2++;
			}
		}
		private void Preset2TempDown_Downed(object sender, MouseButtonEventArgs e)
		{
			if (ChannelParameter.Preset2 > ChannelParameter.PresetTempMin)
			{
				ChannelParameter.Preset2--;
			}
			continuousClick.Value_Decrement += Preset2Decrement;
			continuousClick.Start_DecrementTimerLowSpeed();
		}
		private void Preset2TempDown_Upped(object sender, MouseButtonEventArgs e)
		{
			continuousClick.Stop_Decrement();
			continuousClick.Value_Decrement -= Preset2Decrement;
		}
		private void Preset2Decrement(object sender, EventArgs e)
		{
			if (ChannelParameter.Preset2 > ChannelParameter.PresetTempMin)
			{
				ChannelParameter.Preset2--;
			}
		}
		private void Preset3TempUp_Downed(object sender, MouseButtonEventArgs e)
		{
			if (ChannelParameter.Preset3 < ChannelParameter.PresetTempMax)
			{
				ChannelParameter.Preset3++;
			}
			continuousClick.Value_Increment += Preset3Increment;
			continuousClick.Start_IncrementTimerLowSpeed();
		}
		private void Preset3TempUp_Upped(object sender, MouseButtonEventArgs e)
		{
			continuousClick.Stop_Increment();
			continuousClick.Value_Increment -= Preset3Increment;
		}
		private void Preset3Increment(object sender, EventArgs e)
		{
			if (ChannelParameter.Preset3 < ChannelParameter.PresetTempMax)
			{
				ChannelParameter.Preset3++;
			}
		}
		private void Preset3TempDown_Downed(object sender, MouseButtonEventArgs e)
		{
			if (ChannelParameter.Preset3 > ChannelParameter.PresetTempMin)
			{
				ChannelParameter.Preset3--;
			}
			continuousClick.Value_Decrement += Preset3Decrement;
			continuousClick.Start_DecrementTimerLowSpeed();
		}
		private void Preset3TempDown_Upped(object sender, MouseButtonEventArgs e)
		{
			continuousClick.Stop_Decrement();
			continuousClick.Value_Decrement -= Preset3Decrement;
		}
		private void Preset3Decrement(object sender, EventArgs e)
		{
			if (ChannelParameter.Preset3 > ChannelParameter.PresetTempMin)
			{
				ChannelParameter.Preset3--;
			}
		}
		private void Preset4TempUp_Downed(object sender, MouseButtonEventArgs e)
		{
			if (ChannelParameter.Preset4 < ChannelParameter.PresetTempMax)
			{
				ChannelParameter.Preset4++;
			}
			continuousClick.Value_Increment += Preset4Increment;
			continuousClick.Start_IncrementTimerLowSpeed();
		}
		private void Preset4TempUp_Upped(object sender, MouseButtonEventArgs e)
		{
			continuousClick.Stop_Increment();
			continuousClick.Value_Increment -= Preset4Increment;
		}
		private void Preset4Increment(object sender, EventArgs e)
		{
			if (ChannelParameter.Preset4 < ChannelParameter.PresetTempMax)
			{
				ChannelParameter.Preset4++;
			}
		}
		private void Preset4TempDown_Downed(object sender, MouseButtonEventArgs e)
		{
			if (ChannelParameter.Preset4 > ChannelParameter.PresetTempMin)
			{
				ChannelParameter.Preset4--;
			}
			continuousClick.Value_Decrement += Preset4Decrement;
			continuousClick.Start_DecrementTimerLowSpeed();
		}
		private void Preset4TempDown_Upped(object sender, MouseButtonEventArgs e)
		{
			continuousClick.Stop_Decrement();
			continuousClick.Value_Decrement -= Preset4Decrement;
		}
		private void Preset4Decrement(object sender, EventArgs e)
		{
			if (ChannelParameter.Preset4 > ChannelParameter.PresetTempMin)
			{
				ChannelParameter.Preset4--;
			}
		}
		private void Preset5TempUp_Downed(object sender, MouseButtonEventArgs e)
		{
			if (ChannelParameter.Preset5 < ChannelParameter.PresetTempMax)
			{
				ChannelParameter.Preset5++;
			}
			continuousClick.Value_Increment += Preset5Increment;
			continuousClick.Start_IncrementTimerLowSpeed();
		}
		private void Preset5TempUp_Upped(object sender, MouseButtonEventArgs e)
		{
			continuousClick.Stop_Increment();
			continuousClick.Value_Increment -= Preset5Increment;
		}
		private void Preset5Increment(object sender, EventArgs e)
		{
			if (ChannelParameter.Preset5 < ChannelParameter.PresetTempMax)
			{
				ChannelParameter.Preset5++;
			}
		}
		private void Preset5TempDown_Downed(object sender, MouseButtonEventArgs e)
		{
			if (ChannelParameter.Preset5 > ChannelParameter.PresetTempMin)
			{
				ChannelParameter.Preset5--;
			}
			continuousClick.Value_Decrement += Preset5Decrement;
			continuousClick.Start_DecrementTimerLowSpeed();
		}
		private void Preset5TempDown_Upped(object sender, MouseButtonEventArgs e)
		{
			continuousClick.Stop_Decrement();
			continuousClick.Value_Decrement -= Preset5Decrement;
		}
		private void Preset5Decrement(object sender, EventArgs e)
		{
			if (ChannelParameter.Preset5 > ChannelParameter.PresetTempMin)
			{
				ChannelParameter.Preset5--;
			}
		}

		/// <summary>
		/// Reads from the view model, which still holds the values from before SetChannelParameter.
		/// An OperatePreset outside 1 to 5 leaves preset_temp at 0.
		/// </summary>
		private void Copy_PresetOrg(out int opr_preset_num, out int preset_temp)
		{
			//Remember the operational preset number 
			opr_preset_num = _viewModel.ChannelParameterModel.OperatePreset;
			//Remember the temperature of operational preset
			preset_temp = 0;
			// Example: with OperatePreset 2 and the view model's Preset2 at 350, the outputs are 2
			// and 350.
			switch (opr_preset_num)
			{
				case 1:
					preset_temp = _viewModel.ChannelParameterModel.Preset1;
					break;
				case 2:
					preset_temp = _viewModel.ChannelParameterModel.Preset2;
					break;
				case 3:
					preset_temp = _viewModel.ChannelParameterModel.Preset3;
					break;
				case 4:
					preset_temp = _viewModel.ChannelParameterModel.Preset4;
					break;
				case 5:
					preset_temp = _viewModel.ChannelParameterModel.Preset5;
					break;
			}
			return;
		}

		/// <summary>
		/// After sending, if the operating preset's temperature differs from the captured one, its
		/// new value is written into the setting temperature box. Example: operating preset 2 goes
		/// from 350 to 360, and the box shows "360".
		/// </summary>
		private void Check_OperatingPresetTempChanged(int opr_preset_num, int preset_temp)
		{
			// An operating preset of 0 or above 5 matches no case, and the box is left unchanged.
			switch (opr_preset_num)
			{
				case 1:
					if (ChannelParameter.Preset1 != preset_temp)
					{
						textTempMenuSettingTempSetting.Text = ChannelParameter.Preset1.ToString();
					}
					break;
				case 2:
					if (ChannelParameter.Preset2 != preset_temp)
					{
						textTempMenuSettingTempSetting.Text = ChannelParameter.Preset2.ToString();
					}
					break;
				case 3:
					if (ChannelParameter.Preset3 != preset_temp)
					{
						textTempMenuSettingTempSetting.Text = ChannelParameter.Preset3.ToString();
					}
					break;
				case 4:
					if (ChannelParameter.Preset4 != preset_temp)
					{
						textTempMenuSettingTempSetting.Text = ChannelParameter.Preset4.ToString();
					}
					break;
				case 5:
					if (ChannelParameter.Preset5 != preset_temp)
					{
						textTempMenuSettingTempSetting.Text = ChannelParameter.Preset5.ToString();
					}
					break;
			}
			return;
		}

		//  Range check of operational preset temperature
		private bool Check_OprPresetTempRange()
		{
			// 0 is accepted without a range check, since no preset's value is involved.
			if (ChannelParameter.OperatePreset == 0)
				return true;

			// The operating preset is checked against SettingTempMin and SettingTempMax, not
			// against the preset limits. Example: with a maximum of 450 and operating preset 3 at
			// 480, this returns false and Confirm sends no channel values. Values above 5 fall
			// through and pass.
			switch (ChannelParameter.OperatePreset)
			{
				case 1:
					if (ChannelParameter.Preset1 > ChannelParameter.SettingTempMax ||
						ChannelParameter.Preset1 < ChannelParameter.SettingTempMin)
						return false;
					break;
				case 2:
					if (ChannelParameter.Preset2 > ChannelParameter.SettingTempMax ||
						ChannelParameter.Preset2 < ChannelParameter.SettingTempMin)
						return false;
					break;
				case 3:
					if (ChannelParameter.Preset3 > ChannelParameter.SettingTempMax ||
						ChannelParameter.Preset3 < ChannelParameter.SettingTempMin)
						return false;
					break;
				case 4:
					if (ChannelParameter.Preset4 > ChannelParameter.SettingTempMax ||
						ChannelParameter.Preset4 < ChannelParameter.SettingTempMin)
						return false;
					break;
				case 5:
					if (ChannelParameter.Preset5 > ChannelParameter.SettingTempMax ||
						ChannelParameter.Preset5 < ChannelParameter.SettingTempMin)
						return false;
					break;
			}

			return true;
		}

	}
}
