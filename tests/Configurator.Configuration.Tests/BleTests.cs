using Configurator.Base.Device;
using Configurator.LayoutModels.Bluetooth;

namespace Configurator.Configuration.Tests;

public class BleTests
{
    [Fact]
    public async Task ABleDeviceIsStoredInASlotAndItsScenarioSwitchedOn()
    {
        using var session = await Session.WithLayoutAsync();

        var device = new BleDevice
        {
            SlotId = 0, MacAddress = MacAddress.Parse("7C:D9:F4:00:11:22"), DeviceName = "Fridge",
            DeviceType = BleDeviceType.EyeSensor, ScenarioType = BleScenarioType.TemperatureHumidity,
        };
        // The device goes into slot 0, which the checks and the delete below address.
        var saved = await session.Ble.SaveBleDeviceAsync(device);

        Assert.True(saved.IsSuccess, saved.Error);
        Assert.Equal(("7C:D9:F4:00:11:22", "4", "3"), (session.Value(2000), session.Value(2002), session.Value(2001)));
        Assert.Equal(("1", "0"), (session.Value(3000), session.Value(3010)));
        // An IBeacon with a temperature/humidity scenario is refused.
        Assert.True((await session.Ble.SaveBleDeviceAsync(new BleDevice { DeviceType = BleDeviceType.IBeacon, ScenarioType = BleScenarioType.TemperatureHumidity })).IsFailure);

        Assert.True((await session.Ble.DeleteBleDeviceAsync(0)).IsSuccess);
        // Deleting the slot empties the MAC and sets the other fields back to "0".
        Assert.Equal(("", "0", "0"), (session.Value(2000), session.Value(2002), session.Value(3000)));
    }
}
