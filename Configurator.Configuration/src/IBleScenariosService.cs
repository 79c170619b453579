using Configurator.LayoutModels.Bluetooth;
using Configurator.ParameterEditor.Models.Response;
using Configurator.Shared.Web;

namespace Configurator.Base.Bluetooth;

public interface IBleScenariosService
{
    Task<Result<DtResponse>> SaveBleDeviceAsync(BleDevice bleDevice);
    Task<Result<DtResponse>> DeleteBleDeviceAsync(int slotId);
}

/// <summary>
/// The Bluetooth slots of a configuration: what each slot describes, which scenarios each device
/// type allows, and the devices stored in the slots.
/// </summary>
public interface IBleParameterStorage
{
    int ConfigurationId { get; }
    IReadOnlyDictionary<int, BleDevice> StoredDevices { get; }
    IReadOnlyDictionary<BleDeviceType, ICollection<BleScenarioType>> AllowedScenarios { get; }
    IReadOnlyDictionary<int, BtItem> BleDescriptors { get; }
    Task<Result<DtResponse>> StoreAsync(BleDevice bleDevice);
    Task<Result<DtResponse>> RemoveAsync(int slotId);
}
