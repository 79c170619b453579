using Configurator.Base.Communication;
using Configurator.Base.Device;
using Configurator.Communication;
using Configurator.Communication.CommandExecutors;
using Microsoft.Extensions.DependencyInjection;

namespace Configurator.Tests;

public class DeviceRegisterTests
{
    [Fact]
    public async Task TheConnectedDeviceIsTrackedAgainOnceItsSessionAnswersAfterAReboot()
    {
        using var host = StartSession.Host(StartSession.NewFolder());
        var output = new StringWriter();
        await new Commands(host.Services, output).RunAsync(new StringReader("connect SIM1\nlayout\n"));
        var communication = host.Services.GetRequiredService<ICommunication>();
        var register = host.Services.GetRequiredService<DeviceRegister>();

        // A pin change reboots the device; the session waits for it and takes it up again.
        var pins = new Commands(host.Services, output).RunAsync(new StringReader("pins AIN1-DOUT1-DOUT2\n"));
        // Waits up to 10 s, in 20 ms steps, for the link to drop. The arrival below then falls
        // after the reboot has begun.
        for (var waited = 0; waited < 10000 && communication.IsDeviceLinkEstablished; waited += 20)
            await Task.Delay(20);
        // The device is back on its port before the session's link is.
        await register.DeviceArrivedAsync(new PortChangedEventArgs(SimulatedDevices.Port, ConnectionType.COMPort, new DiscoveredDevice(SimulatedDevices.Port)), CancellationToken.None);
        // The pin change ends only once the session has taken the device up again.
        await pins;

        Assert.EndsWith($"{Environment.NewLine}ok{Environment.NewLine}", output.ToString());
        // The device is tracked once, not twice, after both its arrival and the session's return.
        Assert.Equal([SimulatedDevices.Port], register.Devices.Select(device => device.PortName));
        Assert.True(host.Services.GetRequiredService<IPortTracker>().IsConnected(SimulatedDevices.Port));
    }
}
