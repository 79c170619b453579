/*
 * Holds the state of the one device the configurator is connected to: connection details,
 * identity, firmware and hardware data, keywords, feature sets and busy flags. Almost every field
 * is read and written through ReadWithLock and WriteWithLock, which share a single recursive
 * reader-writer lock. Three busy flags sit outside that lock and are switched with Interlocked
 * operations instead. Initialize, through Create, loads a DeviceInfo and the configuration context
 * in one write-locked step, and clears keywords and cached parameter responses only when the port
 * or IMEI differs from the stored one. Callers then read the properties, update the protocol
 * version and statuses, and ask IsDeviceBusy before starting new work.
 */
using System.Threading;
using Configurator.Base.Communication;
using Configurator.Base.Configuration;
using Configurator.Base.Device;
using Configurator.Device.Conventions;
using Configurator.Device.Enums;
using Configurator.Device.Status;
using Configurator.Device.Status.DeviceStatusMonitors;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Lls;
using Semver;

namespace Configurator.Device
{
    /// <summary>
    /// The instance is meant to be shared across threads: each property access takes its own lock,
    /// so reading two properties in a row is two separate snapshots, not one.
    /// </summary>
    public class CurrentDevice
    {
        #region Private Fields

        /// <summary>
        /// Recursion must stay enabled: Initialize holds the write lock while calling Create, which
        /// takes it again and then calls ResetPassword and SetPasswordSupport, which each take it
        /// once more. A non-recursive lock would throw LockRecursionException there.
        /// </summary>
        private readonly ReaderWriterLockSlim _readerWriterLock = new(LockRecursionPolicy.SupportsRecursion);

        // Platform independent state
        private string _port;
        private string _hardwareVersion;
        private string _fmType;
        private string _imei;
        private Version _configurationVersion;
        private SemVersion _firmwareVersion;
        private ConnectionType _connectionType;
        private bool _connected;
        private bool _isPasswordSupported;
        private bool _isRecoveryPasswordSupported;
        private string _keyword;
        private bool _hasRecoveryKeyword;
        private string _recoveryKeyword;
        private bool _isReadRecordsEnabled;
        private FwHwFeatures _fwHwFeatures;
        private TetraFeatures _tetraFeatures;
        private HardwareInformation _hardwareInformation;
        private int _specId;
        private bool _supportXimMinification;
        private bool _isInitialized;
        private bool _isConnecting;
        private bool _isBuildingEditorInformation;
        private bool _isFileOperationInProgress;
        /// <summary>
        /// Starts at 0.0 and goes back to 0.0 on every Initialize, until UpdateProtocolVersion
        /// stores what the device reports.
        /// </summary>
        private Version _protocolVersion = new(0, 0);
        private CommonDeviceStatus _commonDeviceStatus;
        /// <summary>
        /// Cleared by Create only when a different port or IMEI is loaded, so cached responses
        /// survive a reconnect of the same device on the same port.
        /// </summary>
        private Dictionary<string, string> _parameterResponses = new();
        private bool _configurationWasReset;
        private DeviceInfo _currentInfo;
        private Layout _layout;
        private List<DeviceStatusMonitor> _deviceStatusMonitors = new();
        private StatusProtocolFeatures _statusProtocolFeatures;
        private DeviceFamily _deviceFamily;
        private bool _isFirmwareBundleSupported;
        private string _firmwareRevision;
        private bool _lvcanIsPresent;

        // Separate thread-safe (interlocked)
        private int _statusUpdating = 0;
        /// <summary>
        /// Stored as 0 or 1 so that Interlocked can switch it; Create also writes 0 here directly
        /// while it holds the write lock.
        /// </summary>
        private int _firmwareUpdateInProgress = 0;
        private int _settingSoftwareDefinedPins = 0;

        /// <summary>
        /// Set back to null by Create on each Initialize, so pins read from an earlier device are
        /// never kept.
        /// </summary>
        private string[] _devicePins;

        #endregion

        #region Public Fields
        public string Port
        {
            get => ReadWithLock(() => _port);
            set => WriteWithLock(() => _port = value);
        }

        public string HardwareVersion
        {
            get => ReadWithLock(() => _hardwareVersion);
            set => WriteWithLock(() => _hardwareVersion = value);
        }

        /// <summary>
        /// Device type (AKA memory block structure version), for example "GD1_0".
        /// This is the official term for what was previously referred to as "Keyword", ABSOLUTELY EVERYWHERE. An unfortunate legacy was created.
        /// "Keyword" is now used in reference to what was previously referred to as a "Password" or the configuration lock.
        /// </summary>
        public string FmType
        {
            get => ReadWithLock(() => _fmType);
            set => WriteWithLock(() => _fmType = value);
        }

        public string Imei
        {
            get => ReadWithLock(() => _imei);
            set => WriteWithLock(() => _imei = value);
        }

        public Version ConfigurationVersion
        {
            get => ReadWithLock(() => _configurationVersion);
            private set => WriteWithLock(() => _configurationVersion = value);
        }
        public SemVersion FirmwareVersion
        {
            get => ReadWithLock(() => _firmwareVersion);
            private set => WriteWithLock(() => _firmwareVersion = value);
        }

        public ConnectionType ConnectionType
        {
            get => ReadWithLock(() => _connectionType);
            set => WriteWithLock(() => _connectionType = value);
        }

        public bool Connected
        {
            get => ReadWithLock(() => _connected);
            set => WriteWithLock(() => _connected = value);
        }

        /// <summary>
        /// Written by SetPasswordSupport during Create from the device's own report;
        /// RecoveryKeywordSupported depends on the value stored here.
        /// </summary>
        public bool KeywordSupported
        {
            get => ReadWithLock(() => _isPasswordSupported);
            internal set => WriteWithLock(() => _isPasswordSupported = value);
        }

        public string Keyword
        {
            get => ReadWithLock(() => _keyword);
            private set => WriteWithLock(() => _keyword = value);
        }

        public bool RecoveryKeywordSupported
        {
            get => ReadWithLock(() => _isRecoveryPasswordSupported);
            internal set => WriteWithLock(() => _isRecoveryPasswordSupported = value);
        }

        public bool HasRecoveryKeyword
        {
            get => ReadWithLock(() => _hasRecoveryKeyword);
            private set => WriteWithLock(() => _hasRecoveryKeyword = value);
        }

        public string RecoveryKeyword
        {
            get => ReadWithLock(() => _recoveryKeyword);
            private set => WriteWithLock(() => _recoveryKeyword = value);
        }

        public bool ReadRecordsEnabled
        {
            get => ReadWithLock(() => _isReadRecordsEnabled);
            private set => WriteWithLock(() => _isReadRecordsEnabled = value);
        }

        public FwHwFeatures FwHwFeatures
        {
            get => ReadWithLock(() => _fwHwFeatures);
            private set => WriteWithLock(() => _fwHwFeatures = value);
        }

        public TetraFeatures TetraFeatures
        {
            get => ReadWithLock(() => _tetraFeatures);
            private set => WriteWithLock(() => _tetraFeatures = value);
        }

        public HardwareInformation HardwareInfo
        {
            get => ReadWithLock(() => _hardwareInformation);
            private set => WriteWithLock(() => _hardwareInformation = value);
        }

        public int SpecId
        {
            get => ReadWithLock(() => _specId);
            private set => WriteWithLock(() => _specId = value);
        }

        public bool SupportXimMinification
        {
            get => ReadWithLock(() => _supportXimMinification);
            private set => WriteWithLock(() => _supportXimMinification = value);
        }

        /// <summary>
        /// Built on each read from the locked FirmwareVersion and FirmwareRevision properties, so
        /// the two parts are read under separate locks.
        /// </summary>
        public string FirmwareVersionString => DeviceInfo.FormatFirmwareVersionString(FirmwareVersion, FirmwareRevision);

        /// <summary>
        /// True only when LVCAN is present and the Tetra feature set has the vehicle
        /// make/model/year bit, for example LVCAN present but the bit missing gives false.
        /// </summary>
        public bool SupportsLvcanFileUpload => LvcanIsPresent && TetraFeatures.HasFeature(TetraFeatureBits.SupportsVehicleMakeModelYear);
        public LlsInformation Lls { get; }

        //Interlocked.CompareExchange is used instead of lock because it has ~10-40ns of elapsed time vs lock ~625ns

        public bool StatusUpdating
        {
            // A compare-and-exchange from 1 to 1 reads the flag atomically without changing it: if
            // the flag is 1 it is rewritten as 1, if it is 0 the comparand does not match and
            // nothing is written.
            get => Interlocked.CompareExchange(ref _statusUpdating, 1, 1) == 1;
            set
            {
                if (value)
                {
                    // Sets 1 only when the flag is 0; when it is already 1 the call leaves it
                    // alone, so setting true twice keeps the flag at 1.
                    Interlocked.CompareExchange(ref _statusUpdating, 1, 0);
                }
                else
                {
                    // Clears only when the flag is 1, so setting false on a cleared flag leaves it
                    // at 0.
                    Interlocked.CompareExchange(ref _statusUpdating, 0, 1);
                }
            }
        }

        public bool FirmwareUpdateInProgress
        {
            // Read the same way as StatusUpdating; Create forces this flag to 0, so a new
            // Initialize clears any update that was left marked as running.
            get => Interlocked.CompareExchange(ref _firmwareUpdateInProgress, 1, 1) == 1;
            set
            {
                if (value)
                {
                    Interlocked.CompareExchange(ref _firmwareUpdateInProgress, 1, 0);
                }
                else
                {
                    Interlocked.CompareExchange(ref _firmwareUpdateInProgress, 0, 1);
                }
            }
        }

        public bool SettingSoftwareDefinedPins
        {
            // Same atomic 0/1 pattern as the other two flags; IsDeviceBusy reports true while this
            // is set.
            get => Interlocked.CompareExchange(ref _settingSoftwareDefinedPins, 1, 1) == 1;
            set
            {
                if (value)
                {
                    Interlocked.CompareExchange(ref _settingSoftwareDefinedPins, 1, 0);
                }
                else
                {
                    Interlocked.CompareExchange(ref _settingSoftwareDefinedPins, 0, 1);
                }
            }
        }

        public bool Initialized
        {
            get => ReadWithLock(() => _isInitialized);
            set => WriteWithLock(() => _isInitialized = value);
        }

        public bool Connecting
        {
            get => ReadWithLock(() => _isConnecting);
            set => WriteWithLock(() => _isConnecting = value);
        }

        public bool IsBuildingEditorInfo
        {
            get => ReadWithLock(() => _isBuildingEditorInformation);
            set => WriteWithLock(() => _isBuildingEditorInformation = value);
        }

        public bool IsFileOperationInProgress
        {
            get => ReadWithLock(() => _isFileOperationInProgress);
            set => WriteWithLock(() => _isFileOperationInProgress = value);
        }

        public Version ProtocolVersion
        {
            get => ReadWithLock(() => _protocolVersion);
            set => WriteWithLock(() => _protocolVersion = value);
        }

        public CommonDeviceStatus CurrentStatuses
        {
            get => ReadWithLock(() => _commonDeviceStatus);
            set => WriteWithLock(() => _commonDeviceStatus = value);
        }

        // Stores response data for custom configuration parameter commands
        public Dictionary<string, string> ParameterResponses
        {
            get => ReadWithLock(() => _parameterResponses);
            set => WriteWithLock(() => _parameterResponses = value);
        }

        public bool ConfigurationWasReset
        {
            get => ReadWithLock(() => _configurationWasReset);
            set => WriteWithLock(() => _configurationWasReset = value);
        }

        public DeviceInfo CurrentInfo
        {
            get => ReadWithLock(() => _currentInfo);
            set => WriteWithLock(() => _currentInfo = value);
        }

        public Layout Layout
        {
            get => ReadWithLock(() => _layout);
            set => WriteWithLock(() => _layout = value);
        }

        public List<DeviceStatusMonitor> DeviceStatusMonitors
        {
            get => ReadWithLock(() => _deviceStatusMonitors);
            private set => WriteWithLock(() => _deviceStatusMonitors = value);
        }

        public StatusProtocolFeatures StatusProtocolFeatures
        {
            get => ReadWithLock(() => _statusProtocolFeatures);
            set => WriteWithLock(() => _statusProtocolFeatures = value);
        }

        public DeviceFamily DeviceFamily
        {
            get => ReadWithLock(() => _deviceFamily);
            private set => WriteWithLock(() => _deviceFamily = value);
        }

        public bool IsFirmwareBundleSupported
        {
            get => ReadWithLock(() => _isFirmwareBundleSupported);
            set => WriteWithLock(() => _isFirmwareBundleSupported = value);
        }

        public string[] DevicePins
        {
            get => ReadWithLock(() => _devicePins);
            set => WriteWithLock(() => _devicePins = value);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Defaults stand in until Initialize loads real data: every firmware/hardware feature
        /// starts enabled, and the other feature and hardware objects start empty. Create later
        /// replaces all three with the ones from DeviceInfo, while Lls stays the same instance for
        /// the object's whole life.
        /// </summary>
        public CurrentDevice()
        {
            _fwHwFeatures = new FwHwFeatures();
            _fwHwFeatures.EnableAll();
            _tetraFeatures = new TetraFeatures();
            _hardwareInformation = new HardwareInformation();
            Lls = new LlsInformation();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clears the primary and recovery keywords in one write-locked step, so no reader can see
        /// a keyword from one device next to a recovery keyword from another. Create calls it when
        /// the port or IMEI changes.
        /// </summary>
        public void ResetPassword()
        {
            _readerWriterLock.EnterWriteLock();
            _keyword = null;
            _recoveryKeyword = null;
            _hasRecoveryKeyword = false;
            _readerWriterLock.ExitWriteLock();
        }

        public void SetPrimaryPassword(string password)
        {
            WriteWithLock(() => _keyword = password);
        }

        /// <summary>
        /// An empty string is stored as the recovery keyword but HasRecoveryKeyword becomes false;
        /// for example "abc" gives true, while "" or null give false.
        /// </summary>
        public void SetRecoveryPassword(string password)
        {
            _readerWriterLock.EnterWriteLock();
            // The flag is set under the same lock as the value, so HasRecoveryKeyword always
            // matches the stored RecoveryKeyword.
            _hasRecoveryKeyword = !string.IsNullOrEmpty(password);
            _recoveryKeyword = password;
            _readerWriterLock.ExitWriteLock();
        }

        /// <summary>
        /// Sends the keyword to the setter for its type; only Primary and Recovery are handled.
        /// </summary>
        public void SetPassword(ConfigurationKeyType passwordType, string password)
        {
            switch (passwordType)
            {
                case ConfigurationKeyType.Primary:
                    SetPrimaryPassword(password);
                    break;
                case ConfigurationKeyType.Recovery:
                    SetRecoveryPassword(password);
                    break;
                default:
                    // Any other key type fails loudly and leaves both keywords unchanged.
                    throw new NotSupportedException($"{nameof(CurrentDevice)} class does not support setting password for type `{passwordType}`");
            }
        }

        /// <summary>
        /// True if any single busy flag is set. Each flag is read on its own, so the answer
        /// combines values taken at slightly different moments, and the checks stop at the first
        /// true one.
        /// </summary>
        public bool IsDeviceBusy()
        {
            return Connecting ||
                   FirmwareUpdateInProgress ||
                   IsBuildingEditorInfo ||
                   IsFileOperationInProgress ||
                   SettingSoftwareDefinedPins;
        }

        /// <summary>
        /// Loads a newly connected device. The write lock is held for the whole update, so readers
        /// see either the old device or the complete new one.
        /// </summary>
        public void Initialize(string portName, ConnectionType connectionType, DeviceInfo deviceInfo, CurrentConfigurationContext supportedConfiguration)
        {
            _readerWriterLock.EnterWriteLock();
            // Create runs first because it compares the incoming port and IMEI with the stored
            // ones before overwriting them.
            Create(portName, connectionType, deviceInfo, supportedConfiguration);

            // Protocol version, status features and monitors are reset on every Initialize, even
            // when the same device reconnects.
            _protocolVersion = new Version(0, 0);

            _statusProtocolFeatures = StatusProtocolFeatures.FileUploadByPathSupported;
            _deviceStatusMonitors = new List<DeviceStatusMonitor>();
            _isInitialized = true;
            _readerWriterLock.ExitWriteLock();
        }

        /// <summary>
        /// Takes bytes[0] as the major part and bytes[1] as the minor part; for example {2, 5}
        /// gives version 2.5.
        /// </summary>
        public void UpdateProtocolVersion(byte[] bytes)
        {
            try
            {
                ProtocolVersion = new Version(bytes[0], bytes[1]);
            }
            catch
            {
                // A null array, fewer than two bytes or any other failure falls back to 0.0, the
                // same value Initialize sets.
                ProtocolVersion = new Version(0, 0);
            }
        }

        /// <summary>
        /// Returns Unknown when not connected, when the stored statuses are not FT statuses, or
        /// when the cellular data is not FT cellular data with a modem version. Otherwise the modem
        /// version string is handed to ModemTypeParser.
        /// </summary>
        public ModemType TryGetDeviceModemType()
        {
            if (!Connected)
            {
                return ModemType.Unknown;
            }

            // The property pattern checks the type and that ModemVersion is non-null in one step,
            // so the parser is never given a null version.
            if (CurrentStatuses is FtDeviceStatus ftDeviceStatus && ftDeviceStatus.CellularInformation is FtCellularStatus { ModemVersion: not null } cellularStatus)
            {
                return ModemTypeParser.TryGetModemType(cellularStatus.ModemVersion);
            }

            return ModemType.Unknown;
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Copies everything from deviceInfo and the configuration context into the fields.
        /// deviceInfo is used directly, so it must not be null, while supportedConfiguration may be
        /// null.
        /// </summary>
        private void Create(string portName, ConnectionType connectionType, DeviceInfo deviceInfo, CurrentConfigurationContext supportedConfiguration)
        {
            _readerWriterLock.EnterWriteLock();
            // A change of either port or IMEI counts as a different device; for example the same
            // IMEI on another port still clears the keywords and cached responses.
            if (_port != portName || _imei != deviceInfo.Imei)
            {
                _configurationWasReset = false;
                _parameterResponses.Clear();
                // Called while this method already holds the write lock; the recursive lock lets
                // it take the lock again.
                ResetPassword();
            }
            _port = portName;
            _imei = deviceInfo.Imei;
            _hardwareVersion = deviceInfo.HwVersion;
            _firmwareVersion = deviceInfo.FirmwareVersion;
            _firmwareRevision = deviceInfo.FirmwareRevision;
            _configurationVersion = deviceInfo.ConfigurationVersion;
            // Without a configuration context the device type becomes an empty string and the
            // family its default value.
            _fmType = supportedConfiguration != null ? supportedConfiguration.FmType : string.Empty;
            _deviceFamily = supportedConfiguration?.DeviceFamily ?? default;
            _connectionType = connectionType;
            // Has to run after _deviceFamily is set, because the recovery keyword support is
            // worked out from that family.
            SetPasswordSupport(deviceInfo.KeywordSupported, _deviceFamily);
            _isReadRecordsEnabled = deviceInfo.ReadRecordsEnabled;
            _fwHwFeatures = deviceInfo.FwHwFeatures;
            _tetraFeatures = deviceInfo.TetraFeatures;
            _hardwareInformation = deviceInfo.HardwareInformation;
            _specId = deviceInfo.SpecId;
            _currentInfo = deviceInfo;
            _supportXimMinification = deviceInfo.SupportXimMinification;
            _lvcanIsPresent = deviceInfo.LvcanIsPresent;
            // Written directly instead of through the Interlocked setter, because the write lock
            // is already held here.
            _firmwareUpdateInProgress = 0;
            _devicePins = null;
            _readerWriterLock.ExitWriteLock();
        }

        /// <summary>
        /// Recovery keyword support is on only when keyword support is on and the family counts as
        /// the new platform; for example a supported keyword on an older family gives false.
        /// </summary>
        private void SetPasswordSupport(bool isPasswordSupported, DeviceFamily deviceFamily)
        {
            _readerWriterLock.EnterWriteLock();
            _isPasswordSupported = isPasswordSupported;
            _isRecoveryPasswordSupported = _isPasswordSupported && deviceFamily.IsNewPlatform();
            _readerWriterLock.ExitWriteLock();
        }

        /// <summary>
        /// Returns null when no IMEI is known, so a device that was never initialized or that
        /// reported an empty IMEI is not offered as available.
        /// </summary>
        public AvailableDevice AsAvailableDevice()
        {
            return string.IsNullOrEmpty(Imei) ? null : new AvailableDevice(
                Port,
                HardwareVersion,
                ConnectionType,
                Imei)
            {
                FmType = FmType,
                SpecId = SpecId,
                DeviceFamily = DeviceFamily,
            };
        }

        #endregion

        #region Private Methods

        private string FirmwareRevision
        {
            get => ReadWithLock(() => _firmwareRevision);
            set => WriteWithLock(() => _firmwareRevision = value);
        }

        private bool LvcanIsPresent
        {
            get => ReadWithLock(() => _lvcanIsPresent);
            set => WriteWithLock(() => _lvcanIsPresent = value);
        }

        /// <summary>
        /// The getter runs while the read lock is held, so the field is read in full. For reference
        /// types the stored object itself is returned, and the lock covers only that read.
        /// </summary>
        private T ReadWithLock<T>(Func<T> getter)
        {
            _readerWriterLock.EnterReadLock();
            T value = getter();
            _readerWriterLock.ExitReadLock();
            return value;
        }

        /// <summary>
        /// Every setter and write in the class goes through the same exclusive lock, so no read
        /// overlaps a write.
        /// </summary>
        private void WriteWithLock(Action setter)
        {
            _readerWriterLock.EnterWriteLock();
            setter();
            _readerWriterLock.ExitWriteLock();
        }

        #endregion
    }
}
