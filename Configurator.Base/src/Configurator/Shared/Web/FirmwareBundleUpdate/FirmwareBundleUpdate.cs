namespace Configurator.Shared.Web.FirmwareBundleUpdate;

public enum McuType
{
    TappMcu,
    BleMcu,
    CanMcu
}

public enum UpdateStatusType
{
    INPROGRESS,
    SUCCESS,
    FAIL
}

/// <summary>
/// The bundle helper names file types Binary / DeviceTreeBlob, the updater Firmware / Dtb.
/// </summary>
public enum BundleFileType
{
    Binary,
    Firmware = Binary,
    DeviceTreeBlob,
    Dtb = DeviceTreeBlob
}

/// <summary>
/// One file of a firmware bundle for one MCU. A step that changes the version should be updated;
/// the user may choose to skip it only when the versions already match.
/// </summary>
public record FirmwareBundleUpdateStep(McuType McuType, BundleFileType FileType, string FileName, string CurrentVersion, string NewVersion)
{
    public bool ShouldUpdate { get; init; } = CurrentVersion != NewVersion;
    public bool CanChooseToUpdate { get; init; } = CurrentVersion == NewVersion;
}

public record FirmwareBundleUpdateInfo(List<FirmwareBundleUpdateStep> UpdateSteps);
