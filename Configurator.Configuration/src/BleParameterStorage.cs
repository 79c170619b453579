/*
 * Reads and writes BLE device slots held as parameters of the fixed configuration. Each property
 * access loads the device configuration again through the data service, so results follow the
 * currently stored values. StoreAsync and RemoveAsync both go through WriteSlotAsync. It resolves
 * the slot's components, turns the values into raw parameters and hands them to the editing
 * service in a single update call. Removing writes an empty MAC address and name with the Unknown
 * type and scenario, so the slot drops out of StoredDevices.
 */
using System.Globalization;
using Configurator.Base.Bluetooth;
using Configurator.Base.Configuration;
using Configurator.Base.Device;
using Configurator.Data.Common.Interfaces;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Bluetooth;
using Configurator.LayoutModels.Extensions;
using Configurator.ParameterEditor.Models.Response;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;

namespace Configurator.Configuration;

/// <summary>
/// Keeps the BLE devices in the parameters of the layout's Bluetooth view. Slot n is the view's n-th
/// BtItem: the item's own parameter holds the MAC address, its DeviceType, ScenarioType and BleName
/// components hold the device type and scenario (as numbers) and the device name, unless the name
/// field is the item's own parameter. A slot whose device type is not Unknown holds a device.
/// </summary>
public class BleParameterStorage(IDataService dataService, IParametersEditingService parametersEditingService) : IBleParameterStorage
{
    public int ConfigurationId => ConfigurationConstants.ConfigurationId;

    /// <summary>
    /// Builds a new view on every access, so each use calls the data service again.
    /// </summary>
    private DeviceConfigurationView Configuration => new(dataService.GetDeviceConfiguration(ConfigurationId, true));

    /// <summary>
    /// Slot numbers are the zero-based positions of the BtItems in view order; a missing view gives
    /// an empty dictionary.
    /// </summary>
    public IReadOnlyDictionary<int, BtItem> BleDescriptors =>
        (Configuration.View?.BtItems ?? []).Select((item, slot) => (item, slot)).ToDictionary(x => x.slot, x => x.item);

    /// <summary>
    /// ToDictionary throws if two BtDevices share a device type.
    /// </summary>
    public IReadOnlyDictionary<BleDeviceType, ICollection<BleScenarioType>> AllowedScenarios =>
        (Configuration.View?.BtDevices ?? []).ToDictionary(device => device.DeviceType, device => (ICollection<BleScenarioType>)device.AllowedScenarios);

    public IReadOnlyDictionary<int, BleDevice> StoredDevices
    {
        get
        {
            // Loaded once so all values come from the same snapshot; BleDescriptors loads its own
            // copy.
            var configuration = Configuration;
            // An unparsable MAC becomes MacAddress.None, and a missing or non-numeric type reads
            // as number 0; slots whose type is Unknown are left out.
            return BleDescriptors
                .Select(slot => new BleDevice
                {
                    SlotId = slot.Key,
                    MacAddress = MacAddress.TryParse(configuration.Value(slot.Value), out var mac) ? mac : MacAddress.None,
                    DeviceType = (BleDeviceType)configuration.Number(slot.Value.DeviceType),
                    ScenarioType = (BleScenarioType)configuration.Number(slot.Value.ScenarioType),
                    DeviceName = configuration.Value(slot.Value.BleName),
                })
                .Where(device => device.DeviceType != BleDeviceType.Unknown)
                .ToDictionary(device => device.SlotId);
        }
    }

    /// <summary>
    /// A null MAC address or name is written as an empty string.
    /// </summary>
    public Task<Result<DtResponse>> StoreAsync(BleDevice bleDevice) =>
        WriteSlotAsync(bleDevice.SlotId, bleDevice.MacAddress?.ToString() ?? string.Empty, (int)bleDevice.DeviceType,
            (int)bleDevice.ScenarioType, bleDevice.DeviceName ?? string.Empty);

    public Task<Result<DtResponse>> RemoveAsync(int slotId) =>
        WriteSlotAsync(slotId, string.Empty, (int)BleDeviceType.Unknown, (int)BleScenarioType.Unknown, string.Empty);

    private async Task<Result<DtResponse>> WriteSlotAsync(int slotId, string mac, int deviceType, int scenarioType, string name)
    {
        // A slot number outside the BtItems fails with a message and writes nothing.
        if (!BleDescriptors.TryGetValue(slotId, out var slot))
        {
            return Result.Fail<DtResponse>(string.Format(StaticResources.Resources.ParameterDoesNotExistsFmt, slotId));
        }

        // Numbers use the invariant culture so Number can parse them back. Null components or ids
        // of 0 or less are skipped: a slot without a ScenarioType component writes only three
        // values.
        var parameters = new (Component? Component, string Value)[]
            {
                (slot, mac), (slot.DeviceType, deviceType.ToString(CultureInfo.InvariantCulture)),
                (slot.ScenarioType, scenarioType.ToString(CultureInfo.InvariantCulture)), (slot.BleName, name),
            }
            .Where(parameter => parameter.Component?.ParameterId > 0)
            // The name field may be the slot's own parameter; then it keeps the MAC address.
            .DistinctBy(parameter => parameter.Component!.ParameterId)
            .Select(parameter => new RawParameter<int>(parameter.Component!.ParameterId, parameter.Value))
            .ToList();

        return await parametersEditingService.UpdateParametersAsync(ConfigurationId, parameters, false, false, false, false);
    }

    private readonly record struct DeviceConfigurationView(LayoutServices.DeviceConfiguration? DeviceConfiguration)
    {
        public BluetoothView? View => DeviceConfiguration?.Layout.FindElement<BluetoothView>();

        /// <summary>
        /// A null component, a parameter absent from the properties or a null value all give an
        /// empty string.
        /// </summary>
        public string Value(Component? component) =>
            component is null ? string.Empty
            : DeviceConfiguration?.Properties.GetValueOrDefault(component.ParameterId)?.ParameterValue ?? string.Empty;

        /// <summary>
        /// Empty or non-numeric text reads as 0, while "3" gives 3.
        /// </summary>
        public int Number(Component? component) => int.TryParse(Value(component), out var number) ? number : 0;
    }
}
