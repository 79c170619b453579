using Configurator.Device.Status.Sockets;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Device.Status;

/// <summary>
/// Status of an FT platform device, read through the status protocol.
/// </summary>
public record FtDeviceStatus : CommonDeviceStatus
{
    public DtbInfo? DtbInformation { get; init; }
    public ModemInfo? ModemInformation { get; init; }
    public SwFeatures? SwFeatures { get; init; }
}

public record FtCellularStatus : CellularStatus
{
    public string? ModemVersion { get; set; }
    /// <summary>
    /// Null here means the power state was not reported, while SignalLevelStatus, being
    /// non-nullable, always holds a value, possibly the enum default.
    /// </summary>
    public STParamModemStatus.Types.ModemPowerState? ModemPowerState { get; set; }
    public STParamModemStatus.Types.ModemSignalLevel SignalLevelStatus { get; set; }
}

public record FtDeviceInfoStatus : DeviceInfoStatus
{
    public STParamPowerSubsystem.Types.ChargerStatus ChargerStatus { get; set; }
    /// <summary>
    /// This starts as an empty array so readers need not check for null unless it is set to null.
    /// </summary>
    public STParamMCUInfo.Types.MCUInfo[] McuStatuses { get; set; } = [];
}

public record FtGnssLocationStatus : GnssLocationStatus
{
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public double AltitudeMeters { get; set; }
    public float AngleDegrees { get; set; }
    public float SpeedMetersPerSecond { get; set; }
}

/// <summary>
/// Satellite counts per system; a system the device has switched off counts -1 in use.
/// </summary>
public record FtGnssStatus : GnssStatus
{
    public STParamGNSSModuleStatus.Types.GNSSModuleStatus ModuleStatus { get; set; }
    public byte FixStatus { get; set; }
    public long TimeToFirstFixMs { get; set; }
    public long TimeToLastFixMs { get; set; }
    public long GnssPacketsCount { get; set; }
    public string? GnssVersion { get; set; }
    public int GpsVisibleCount { get; set; }
    public int GpsInUseCount { get; set; }
    public int GlonassVisibleCount { get; set; }
    public int GlonassInUseCount { get; set; }
    public int GalileoVisibleCount { get; set; }
    public int GalileoInUseCount { get; set; }
    public int BeiDouVisibleCount { get; set; }
    public int BeiDouInUseCount { get; set; }
    public int QzssVisibleCount { get; set; }
    public int QzssInUseCount { get; set; }
    public int IrnssVisibleCount { get; set; }
    public int IrnssInUseCount { get; set; }
    public int TotalVisibleCount { get; set; }
    public int TotalInUseCount { get; set; }
}

public record FtSimSecurityStatus : SimSecurityStatus
{
    public ModemSIMStatuses.Types.ModemSIMSlot ActiveSimIndex { get; set; }
    /// <summary>
    /// This starts empty rather than null, like McuStatuses.
    /// </summary>
    public ModemSIMStatuses.Types.ModemSIMStatus[] SimStatuses { get; set; } = [];
}

public record FtStorageStatus : StorageStatus
{
    public STParamStorageStatus.Types.StorageStatus.Types.StorageType StorageType { get; set; }
    public string? StorageState { get; set; }
    public long FreeExtStorageB { get; set; }
    public long TotalExtStorageB { get; set; }
}

public record FtSocketsModel(string IpAddress, uint Port, string Service, string Encryption) : SocketsModelBase;

public record DtbInfo(bool SupportsDtbUpdate, string Version, string FileName)
{
    /// <summary>
    /// This returns null when the entry is missing, is null, or carries no DtbInfo. The version is
    /// joined as major.minor.patch, e.g. 2, 1 and 0 give "2.1.0".
    /// </summary>
    public static DtbInfo? MapFrom(IDictionary<STParameter.ParamOneofCase, STParameter> statuses) =>
        statuses.TryGetValue(STParameter.ParamOneofCase.DtbInfo, out var parameter) && parameter?.DtbInfo is { } dtb
            ? new DtbInfo(dtb.SupportsDtbUpdate, $"{dtb.DtbMajor}.{dtb.DtbMinor}.{dtb.DtbPatch}", dtb.Filename)
            : null;
}

public record ModemInfo(string Version, STParamModemModuleInfo.Types.ModemFwUpdateMethod UpdateMethod, bool UpdateProgressReportSupported)
{
    /// <summary>
    /// This returns null unless the map holds a ModemInfo entry with its ModemInfo part set.
    /// </summary>
    public static ModemInfo? MapFrom(IDictionary<STParameter.ParamOneofCase, STParameter> statuses) =>
        statuses.TryGetValue(STParameter.ParamOneofCase.ModemInfo, out var parameter) && parameter?.ModemInfo is { } modem
            ? new ModemInfo(modem.Version, modem.ModemFwUpdateMethod, modem.FwUpdateProgressReportSupported)
            : null;
}

/// <summary>
/// Software features the firmware reports; a missing group means the firmware did not report it.
/// </summary>
public record SwFeatures(FileSystemFeatures? FileSystemFeatures, CertificateFeatures? CertificateFeatures)
{
    /// <summary>
    /// Each group is mapped on its own, so SwFeatures is still built when one or both groups are
    /// absent; those groups are then null.
    /// </summary>
    public static SwFeatures? MapFrom(IDictionary<STParameter.ParamOneofCase, STParameter> statuses) =>
        statuses.TryGetValue(STParameter.ParamOneofCase.SwFeatures, out var parameter) && parameter?.SwFeatures is { } features
            ? new SwFeatures(
                features.FsFeatures is { } fs ? new FileSystemFeatures(fs.ExceptionDump) : null,
                features.CertFeatures is { } cert ? new CertificateFeatures(cert.CertList, cert.CertUpload) : null)
            : null;
}

public record FileSystemFeatures(bool ExceptionDumpSupported);

public record CertificateFeatures(bool AreCertificateInfoListingSupported, bool AreCertificatesUploadSupported);
