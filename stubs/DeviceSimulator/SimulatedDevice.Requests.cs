// Stand-in for a real device: the answers of a simulated device to the app's RootRequests, each
// computed from the request and the device's state.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using Jalterex.Brirenex.ProtoMessages;
using static Jalterex.Brirenex.ProtoMessages.ModemSIMStatuses.Types;

namespace DeviceSimulator;

public sealed partial class SimulatedDevice
{
    private const int MaxKeyAttempts = 5;
    private const uint MaxPinAttempts = 3;
    private const int ParametersPerAnswer = 50;
    private const int AccessDenied = -13;
    private const int InvalidArgument = -22;

    private Dictionary<ulong, CfgParameter> _params = [];
    private Dictionary<ulong, CfgParameter> _savedParams = [];
    private Dictionary<ulong, PredefinedLogFilter> _logFilters = [];
    private Dictionary<ulong, PredefinedLogFilter> _savedLogFilters = [];
    private readonly Dictionary<string, Certificate> _certificates = [];
    private readonly Dictionary<CfgSecKey, string> _keys = new() { [CfgSecKey.Primary] = "", [CfgSecKey.Recovery] = "" };
    private readonly List<Sim> _sims = [];
    private int _activeSim;
    private int _keyAttemptsLeft = MaxKeyAttempts;
    // 0: the keys work; 1: the primary key is blocked, the recovery key is asked; 2: locked.
    private int _keyBlockLevel;
    private string _dmk = string.Empty;
    private string _pinConfiguration = string.Empty;

    private void InitState()
    {
        _savedParams = _options.Parameters.ToDictionary(p => p.Id, p => p.Clone());
        _savedLogFilters = _options.LogFilters.ToDictionary(f => f.Id, f => f.Clone());
        foreach (var certificate in _options.Certificates)
            _certificates[certificate.Tag] = certificate.Clone();
        _sims.AddRange(_options.SimPins.Select(pin => new Sim(pin)));
        _pinConfiguration = _options.PinConfiguration;
        RestoreSavedState();
        LogStart();
        KeepExceptionDump();
    }

    private void RestoreSavedState()
    {
        _params = _savedParams.ToDictionary(p => p.Key, p => p.Value.Clone());
        _logFilters = _savedLogFilters.ToDictionary(f => f.Key, f => f.Value.Clone());
        _eventsEnabled = false;
        _sims.ForEach(RestoreSimPower);
    }

    private CfgSecKey ActiveKey => _keyBlockLevel switch
    {
        2 => CfgSecKey.Dmk,
        1 => CfgSecKey.Recovery,
        _ => _keys[CfgSecKey.Primary].Length > 0 ? CfgSecKey.Primary : CfgSecKey.NoKey
    };

    private bool IsAuthorised(Session session) => session.Authorised || ActiveKey == CfgSecKey.NoKey;

    private static RootResponse Ack() => new() { Ack = new ACKResponse() };

    private static RootResponse Nack(ErrorCategory category, int errorCode) =>
        new() { Nack = new NACKResponse { Category = category, ErrorCode = errorCode } };

    private static RootResponse AckIf(bool condition, int errorCode = InvalidArgument) =>
        condition ? Ack() : Nack(ErrorCategory.EcatGeneric, errorCode);

    private void HandleRequest(Session session, byte channel, RootRequest request)
    {
        var needsAuthorisation = request.RequestCase is RootRequest.RequestOneofCase.GetTable or RootRequest.RequestOneofCase.SetParams
            or RootRequest.RequestOneofCase.SaveParams or RootRequest.RequestOneofCase.ResetParams
            or RootRequest.RequestOneofCase.CfgsecSetKey or RootRequest.RequestOneofCase.SdpSetConfig;
        var response = needsAuthorisation && !IsAuthorised(session)
            ? Nack(ErrorCategory.EcatGeneric, AccessDenied)
            : Answer(session, channel, request);
        response.RequestId = request.RequestId;
        Send(session, channel, response);
    }

    private RootResponse Answer(Session session, byte channel, RootRequest request)
    {
        switch (request.RequestCase)
        {
            case RootRequest.RequestOneofCase.Connect:
                Log(3, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
                return Ack();
            case RootRequest.RequestOneofCase.Disconnect:
                session.Authorised = false;
                Log(4);
                return Ack();
            case RootRequest.RequestOneofCase.GetTable:
                foreach (var part in _params.Values.Chunk(ParametersPerAnswer))
                    Send(session, channel, new RootResponse { RequestId = request.RequestId, GetParam = new GetParametersResponse { Params = { part } } });
                return Ack();
            case RootRequest.RequestOneofCase.SetParams:
                return SetParameters(request.SetParams);
            case RootRequest.RequestOneofCase.SaveParams:
                _savedParams = _params.ToDictionary(p => p.Key, p => p.Value.Clone());
                Log(6);
                return Ack();
            case RootRequest.RequestOneofCase.ResetParams:
                _savedParams = _options.Parameters.ToDictionary(p => p.Id, p => p.Clone());
                _params = _savedParams.ToDictionary(p => p.Key, p => p.Value.Clone());
                Log(7);
                return Ack();
            case RootRequest.RequestOneofCase.CfgsecGetActiveKey:
                return new RootResponse { CfgsecActiveKey = new CfgSecActiveKeyResponse { KeyNo = ActiveKey, AttemptsLeft = (uint)_keyAttemptsLeft } };
            case RootRequest.RequestOneofCase.CfgsecGetKeysStatus:
                return new RootResponse { CfgsecKeysStatus = new CfgSecKeysStatusResponse
                {
                    PrimaryKeyStatus = GetKeyStatus(CfgSecKey.Primary, _keyBlockLevel >= 1),
                    RecoveryKeyStatus = GetKeyStatus(CfgSecKey.Recovery, _keyBlockLevel == 2)
                } };
            case RootRequest.RequestOneofCase.CfgsecGetAuthStatus:
                return AckIf(IsAuthorised(session), AccessDenied);
            case RootRequest.RequestOneofCase.CfgsecAuthorise:
                return Authorise(session, request.CfgsecAuthorise.Key);
            case RootRequest.RequestOneofCase.CfgsecSetKey:
                if (!_keys.ContainsKey(request.CfgsecSetKey.KeyNo))
                    return Nack(ErrorCategory.EcatGeneric, InvalidArgument);
                _keys[request.CfgsecSetKey.KeyNo] = request.CfgsecSetKey.Key;
                // The session that sets a key was authorised to set it, so it stays authorised.
                session.Authorised = true;
                return Ack();
            case RootRequest.RequestOneofCase.CfgsecCheckKey:
                return AckIf(_keys.TryGetValue(request.CfgsecCheckKey.KeyNo, out var key) && key.Length > 0 &&
                             key == request.CfgsecCheckKey.Key, AccessDenied);
            case RootRequest.RequestOneofCase.CfgsecGetDmk:
                return new RootResponse { CfgsecDmk = new CfgSecDmkResponse { Dmk = _dmk } };
            case RootRequest.RequestOneofCase.SimPinEnter:
                return SimOperation(request.SimPinEnter.SimId, request.SimPinEnter.Pin, sim =>
                    sim.State == ModemSIMState.SimNeedPin ? null : Nack(ErrorCategory.EcatCme, (int)ECAT_CME_Error.OperationNotAllowed),
                    sim => sim.State = ModemSIMState.SimReady);
            case RootRequest.RequestOneofCase.SimPinEnable:
                return SimOperation(request.SimPinEnable.SimId, request.SimPinEnable.Pin, _ => null,
                    sim => sim.PinEnabled = request.SimPinEnable.Enable);
            case RootRequest.RequestOneofCase.SimPinChange:
                return SimOperation(request.SimPinChange.SimId, request.SimPinChange.CurrentPin, _ => null,
                    sim => sim.Pin = request.SimPinChange.NewPin);
            case RootRequest.RequestOneofCase.SimChangeActive:
                if (request.SimChangeActive.SimId >= _sims.Count)
                    return Nack(ErrorCategory.EcatCme, (int)ECAT_CME_Error.InvalidIndex);
                _activeSim = (int)request.SimChangeActive.SimId;
                RestoreSimPower(_sims[_activeSim]);
                return Ack();
            case RootRequest.RequestOneofCase.StReadParams:
                return new RootResponse { StReadParams = ReadStatus(request.StReadParams) };
            case RootRequest.RequestOneofCase.DfuIdentity:
                return new RootResponse { DfuIdentity = GetDfuIdentities(request.DfuIdentity.ImgType) };
            case RootRequest.RequestOneofCase.GetAllLogFilters:
                return new RootResponse { LogFilters = new PredefinedLogFiltersResponse { Filters = { _logFilters.Values.OrderBy(f => f.Id) } } };
            case RootRequest.RequestOneofCase.GetLogFilters:
                var filters = request.GetLogFilters.Ids.Where(_logFilters.ContainsKey).Select(id => _logFilters[id]);
                return new RootResponse { LogFilters = new PredefinedLogFiltersResponse { Filters = { filters } } };
            case RootRequest.RequestOneofCase.SetLogFilters:
                return SetLogFilters(request.SetLogFilters.Ids);
            case RootRequest.RequestOneofCase.SaveLogFilters:
                _savedLogFilters = _logFilters.ToDictionary(f => f.Key, f => f.Value.Clone());
                return Ack();
            case RootRequest.RequestOneofCase.ResetLogFilters:
                _logFilters = _options.LogFilters.ToDictionary(f => f.Id, f => f.Clone());
                return Ack();
            case RootRequest.RequestOneofCase.GetCertificates:
                return new RootResponse { GetCertificates = new GetCertificatesResponse { Certificates = { _certificates.Values } } };
            case RootRequest.RequestOneofCase.ProcessMergedCert:
                return new RootResponse { ProcessMergedCert = ProcessCertificates() };
            case RootRequest.RequestOneofCase.EnableEventsSending:
                _eventsEnabled = request.EnableEventsSending.Enabled;
                return new RootResponse { EnableEventsSending = new EnableEventsSendingResponse() };
            case RootRequest.RequestOneofCase.SdpGetConfig when _pinConfiguration.Length > 0:
                return new RootResponse { SdpGetConfig = new SdpGetConfigResponse { Config = _pinConfiguration } };
            case RootRequest.RequestOneofCase.SdpSetConfig when _pinConfiguration.Length > 0:
                var pins = request.SdpSetConfig.Config.Split('-');
                if (pins.Length != _pinConfiguration.Split('-').Length || pins.Any(string.IsNullOrWhiteSpace)
                    || pins.Where((pin, i) => i < _options.PinOptions.Count && _options.PinOptions[i].Length > 0 && !_options.PinOptions[i].Contains(pin)).Any())
                    return Nack(ErrorCategory.EcatGeneric, InvalidArgument);
                _pinConfiguration = request.SdpSetConfig.Config;
                Log(8, _pinConfiguration);
                ScheduleReboot();
                return Ack();
            case RootRequest.RequestOneofCase.FileUpload:
                return StartUpload(session, request.FileUpload);
            case RootRequest.RequestOneofCase.FileDownload:
                return StartDownload(session, request.FileDownload);
            case RootRequest.RequestOneofCase.FileList:
                var paths = _files.Where(f => request.FileList.FileType == FileType.ByPath || f.Value.Type == request.FileList.FileType).Select(f => f.Key);
                return new RootResponse { FileList = new FileListByTypeResponse { Paths = { paths } } };
            case RootRequest.RequestOneofCase.FileDelete:
                var deleted = _files.Where(f => f.Value.Type == request.FileDelete.FileType).Select(f => f.Key).ToArray();
                foreach (var path in deleted)
                    _files.Remove(path);
                return new RootResponse { FileDelete = new FileDeleteByTypeResponse { Status = deleted.Length > 0 ? FileStatus.StatusOk : FileStatus.StatusFileNotFound } };
            default:
                return new RootResponse { UnknownRequest = new UnknownRequestResponse() };
        }
    }

    private RootResponse SetParameters(SetParametersRequest request)
    {
        var response = new SetParametersResponse();
        foreach (var parameter in request.Params)
        {
            var reason = !_params.TryGetValue(parameter.Id, out var current) ? SetParamFail.Types.SetParamFailReason.NoParam
                : parameter.ValueCase == CfgParameter.ValueOneofCase.None ||
                  (parameter.ValueCase == CfgParameter.ValueOneofCase.StrVal) != (current.ValueCase == CfgParameter.ValueOneofCase.StrVal)
                    ? SetParamFail.Types.SetParamFailReason.WrongValue
                    : (SetParamFail.Types.SetParamFailReason?)null;
            if (reason is null)
            {
                _params[parameter.Id] = parameter.Clone();
                response.NumAcked++;
            }
            else
            {
                response.FailedParams.Add(new SetParamFail { Id = parameter.Id, FailReason = (int)reason });
            }
        }

        Log(5, response.NumAcked, response.FailedParams.Count);
        return new RootResponse { SetParam = response };
    }

    private CfgSecKeyStatus GetKeyStatus(CfgSecKey key, bool blocked) =>
        _keys[key].Length == 0 ? CfgSecKeyStatus.NotConfigured : blocked ? CfgSecKeyStatus.Blocked : CfgSecKeyStatus.Configured;

    /// <summary>
    /// Wrong keys use up the attempts: then the recovery key is asked, if one is set, and at last
    /// the device locks. A locked device shows its DMK and takes no key.
    /// </summary>
    private RootResponse Authorise(Session session, string key)
    {
        var activeKey = ActiveKey;
        if (activeKey == CfgSecKey.NoKey || (activeKey != CfgSecKey.Dmk && key == _keys[activeKey]))
        {
            session.Authorised = true;
            _keyBlockLevel = 0;
            _keyAttemptsLeft = MaxKeyAttempts;
            return Ack();
        }

        session.Authorised = false;
        if (activeKey != CfgSecKey.Dmk && --_keyAttemptsLeft == 0)
        {
            _keyBlockLevel = activeKey == CfgSecKey.Primary && _keys[CfgSecKey.Recovery].Length > 0 ? 1 : 2;
            _keyAttemptsLeft = MaxKeyAttempts;
            if (_keyBlockLevel == 2)
                _dmk = Convert.ToHexString(RandomNumberGenerator.GetBytes(8));
        }

        return Nack(ErrorCategory.EcatGeneric, AccessDenied);
    }

    /// <summary>
    /// The modem reaches only the active SIM; a wrong PIN uses up an attempt, the last one blocks
    /// the SIM until its PUK is entered.
    /// </summary>
    private RootResponse SimOperation(uint simId, string pin, Func<Sim, RootResponse?> check, Action<Sim> apply)
    {
        if (simId >= _sims.Count)
            return Nack(ErrorCategory.EcatCme, (int)ECAT_CME_Error.InvalidIndex);
        if (simId != _activeSim)
            return Nack(ErrorCategory.EcatGeneric, InvalidArgument);

        var sim = _sims[(int)simId];
        if (sim.State == ModemSIMState.SimNeedPuk)
            return Nack(ErrorCategory.EcatCme, (int)ECAT_CME_Error.SimPukRequired);
        if (check(sim) is { } refusal)
            return refusal;
        if (pin != sim.Pin)
        {
            if (--sim.AttemptsLeft == 0)
                sim.State = ModemSIMState.SimNeedPuk;
            return Nack(ErrorCategory.EcatCme, (int)ECAT_CME_Error.IncorrectPassword);
        }

        sim.AttemptsLeft = MaxPinAttempts;
        apply(sim);
        return Ack();
    }

    private static void RestoreSimPower(Sim sim)
    {
        if (sim.State != ModemSIMState.SimNeedPuk)
            sim.State = sim.PinEnabled ? ModemSIMState.SimNeedPin : ModemSIMState.SimReady;
    }

    /// <summary>
    /// Ids 0 and 1 are no filters: 0 comes with every set, 1 also saves the filters as set.
    /// </summary>
    private RootResponse SetLogFilters(IEnumerable<ulong> enabledIds)
    {
        var ids = enabledIds.ToHashSet();
        foreach (var filter in _logFilters.Values)
            filter.Enabled = ids.Contains(filter.Id);
        if (ids.Contains(1))
            _savedLogFilters = _logFilters.ToDictionary(f => f.Key, f => f.Value.Clone());

        var failures = ids.Where(id => id > 1 && !_logFilters.ContainsKey(id)).Select(id => new SetPredefinedLogFiltersResponse.Types.SetPredefinedLogFilterFail
        {
            Id = id,
            ResultCode = new ResultCode { Category = ErrorCategory.EcatLogFilter, ErrorCode = (int)ECAT_LOG_FILTER_Error.FilterDoesNotExist }
        });
        return new RootResponse { SetLogFilters = new SetPredefinedLogFiltersResponse { FailedFilters = { failures } } };
    }

    /// <summary>
    /// Takes the uploaded certificate package, parts headed by "# tag" lines, and installs its
    /// parts in order up to the first that names no slot or does not hold a certificate or key.
    /// </summary>
    private ProcessMergedCertificateResponse ProcessCertificates()
    {
        var package = _files.FirstOrDefault(f => f.Value.Type == FileType.Certificate);
        if (package.Key is null)
            return new ProcessMergedCertificateResponse { ResultCode = new ResultCode { Category = ErrorCategory.EcatFs, ErrorCode = -2 } };

        _files.Remove(package.Key);
        var text = Encoding.Latin1.GetString(package.Value.Content);
        var headers = Regex.Matches(text, @"^# (.*?)\r?\n", RegexOptions.Multiline);
        var response = new ProcessMergedCertificateResponse { ResultCode = new ResultCode() };
        for (var i = 0; i < headers.Count; i++)
        {
            var start = headers[i].Index + headers[i].Length;
            var body = Encoding.Latin1.GetBytes(text[start..(i + 1 < headers.Count ? headers[i + 1].Index : text.Length)]);
            if (!_certificates.TryGetValue(headers[i].Groups[1].Value.Trim(), out var slot) || !TryInstall(slot, body))
            {
                response.FailedPartNo = (uint)i + 1;
                response.ResultCode = new ResultCode { Category = ErrorCategory.EcatGeneric, ErrorCode = InvalidArgument };
                break;
            }

            response.PartsAccepted++;
        }

        Log(10, response.PartsAccepted);

        return response;
    }

    private static bool TryInstall(Certificate slot, byte[] body)
    {
        try
        {
            if (slot.Tag.EndsWith("crt", StringComparison.OrdinalIgnoreCase))
            {
                using var certificate = X509CertificateLoader.LoadCertificate(body);
                slot.ValidTimestamp = (ulong)new DateTimeOffset(certificate.NotBefore).ToUnixTimeSeconds();
                slot.ExpiresTimestamp = (ulong)new DateTimeOffset(certificate.NotAfter).ToUnixTimeSeconds();
            }
            else if (!Encoding.ASCII.GetString(body).Contains("PRIVATE KEY"))
            {
                return false;
            }
        }
        catch (CryptographicException)
        {
            return false;
        }

        slot.Status = CertificateStatus.Active;
        slot.Location = CertificateLocation.UploadFs;
        return true;
    }

    private DfuIdentityResponse GetDfuIdentities(DfuIdentityImgType requested)
    {
        var response = new DfuIdentityResponse();
        foreach (var identity in _options.DfuIdentities.Where(i => requested == DfuIdentityImgType.ImageTypeAny ||
                     i.ImgType == requested || ((int)requested % 100 == 0 && (int)i.ImgType / 100 == (int)requested / 100)))
        {
            var current = identity.Clone();
            current.FwVersion = ((int)current.ImgType / 100) switch { 1 => _firmwareVersion, 2 => _dtbVersion, _ => current.FwVersion };
            response.IdentityMetainfo.Add(current);
        }

        return response;
    }

    /// <summary>
    /// No group, or the unspecified one, reads every group.
    /// </summary>
    private STReadParametersResponse ReadStatus(STReadParametersRequest request)
    {
        var groups = request.Groups.Count == 0 || request.Groups.Contains(STParameterGroup.StgroupNotSpecified)
            ? Enum.GetValues<STParameterGroup>()
            : request.Groups.Distinct();
        return new STReadParametersResponse { Params = { groups.SelectMany(ReadStatusGroup) } };
    }

    private IEnumerable<STParameter> ReadStatusGroup(STParameterGroup group)
    {
        var dtb = _dtbVersion.Split('.').Select(uint.Parse).Concat([0u, 0u, 0u]).ToArray();
        var dtbFile = _files.FirstOrDefault(f => f.Value.Type == FileType.FwDtb).Key ?? string.Empty;
        return group switch
        {
            STParameterGroup.StgroupDeviceInfo =>
            [
                new() { DevName = new STParamDeviceName { DeviceName = _options.HwVersion } },
                new() { ModemInfo = new STParamModemModuleInfo { Imei = _options.Imei, Version = _options.ModemVersion, ModemFwUpdateMethod = STParamModemModuleInfo.Types.ModemFwUpdateMethod.FileTransferOnly, FwUpdateProgressReportSupported = true } },
                new() { FwVer = new STParamFWVersion { FwVersion = _firmwareVersion } },
                new() { DevTime = new STParamDeviceTime { CurrentTs = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), UptimeMs = (ulong)_uptime.ElapsedMilliseconds } },
                new() { Power = new STParamPowerSubsystem { PowerVoltageMv = 12000, BatteryVoltageMv = 4100, BatteryChargePct = 100, ChargerStatus = STParamPowerSubsystem.Types.ChargerStatus.ChargerNotCharging } },
                new() { Storage = new STParamStorageStatus { Storages = { new STParamStorageStatus.Types.StorageStatus { Status = STParamStorageStatus.Types.StorageStatus.Types.StoragePresence.StoragePresent, FreeSpaceBytes = FreeStorage, TotalSpaceBytes = _options.StorageBytes } } } },
                new() { McuInfo = new STParamMCUInfo { McuInfo = { new STParamMCUInfo.Types.MCUInfo { Type = MCUType.McuMain, FwVersion = _firmwareVersion, DtbVersion = _dtbVersion } } } },
                new() { SwFeatures = new STParamSoftwareFeatures
                {
                    FsFeatures = new STParamFileManagementFeatures { FileManagement = true, FileBrowsing = true, ExceptionDump = true },
                    CertFeatures = new STParamCertificateFeatures { CertUpload = _certificates.Count > 0, CertList = _certificates.Count > 0 },
                    SdpFeatures = new STParamSoftwareDefinedPinFeatures { SdpConfigSupported = _pinConfiguration.Length > 0 }
                } },
                new() { DtbInfo = new STParamDtbInfo { SupportsDtbUpdate = true, DtbMajor = dtb[0], DtbMinor = dtb[1], DtbPatch = dtb[2], Filename = dtbFile } },
            ],
            STParameterGroup.StgroupGnss =>
            [
                new() { GnssStatus = new STParamGNSSModuleStatus { Status = STParamGNSSModuleStatus.Types.GNSSModuleStatus.GnssStatusOn } },
                new() { GnssSatInfo = new STParamGNSSSatInfo() },
                new() { GnssPos = new STParamGNSSPosition() },
            ],
            STParameterGroup.StgroupModem =>
            [
                new() { ModemStatus = new STParamModemStatus { Power = STParamModemStatus.Types.ModemPowerState.PowerOn, NetworkType = STParamModemStatus.Types.ModemNetworkType.NetworkTypeUnknown } },
                new() { ModemSimStatuses = new ModemSIMStatuses { Statuses = { _sims.Select((sim, i) => new ModemSIMStatus
                {
                    SimSlot = (ModemSIMSlot)i, Active = i == _activeSim, SimState = sim.State, PinAttemptsLeft = sim.AttemptsLeft,
                    PinEnabled = sim.PinEnabled, SimIccid = $"89{i}{_options.Imei}"
                }) } } },
                new() { ModemDataStatus = new ModemDataStatus() },
                new() { ModemSockets = new ModemSocketStatus() },
            ],
            STParameterGroup.StgroupIoElements =>
            [
                new() { IoElementsBase = new STParamIOElements { IoElements = { _options.IoValues.Select(io => new STParamIOElements.Types.STParamIOValue { Id = io.Key, Uint64Value = io.Value }) } } },
            ],
            STParameterGroup.StgroupBle =>
            [
                new() { BleScanDevices = new STParamScanBLEDevices { BleDevicesInfo = { _options.BleDevices } } },
            ],
            _ => [],
        };
    }

    private sealed record Sim(string Pin)
    {
        public string Pin { get; set; } = Pin;
        public bool PinEnabled { get; set; }
        public uint AttemptsLeft { get; set; } = MaxPinAttempts;
        public ModemSIMState State { get; set; } = ModemSIMState.SimReady;
    }
}
