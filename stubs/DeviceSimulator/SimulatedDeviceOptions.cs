// Stand-in for a real device: what a simulated device holds when it is first switched on. The
// caller hands in the parameters (ids with their default values and types) and the rest of the
// device's own data.
using Jalterex.Brirenex.ProtoMessages;

namespace DeviceSimulator;

public sealed class SimulatedDeviceOptions
{
    /// <summary>An FT hardware version, e.g. "FTC9CP".</summary>
    public required string HwVersion { get; init; }

    public required string Imei { get; init; }

    public int SpecId { get; init; }

    /// <summary>"x.y.z", optionally followed by "_" and a revision.</summary>
    public string FirmwareVersion { get; init; } = "1.0.0";

    /// <summary>The firmware's build time, as its dumps and message table give it.</summary>
    public string BuildTime { get; init; } = "2026-01-05 10:00:00";

    public string ModemVersion { get; init; } = "1.0.0";

    /// <summary>"major.minor.patch" of the device tree.</summary>
    public string DtbVersion { get; init; } = "1.0.0";

    /// <summary>Default values; SetParams accepts these ids only, and only values of the same kind (text or number).</summary>
    public IReadOnlyList<CfgParameter> Parameters { get; init; } = [];

    /// <summary>Software-defined pin functions joined by "-"; empty when the device has none.</summary>
    public string PinConfiguration { get; init; } = string.Empty;

    /// <summary>The functions each pin may take, in pin order; a pin not listed, or listed with none, takes any.</summary>
    public IReadOnlyList<string[]> PinOptions { get; init; } = [];

    public IReadOnlyList<PredefinedLogFilter> LogFilters { get; init; } = [];

    /// <summary>The certificate slots (tag and group), with their status at first start.</summary>
    public IReadOnlyList<Certificate> Certificates { get; init; } = [];

    /// <summary>Image types with their compatibility hash; main firmware and DTB images report the running version.</summary>
    public IReadOnlyList<DfuIdentity> DfuIdentities { get; init; } = [];

    /// <summary>One PIN per SIM slot; PIN protection starts disabled.</summary>
    public IReadOnlyList<string> SimPins { get; init; } = ["0000", "0000"];

    /// <summary>IO element values by IO id (e.g. the ids of connected Dallas sensors), reported in the IO elements status group.</summary>
    public IReadOnlyDictionary<uint, ulong> IoValues { get; init; } = new Dictionary<uint, ulong>();

    /// <summary>BLE devices the device sees around it.</summary>
    public IReadOnlyList<STParamScanBLEDevices.Types.BLEShortInfo> BleDevices { get; init; } = [];

    public ulong StorageBytes { get; init; } = 16 * 1024 * 1024;

    /// <summary>How long the device stays absent after a firmware, DTB or pin change.</summary>
    public TimeSpan RebootTime { get; init; } = TimeSpan.FromSeconds(3);
}
