/*
 * Groups a device's six status sections; each is init-only and starts as a fresh instance, so none
 * is null unless set that way at creation.
 */
namespace Configurator.Device.Status;

public record CommonDeviceStatus
{
    public DeviceInfoStatus DeviceInformation { get; init; } = new();
    public CellularStatus CellularInformation { get; init; } = new();
    public GnssLocationStatus GnssLocationInformation { get; init; } = new();
    public GnssStatus GnssStatusInformation { get; init; } = new();
    public SimSecurityStatus SimSecurity { get; init; } = new();
    public IoStatuses IoStatuses { get; init; } = new();
}
