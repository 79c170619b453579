namespace Jalterex.Firmware;

/// <summary>
/// A firmware container (.xim / .e.xim) as ContainerLoader reads it: the image with the version,
/// device id and specification id it is built for, the IMEIs (Devices) and firmware versions
/// (Firmwares) it may be applied to, where an empty list sets no limit, free-form properties and
/// the frames. Image is its own array, from Offset 0 to the end.
/// </summary>
public sealed record FrameContainer(
    Version Version,
    int DeviceId,
    int SpecId,
    ArraySegment<byte> Image,
    IReadOnlyList<string> Devices,
    IReadOnlyList<string> Firmwares,
    IReadOnlyDictionary<string, string> Properties,
    IReadOnlyList<byte[]> Frames);
