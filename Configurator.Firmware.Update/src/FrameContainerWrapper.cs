/*
 * Adapts a loaded FrameContainer to IFirmwareContainer, exposing allow-list checks and the image
 * bytes.
 */
namespace Configurator.Firmware.Update;

using Configurator.Firmware.Models;
using Jalterex.Firmware;

/// <inheritdoc />
public class FrameContainerWrapper : IFirmwareContainer
{
    private readonly FrameContainer _frameContainer;

    public FrameContainerWrapper(FrameContainer frameContainer)
    {
        this._frameContainer = frameContainer;
    }
    
    /// <inheritdoc />
    public bool IsFirmwareAllowed(string firmwareVersion)
    {
        // An empty firmware list means no restriction, so any version passes; otherwise the string
        // must appear in the list.
        return this._frameContainer.Firmwares.Count == 0 || this._frameContainer.Firmwares.Contains(firmwareVersion);
    }

    /// <inheritdoc />
    public bool IsImeiAllowed(string imei)
    {
        // Same rule for IMEIs: an empty device list admits every device.
        return this._frameContainer.Devices.Count == 0 || this._frameContainer.Devices.Contains(imei);
    }

    /// <inheritdoc />
    public ReadOnlyMemory<byte> GetBytes() => this._frameContainer.Image;

    /// <inheritdoc />
    public int GetSize() => this._frameContainer.Image.Count;
}
