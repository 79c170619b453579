namespace Configurator.Firmware.Update.Reader;

using System.Linq;
using Jalterex.Firmware;
using Jalterex.Firmware.XimMinifier;

public static class XimMinificator
{    
    /// <summary>
    /// Extracts minified firmware frames and filters out debug frames from container.
    /// </summary>
    /// <param name="fullContainer">Firmware container.</param>
    /// <returns>New container with minified frames.</returns>
    /// <exception cref="ArgumentException">Frame list is empty in firmware container.</exception>
    /// <exception cref="NotSupportedException">Firmware frame format isn't RAW.</exception>
    public static FrameContainer ExtractMinifiedContainer(FrameContainer fullContainer)
    {
        // Reads from the segment offset to the end of the backing array, ignoring Image.Count.
        var buffer = fullContainer.Image.Array!;
        var offset = fullContainer.Image.Offset;
        
        using var minifier = FirmwareMinifier.FromByteArray(buffer
            .Skip(offset)
            .Take(buffer.Length - offset).ToArray());

        byte[] minifiedFirmware;
        ArraySegment<byte> minifiedImage;
        
        try
        {
            minifiedFirmware = minifier.Minify();
            minifiedImage = new ArraySegment<byte>(minifiedFirmware);
            return new FrameContainer(
                fullContainer.Version, 
                fullContainer.DeviceId, 
                fullContainer.SpecId, 
                minifiedImage, 
                fullContainer.Devices,
                fullContainer.Firmwares, 
                fullContainer.Properties,
                fullContainer.Frames);
        } 
        
        // If cannot minify the firmware, then return original container
        catch (InvalidOperationException)
        {
            // Only InvalidOperationException falls back to the original; other exceptions
            // propagate to the caller.
            return fullContainer;
        }
    }
}
