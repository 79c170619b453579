namespace Configurator.Firmware.Update;

using Configurator.Firmware.Models;
using Configurator.Firmware.Update.Reader;

/// <inheritdoc />
public class FirmwareContainerUnpackerWrapper : IFirmwareContainerUnpacker
{
    /// <inheritdoc />
    public IFirmwareContainer? GetFirmwareFrameContainer(FirmwareConfiguration configuration)
    {
        return FirmwareContainerUnpacker.GetFirmwareFrameContainer(configuration);
    }

    /// <inheritdoc />
    public IFirmwareContainer? GetFirmwareFrameContainer(UpdateParameters configuration)
    {
        // Unlike the configuration overload, this path applies no BlueNRG validation or
        // minification and lets load errors propagate.
        // Bytes given in memory (a bundle entry) are used; only without them is FilePath read.
        var frameContainer = Jalterex.Firmware.ContainerLoader.FromBytes(configuration.GetFileDataAsync().GetAwaiter().GetResult().Span);
        if (frameContainer is null)
        {
            // A null loader result is turned into null rather than wrapped.
            return null;
        }
        
        return new FrameContainerWrapper(frameContainer);

    }
}
