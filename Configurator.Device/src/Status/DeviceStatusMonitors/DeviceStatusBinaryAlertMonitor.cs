namespace Configurator.Device.Status.DeviceStatusMonitors;

/// <summary>
/// Values that turn an alert on and values that turn it off. When only one list is given, every
/// other value means the opposite; a value in neither list leaves the alert as it is.
/// </summary>
public class OnOffValues<T>(IEnumerable<T>? on, IEnumerable<T>? off)
{
    public bool? IsOn(T value) =>
        on?.Contains(value) == true ? true
        : off?.Contains(value) == true ? false
        : on is null ? true
        : off is null ? false
        : null;
}

/// <summary>
/// Shows or hides one alert from one status value, and tells the user interface when that changes.
/// </summary>
public class DeviceStatusBinaryAlertMonitor<TStatus>(string alertKey, Func<CommonDeviceStatus, TStatus> getStatusValueFunc, OnOffValues<TStatus> values)
    : DeviceStatusAlertMonitor<TStatus>(alertKey, getStatusValueFunc)
{
    public override void UpdateStatus(DeviceStatusInformation deviceInformationData, CommonDeviceStatus deviceStatus)
    {
        if (values.IsOn(GetStatusValueFunc(deviceStatus)) is not { } visible || visible == LastVisibility)
            return;

        LastVisibility = visible;
        deviceInformationData.AlertVisibilities[AlertKey] = visible;
    }
}
