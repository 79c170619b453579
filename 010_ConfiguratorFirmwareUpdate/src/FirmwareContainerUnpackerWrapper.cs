namespace Configurator.Firmware.Update;

using Configurator.Firmware.Models;
using Configurator.Firmware.Update.Reader;

/// <inheritdoc />
public class FirmwareContainerUnpackerWrapper : IFirmwareContainerUnpacker
{
    /// <inheritdoc />
    public IFirmwareContainer? GetFirmwareFrameContainer(FirmwareConfiguration configuration)
    {
        var container = FirmwareContainerUnpacker.GetFirmwareFrameContainer(configuration);
        return container;
    }

    /// <inheritdoc />
    public IFirmwareContainer? GetFirmwareFrameContainer(UpdateParameters configuration)
    {
        // Unlike the configuration overload, this path applies no BlueNRG validation or
        // minification and lets load errors propagate.
        var frameContainer = Jalterex.Firmware.ContainerLoader.FromFile(configuration.FilePath);
        if (frameContainer is null)
        {
            // A null loader result is turned into null rather than wrapped.
            return null;
        }
        
        return new FrameContainerWrapper(frameContainer);

    }
}
