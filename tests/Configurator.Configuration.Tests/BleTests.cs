using Configurator.Base.Device;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Bluetooth;
using Configurator.LayoutModels.IoItems;

namespace Configurator.Configuration.Tests;

public class BleTests
{
    private static Segment Io(int avlId, int priorityId) =>
        new() { IoItem = new IoItem { AvlId = avlId, Priority = new IoPriority { ParameterId = priorityId, Default = "0", ParameterType = LayoutModels.Enums.ParameterType.Byte } } };

    [Fact]
    public async Task ABleDeviceIsStoredInASlotAndItsScenarioSwitchedOn()
    {
        var slot = new BtItem
        {
            ParameterId = 5000, ParameterType = LayoutModels.Enums.ParameterType.String,
            DeviceType = new BtDeviceType { ParameterId = 5001, ParameterType = LayoutModels.Enums.ParameterType.Byte },
            ScenarioType = new BtScenarioType
            {
                ParameterId = 5002, ParameterType = LayoutModels.Enums.ParameterType.Byte,
                ScenarioElements = { [BleScenarioType.TemperatureHumidity] = new BtScenarioElement { AvlIds = [25] } },
            },
            BleName = new Component { ParameterId = 5003, ParameterType = LayoutModels.Enums.ParameterType.String },
        };
        var view = new BluetoothView { BtItems = [slot], BtDevices = [new BtDevice { DeviceType = BleDeviceType.EyeSensor, AllowedScenarios = [BleScenarioType.TemperatureHumidity] }] };
        var session = await Session.WithLayoutAsync(Session.FtLayout(new Segment { BluetoothView = view }, Io(25, 6025), Io(26, 6026)));

        var device = new BleDevice
        {
            SlotId = 0, MacAddress = MacAddress.Parse("7C:D9:F4:00:11:22"), DeviceName = "Fridge",
            DeviceType = BleDeviceType.EyeSensor, ScenarioType = BleScenarioType.TemperatureHumidity,
        };
        var saved = await session.Ble.SaveBleDeviceAsync(device);

        Assert.True(saved.IsSuccess, saved.Error);
        Assert.Equal(("7C:D9:F4:00:11:22", "4", "3", "Fridge"), (session.Value(5000), session.Value(5001), session.Value(5002), session.Value(5003)));
        Assert.Equal(("1", "0"), (session.Value(6025), session.Value(6026)));
        Assert.True((await session.Ble.SaveBleDeviceAsync(new BleDevice { DeviceType = BleDeviceType.IBeacon, ScenarioType = BleScenarioType.TemperatureHumidity })).IsFailure);

        Assert.True((await session.Ble.DeleteBleDeviceAsync(0)).IsSuccess);
        Assert.Equal(("0", "0"), (session.Value(5001), session.Value(6025)));
    }
}
