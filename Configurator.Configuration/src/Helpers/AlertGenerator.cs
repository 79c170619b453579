/*
 * Builds the warning alerts for a layout and, when a connected device is given, registers live
 * status monitors on that device. GenerateLayoutAlerts runs three steps in a fixed order: the
 * configuration-support check, which needs only the layout and configuration info, then the
 * external-power and battery checks, which each need a device and one specific device family. Each
 * device check adds a binary monitor to the device's status monitors and adds its alert entry
 * whatever the device's current status is. Each call registers new monitors on the device it is
 * given.
 */
using Configurator.Configuration.ConfigurationInfo;
using Configurator.Device;
using Configurator.Device.Status;
using Configurator.Device.Status.DeviceStatusMonitors;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Enums;
using Configurator.StaticResources;
using Configurator.Base.Device;
using Configurator.Shared.Web.Configuration;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Configuration.Helpers;

public static class AlertGenerator
{
    public static List<Alert> GenerateLayoutAlerts(
        Layout layout, 
        ConfigurationsInfo configurationsInfo,
        CurrentDevice? currentDevice = null)
    {
        var alerts = new List<Alert>();
        CreateConfigurationSupportAlerts(alerts, layout, configurationsInfo);
        CreateNoExternalPowerAlert(alerts, layout, currentDevice);
        CreateBatteryFaultAlert(alerts, layout, currentDevice);
        return alerts;
    }
    
    private static void CreateConfigurationSupportAlerts(
        List<Alert> alerts,
        Layout layout,
        ConfigurationsInfo configurationsInfo)
    {
        // A fully supported layout produces no support alert, and the method ends here.
        if (layout.IsConfigurationSupported == ConfigurationSupport.Supported) 
        {
            return;
        }
        
        // Only the alert title depends on the support state: FirmwareVersionNotSupported gives
        // UpdateFirmwareVersion, SpecFirmwareVersionNotSupported gives UnsupportedSpecFirmware,
        // and any other unsupported value gives UnsupportedConfiguration.
        var fwString = layout.IsConfigurationSupported == ConfigurationSupport.FirmwareVersionNotSupported
            ? Resources.UpdateFirmwareVersion
            : layout.IsConfigurationSupported == ConfigurationSupport.SpecFirmwareVersionNotSupported
                ? Resources.UnsupportedSpecFirmware
                : Resources.UnsupportedConfiguration;
        
        // When no minimum firmware version is known for the device family, the description shows
        // the literal text "Not found" instead.
        var minFwVersion = configurationsInfo.GetMinConfigurableFirmwareVersion(layout.DeviceFamily) ?? "Not found";
        alerts.Add(new Alert(AlertType.Warning, "ConfigurationSupport", fwString, string.Format(Resources.UpdateFirmwareToConfigureFormat, minFwVersion), true));
    }
    
    private static void CreateNoExternalPowerAlert(List<Alert> alerts, Layout layout, CurrentDevice? currentDevice)
    {
        // Without a device there is no status to watch, so both the monitor and the alert are
        // skipped.
        if (currentDevice == null || layout.DeviceFamily != DeviceFamily.FMx)
        {
            return;
        }
        
        // The first list gives the states that turn the alert on and the second the states that
        // turn it off. A missing state (null) counts as off. The modem status schema has no
        // backup-power states (only unknown, on and off), so no state turns the alert on.
        var modemState =
            new OnOffValues<STParamModemStatus.Types.ModemPowerState?>(
                [],
                [null]);
        
        // The monitor's name matches the alert id "NoExternalPower". Its selector reads the modem
        // power state from the cellular information, and the null-conditional operator turns
        // missing cellular information into a null state.
        currentDevice.DeviceStatusMonitors.Add(
            new DeviceStatusBinaryAlertMonitor<STParamModemStatus.Types.ModemPowerState?>(
                "NoExternalPower", deviceStatus => ((FtCellularStatus?) deviceStatus.CellularInformation)?.ModemPowerState, 
                modemState));
        alerts.Add(new Alert(AlertType.Warning, "NoExternalPower", Resources.NoExternalPowerAlertTitle, Resources.NoExternalPowerAlertDescription));
    }
    
    private static void CreateBatteryFaultAlert(List<Alert> alerts, Layout layout, CurrentDevice? currentDevice)
    {
        // As with the external-power alert, nothing is added without a device or for any other
        // family.
        if (currentDevice == null || layout.DeviceFamily != DeviceFamily.FMB4)
        {
            return;
        }

        // The selector looks up the IO value by id 1494 and gets the default value when that id is
        // missing. The off list holds both a missing value and a value for id 1494 whose
        // Uint32Value is 0, and the on list is passed as null.
        var batteryMonitor = new DeviceStatusBinaryAlertMonitor<STParamIOElements.Types.STParamIOValue>("BatteryError", deviceStatus => deviceStatus.IoStatuses.GetValueOrDefault(1494u),
            new OnOffValues<STParamIOElements.Types.STParamIOValue>(null, [null, new()
            {
                Id = 1494u,
                Uint32Value = 0,
            }]));
        
        currentDevice.DeviceStatusMonitors.Add(batteryMonitor);
        alerts.Add(new Alert(AlertType.Warning, "BatteryError", Resources.BatteryErrorAlertTitle, Resources.BatteryErrorAlertDescription));
    }
}
