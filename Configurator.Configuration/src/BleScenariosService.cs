/*
 * Saves and deletes BLE device slots while keeping a set of IO item priority parameters in step
 * with each slot's scenario. SaveBleDeviceAsync checks the scenario against the storage's allowed
 * list, turns off the previously stored scenario if it differs, stores the device, and then turns
 * the new scenario on. DeleteBleDeviceAsync removes the slot and turns its scenario off. Turning
 * on sets the priority parameter of each matching IO item to "1", and turning off restores each
 * priority's default; both find the items in the layout and write through the parameter editing
 * service. The responses of the steps are merged into one DtResponse, and the first failure is
 * returned as it is.
 */
using Configurator.Base.Bluetooth;
using Configurator.Base.Configuration;
using Configurator.Data.Common.Interfaces;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Bluetooth;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.IoItems;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Models.Response;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using Configurator.StaticResources;

namespace Configurator.Configuration;

public class BleScenariosService : IBleScenariosService
{
    private readonly IBleParameterStorage _bleParameterStorage;
    private readonly IDataService _dataService;
    private readonly IParametersEditingService _parametersEditingService;

    public BleScenariosService(IBleParameterStorage bleParameterStorage, IDataService dataService,
        IParametersEditingService parametersEditingService)
    {
        _bleParameterStorage = bleParameterStorage;
        _dataService = dataService;
        _parametersEditingService = parametersEditingService;
    }

    public async Task<Result<DtResponse>> SaveBleDeviceAsync(BleDevice bleDevice)
    {
        // None passes this check for any device type; every other scenario needs an
        // AllowedScenarios entry for the device type that contains it.
        if (!IsScenarioAllowed(bleDevice.DeviceType, bleDevice.ScenarioType))
        {
            return Result.Fail<DtResponse>(Resources.BleScenarioNotAllowed);
        }

        var saveDeviceResponse = new DtResponse();
        // Only a slot that already holds a device with a different scenario has its old scenario
        // turned off first; a new slot or an unchanged scenario skips this, and the response
        // starts empty.
        if (_bleParameterStorage.StoredDevices.TryGetValue(bleDevice.SlotId, out var storedDevice) &&
            storedDevice.ScenarioType != bleDevice.ScenarioType)
        {
            var turnOffResult = await TurnScenarioOffAsync(bleDevice.SlotId, storedDevice.ScenarioType );
            if (turnOffResult.IsFailure)
            {
                return turnOffResult;
            }

            // The turn-off response becomes the base that the storing and turn-on responses are
            // merged into.
            saveDeviceResponse = turnOffResult.Value;
        }

        var storingResult = await _bleParameterStorage.StoreAsync(bleDevice);
        if (storingResult.IsFailure)
        {
            return Result.Fail<DtResponse>(storingResult.Error);
        }

        saveDeviceResponse.MergeWith(storingResult.Value);

        // None has nothing to enable, so the method returns after storing; any previous scenario
        // was already turned off above.
        if (bleDevice.ScenarioType == BleScenarioType.None)
        {
            return Result.Ok(saveDeviceResponse);
        }

        var turnOnResult = await TurnScenarioOnAsync(bleDevice);
        if (turnOnResult.IsFailure)
        {
            return turnOnResult;
        }

        saveDeviceResponse.MergeWith(turnOnResult.Value);

        return Result.Ok(saveDeviceResponse);
    }

    public async Task<Result<DtResponse>> DeleteBleDeviceAsync(int slotId)
    {
        // An unknown slot is not an error: an empty successful response is returned and nothing is
        // changed.
        if (!_bleParameterStorage.StoredDevices.TryGetValue(slotId, out var bleDevice))
        {
            return Result.Ok(new DtResponse());
        }

        // Storage is updated before the priorities are reset, so if the reset fails the device is
        // already removed and that failure is returned.
        var deleteResult = await _bleParameterStorage.RemoveAsync(slotId);
        if (deleteResult.IsFailure)
        {
            return deleteResult;
        }

        // A stored scenario of None makes TurnScenarioOffAsync reset every AVL id of the slot's
        // descriptor, not just one scenario's ids.
        var unsuspendResult = await TurnScenarioOffAsync(bleDevice.SlotId, bleDevice.ScenarioType);
        if (unsuspendResult.IsFailure)
        {
            return unsuspendResult;
        }

        deleteResult.Value.MergeWith(unsuspendResult.Value);

        return deleteResult;
    }

    private bool IsScenarioAllowed(BleDeviceType deviceType, BleScenarioType scenarioType)
    {
        // && binds tighter than ||, so this reads as None, or (an entry for the type exists and it
        // contains the scenario).
        return scenarioType == BleScenarioType.None ||
               _bleParameterStorage.AllowedScenarios.TryGetValue(deviceType, out var allowedScenarios) &&
               allowedScenarios.Contains(scenarioType);
    }

    /// <summary>
    /// A missing layout throws instead of returning a failed Result, so the exception leaves
    /// SaveBleDeviceAsync or DeleteBleDeviceAsync. Items without a Priority are filtered out here,
    /// which is what lets the callers dereference Priority with !.
    /// </summary>
    private async Task<IoItem[]> LocateIoItemsAsync(int[] avlIds)
    {
        var layout = await _dataService.GetLayoutAsync(_bleParameterStorage.ConfigurationId);
        if (layout is null)
        {
            throw new InvalidOperationException(Resources.GetLayoutFail);
        }

        return 
            layout
                .FindAllIoItems()
                .Where(io => avlIds.Contains(io.AvlId) && io.Priority != null)
                .ToArray();
    }

    private async Task<Result<DtResponse>> TurnScenarioOnAsync(BleDevice device)
    {
        // The slot's descriptor maps the chosen scenario to the AVL ids whose IO items it needs.
        var desiredAvlIds = _bleParameterStorage.BleDescriptors[device.SlotId].ScenarioType
            .GetScenarioAvlIds(device.ScenarioType);
        var matchingItems = await LocateIoItemsAsync(desiredAvlIds);

        var ioItemParameters = matchingItems
            .Select(item => new RawParameter<int>() { Id = item.Priority!.ParameterId, Value = "1" })
            .ToList();

        return await _parametersEditingService.UpdateParametersAsync(ConfigurationConstants.ConfigurationId,
            ioItemParameters,
            false, false, false, false);
    }

    private async Task<Result<DtResponse>> TurnScenarioOffAsync(int slotId, BleScenarioType scenarioType)
    {
        // For None, all AVL ids known to the descriptor are reset; otherwise only the ids of the
        // given scenario are.
        var avlIds = scenarioType == BleScenarioType.None
            ? _bleParameterStorage.BleDescriptors[slotId].ScenarioType.GetAllAvlIds()
            : _bleParameterStorage.BleDescriptors[slotId].ScenarioType.GetScenarioAvlIds(scenarioType);
        var matchingItems = await LocateIoItemsAsync(avlIds);

        // Each priority is restored to its own Default value instead of a fixed "off" value.
        var ioItemParameters = matchingItems
            .Select(item => new RawParameter<int>() { Id = item.Priority!.ParameterId, Value = item.Priority.Default })
            .ToList();

        return await _parametersEditingService.UpdateParametersAsync(ConfigurationConstants.ConfigurationId,
            ioItemParameters,
            false, false, false, false);
    }
}
