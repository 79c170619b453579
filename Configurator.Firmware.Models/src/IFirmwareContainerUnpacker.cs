/*
 * Builds a container from update parameters; a FirmwareConfiguration-typed argument binds to the
 * first overload at compile time.
 */
namespace Configurator.Firmware.Models
{
    public interface IFirmwareContainerUnpacker
    {
        IFirmwareContainer GetFirmwareFrameContainer(FirmwareConfiguration configuration);

        IFirmwareContainer GetFirmwareFrameContainer(UpdateParameters configuration);
    }
}
