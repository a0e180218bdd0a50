/*
 * Holds one set of station system parameters as bindable properties and checks some of them as
 * they are assigned. The LifeTimerTime setter recomputes HasLifeTimerTimeError against the 10 to
 * 9990 range, the PasswordLock setter drives IsPartialLockEnabled, and the Password setter
 * recomputes HasPasswordError and IsPasswordSet, which depends on PasswordLock being current.
 * Clone builds its copy through the same setters, so these derived flags are recomputed in the
 * copy. Sending, file reading and file writing are left to delegate properties that other code
 * assigns, and SetSystemParameterCommand forwards its command parameter to SetSystemParameter.
 */
using FX305_DeviceCommunication.CodeDefinitions;
using FX305_DeviceCommunication.Helper;
using FX305_DeviceCommunication.Interface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace FX305_SolderingStationApp.Models
{
    public class SystemParameterModel : INotifyPropertyChanged, ISystemParameter
    {
        private SolderType _solderTypeParam;
        private string _solderPotSizeParam;
        private bool _isLifeTimerEnabled;
        private int _lifeTimerTime;
        private bool _isShutOffTimerEnabled;
        private string _shutoffTimerTime;
        private bool _isReadyAlarmEnabled;
        private LockStatus _passwordLock;
        private bool _offsetLockOnPartialLock;
        private bool _presetSelectLockOnPartialLock;
        private bool _tempSetLockOnPartialLock;
        private string _password;
        private TempUnit _tempUnit;
        /// <summary>
        /// Matches any string that starts with three hyphens, so ---- matches too; it is used only
        /// in the Password setter.
        /// </summary>
        private readonly Regex _regexBar = new Regex("^-{3}");
        /// <summary>
        /// Matches a string whose first three characters are uppercase A to F; it is anchored only
        /// at the start, so ABCD and ABC1 match, while abc does not.
        /// </summary>
        private readonly Regex _regexAlphabetAF = new Regex("^[A-F]{3}");
        private ICommand setSystemParameter;
        private bool _isPartialLockEnabled;
        private bool _isParameterSettingDialogEnabled;

        #region public properties

        public SolderType SolderTypeParam
        {
            get
            {
                return _solderTypeParam;
            }
            set
            {
                _solderTypeParam = value;
                OnPropertyChanged("SolderTypeParam");
            }
        }

        public string SolderPotSizeParam
        {
            get
            {
                return _solderPotSizeParam;
            }
            set
            {
                _solderPotSizeParam = value;
                OnPropertyChanged("SolderPotSizeParam");
            }
        }

        public bool IsLifeTimerEnabled
        {
            get
            {
                return _isLifeTimerEnabled;
            }
            set
            {
                _isLifeTimerEnabled = value;
                OnPropertyChanged("IsLifeTimerEnabled");
            }
        }

        /// <summary>
        /// Within this class it is written only by the LifeTimerTime setter; as an auto-property it
        /// raises no PropertyChanged of its own.
        /// </summary>
        public bool HasLifeTimerTimeError { get; set; }

        public int LifeTimerTime
        {
            get
            {
                return _lifeTimerTime;
            }
            set
            {
                _lifeTimerTime = value;
                // Out of range when below LifeTimerTimeMin or above LifeTimerTimeMax, with both
                // bounds inclusive: 10 and 9990 are valid, while 9 and 9991 set the error. The
                // value is stored even when it is out of range.
                HasLifeTimerTimeError = (value >= LifeTimerTimeMin && value <= LifeTimerTimeMax) ? false : true;
                OnPropertyChanged("LifeTimerTime");
            }
        }

        public bool IsShutOffTimerEnabled
        {
            get
            {
                return _isShutOffTimerEnabled;
            }
            set
            {
                _isShutOffTimerEnabled = value;
                OnPropertyChanged("IsShutOffTimerEnabled");
            }
        }

        public string ShutOffTimerTime
        {
            get
            {
                return _shutoffTimerTime;
            }
            set
            {
                _shutoffTimerTime = value;
                OnPropertyChanged("ShutOffTimerTime");
            }
        }

        public bool IsReadyAlarmEnabled
        {
            get
            {
                return _isReadyAlarmEnabled;
            }
            set
            {
                _isReadyAlarmEnabled = value;
                OnPropertyChanged("IsReadyAlarmEnabled");
            }
        }

        public LockStatus PasswordLock
        {
            get
            {
                return _passwordLock;
            }
            set
            {
                _passwordLock = value;

                // Kept in step with the lock so the partial-lock options are enabled only for
                // LockStatus.Partial.
                IsPartialLockEnabled = (value == LockStatus.Partial) ? true : false;
                // The IsPartialLockEnabled notification goes out before the one for PasswordLock.
                OnPropertyChanged("PasswordLock");
            }
        }

        public bool IsPartialLockEnabled
        {
            get
            {
                return _isPartialLockEnabled;
            }
            set
            {
                _isPartialLockEnabled = value;
                OnPropertyChanged("IsPartialLockEnabled");
            }
        }

        public bool OffsetLockOnPartialLock
        {
            get
            {
                return _offsetLockOnPartialLock;
            }
            set
            {
                _offsetLockOnPartialLock = value;
                OnPropertyChanged("OffsetLockOnPartialLock");
            }
        }

        public bool PresetSelectLockOnPartialLock
        {
            get
            {
                return _presetSelectLockOnPartialLock;
            }
            set
            {
                _presetSelectLockOnPartialLock = value;
                OnPropertyChanged("PresetSelectLockOnPartialLock");
            }
        }

        public bool TempSetLockOnPartialLock
        {
            get
            {
                return _tempSetLockOnPartialLock;
            }
            set
            {
                _tempSetLockOnPartialLock = value;
                OnPropertyChanged("TempSetLockOnPartialLock");
            }
        }

        public bool IsPasswordSet { get; set; }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                // The checks run in order: null is accepted, then an A to F value, then a bar
                // value only while PasswordLock is Unlock. PasswordLock must therefore be assigned
                // before Password for the bar rule to see it.
                if (_password == null)
                {
                    HasPasswordError = false;
                }
                else if (_regexAlphabetAF.IsMatch(_password))
                {
                    HasPasswordError = false;
                }
                else if (_regexBar.IsMatch(_password) && PasswordLock == LockStatus.Unlock)
                {
                    HasPasswordError = false;
                }
                else
                {
                    // Example: ABC passes; --- passes only while PasswordLock is Unlock; 12, abc
                    // and the empty string fail, unlike null.
                    HasPasswordError = true;
                }
                // Only null, the empty string and exactly --- count as no password; ---- or any
                // other text counts as set, even when HasPasswordError is true.
                if (string.IsNullOrEmpty(_password) || _password.Equals("---"))
                    IsPasswordSet = false;
                else
                    IsPasswordSet = true;
                OnPropertyChanged("Password");
            }
        }

        /// <summary>
        /// The private setter means only the Password setter changes it, and it raises no
        /// notification.
        /// </summary>
        public bool HasPasswordError { get; private set; }

        public TempUnit TempUnit
        {
            get
            {
                return _tempUnit;
            }
            set
            {
                _tempUnit = value;
                OnPropertyChanged("TempUnit");
            }
        }

        public Action<ISystemParameter> SetSystemParameter { get; set; }

        public ICommand SetSystemParameterCommand
        {
            get
            {
                // Created on first read and reused afterwards; no CanExecuteHandler is set here.
                if (setSystemParameter == null)
                {
                    setSystemParameter = new DelegateCommand()
                    {
                        ExecuteHandler = OnSetSystemParameter
                    };
                }

                return setSystemParameter;
            }
        }

        /// <summary>
        /// Read on every access from OutPutParameterGetter.SystemParameter; this model keeps no
        /// field for it.
        /// </summary>
        public Dictionary<string, string> OutPutParameter
        {
            get
            {
                return OutPutParameterGetter.SystemParameter;
            }

        }

        /// <summary>
        /// Sends the system parameters handed in as the command parameter.
        /// </summary>
        private void OnSetSystemParameter(object obj)
        {
            // Sends the command parameter, which need not be this instance. The cast throws
            // InvalidCastException when the parameter is not an ISystemParameter, and
            // SetSystemParameter must be assigned before the command executes.
            SetSystemParameter((ISystemParameter)obj);
        }

        public Action<ISystemParameter> SetTempMode { get; set; }
        #endregion

        public SystemParameterModel Clone()
        {
            // The object initializer runs each public setter in the listed order, so LifeTimerTime
            // rechecks its range, PasswordLock sets IsPartialLockEnabled before Password is
            // validated against it, and HasPasswordError and IsPasswordSet are recomputed.
            // Delegate properties and IsParameterSettingDialogEnabled are not copied and keep
            // their defaults.
            return new SystemParameterModel()
            {
                LifeTimerTime = this._lifeTimerTime,
                IsLifeTimerEnabled = this._isLifeTimerEnabled,
                IsShutOffTimerEnabled = this._isShutOffTimerEnabled,
                ShutOffTimerTime = this._shutoffTimerTime,
                SolderTypeParam = this._solderTypeParam,
                SolderPotSizeParam = this._solderPotSizeParam,
                IsReadyAlarmEnabled = this._isReadyAlarmEnabled,
                PasswordLock = this._passwordLock,
                OffsetLockOnPartialLock = this._offsetLockOnPartialLock,
                PresetSelectLockOnPartialLock = this._presetSelectLockOnPartialLock,
                TempSetLockOnPartialLock = this._tempSetLockOnPartialLock,
                Password = this._password,
                TempUnit = this._tempUnit
            };
        }

        /// <summary>
        /// Inclusive bounds for LifeTimerTime. As get-only properties with initializers they are
        /// set during construction, before any object initializer assigns LifeTimerTime.
        /// </summary>
        public int LifeTimerTimeMin
        {
            get;
        } = 10;

        public int LifeTimerTimeMax
        {
            get;
        } = 9990;
        
        public bool IsParameterSettingDialogEnabled
        {
            get
            {
                return _isParameterSettingDialogEnabled;
            }
            set
            {
                _isParameterSettingDialogEnabled = value;
                OnPropertyChanged("IsParameterSettingDialogEnabled");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// File operations are supplied from outside; nothing in this class invokes
        /// ReadParameterFile or the two write delegates.
        /// </summary>
        public Action<ISystemParameter, string> ReadParameterFile { get; set; }
        public Func<ISystemParameter, string, string> WriteParameterFile { get; set; }
        public Func<ISystemParameter, string, string> WriteParameterSaveFile { get; set; }
    }
}
