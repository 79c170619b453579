using System.Text;

namespace Jalterex.Firmware;

/// <summary>
/// Reads the firmware container file (.xim and .e.xim alike). Layout, little-endian:
/// the 4 ASCII bytes "XIMC"; the version as a string ("1.2.3"); int32 device id; int32 spec id;
/// the image as a block; the device (IMEI) list and the firmware version list, each an int32
/// count of strings; the properties as an int32 count of key and value string pairs; the frames
/// as an int32 count of blocks. A string is a 7-bit encoded byte length and UTF-8 bytes
/// (BinaryWriter.Write(string)); a block is an int32 length and that many bytes.
/// </summary>
public static class ContainerLoader
{
    private static readonly byte[] Magic = "XIMC"u8.ToArray();

    public static FrameContainer FromFile(string path) => FromBytes(File.ReadAllBytes(path));

    /// <exception cref="InvalidDataException">The bytes are not a container.</exception>
    /// <exception cref="EndOfStreamException">The container is cut short.</exception>
    public static FrameContainer FromBytes(ReadOnlySpan<byte> bytes)
    {
        using var reader = new BinaryReader(new MemoryStream(bytes.ToArray()), Encoding.UTF8);
        if (!reader.ReadBytes(Magic.Length).AsSpan().SequenceEqual(Magic))
        {
            throw new InvalidDataException("Not a firmware container");
        }

        var version = Version.Parse(reader.ReadString());
        var deviceId = reader.ReadInt32();
        var specId = reader.ReadInt32();
        var image = ReadBlock(reader);
        var devices = ReadList(reader, r => r.ReadString());
        var firmwares = ReadList(reader, r => r.ReadString());
        var properties = ReadList(reader, r => KeyValuePair.Create(r.ReadString(), r.ReadString()));
        var frames = ReadList(reader, ReadBlock);
        return new FrameContainer(version, deviceId, specId, new ArraySegment<byte>(image), devices, firmwares,
            new Dictionary<string, string>(properties), frames);
    }

    private static byte[] ReadBlock(BinaryReader reader)
    {
        var length = reader.ReadInt32();
        if (length < 0 || length > reader.BaseStream.Length - reader.BaseStream.Position)
        {
            throw new EndOfStreamException($"Block of {length} bytes does not fit in the container");
        }

        return reader.ReadBytes(length);
    }

    private static List<T> ReadList<T>(BinaryReader reader, Func<BinaryReader, T> readItem)
    {
        var count = reader.ReadInt32();
        var items = new List<T>();
        for (var i = 0; i < count; i++)
        {
            items.Add(readItem(reader));
        }

        return items;
    }
}
