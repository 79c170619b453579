/*
 * Base types for objects that update a CommonDeviceStatus from incoming DeviceStatusInformation.
 * The alert variant holds an alert key, a selector that reads a TStatus from the status, and a
 * mutable LastVisibility flag that starts false.
 */
namespace Configurator.Device.Status.DeviceStatusMonitors;

public abstract class DeviceStatusMonitor
{
    public abstract void UpdateStatus(DeviceStatusInformation deviceInformationData, CommonDeviceStatus deviceStatus);
}

public abstract class DeviceStatusAlertMonitor<TStatus> : DeviceStatusMonitor
{
    protected readonly Func<CommonDeviceStatus, TStatus> GetStatusValueFunc;
    protected readonly string AlertKey;
    protected bool LastVisibility;

    protected DeviceStatusAlertMonitor(string alertKey, Func<CommonDeviceStatus, TStatus> getStatusValueFunc)
    {
        GetStatusValueFunc = getStatusValueFunc;
        AlertKey = alertKey;
    }
}
