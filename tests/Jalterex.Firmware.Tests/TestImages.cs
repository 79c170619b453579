using System.Buffers.Binary;
using System.Text;

namespace Jalterex.Firmware.Tests;

/// <summary>Builds test inputs: GFH packages and .xim containers (layout as ContainerLoader reads it).</summary>
public static class TestImages
{
    public const int GfhHeaderSize = 996; // FileRecord 56 + ImageEntry 932 + 8
    public const int TableOffset = 476; // FileRecord 56 + m_extra_info_0 at 420

    /// <summary>A GFH package: the header, then each partition's data; a table entry per partition.</summary>
    public static byte[] Gfh(params (ushort Kind, uint Crc, byte[] Data)[] partitions)
    {
        var bytes = new byte[GfhHeaderSize + partitions.Sum(p => p.Data.Length)];
        BinaryPrimitives.WriteUInt32LittleEndian(bytes, 0x4D4D4D);
        Encoding.ASCII.GetBytes("FILE_INFO\0").CopyTo(bytes, 8);
        BinaryPrimitives.WriteUInt32LittleEndian(bytes.AsSpan(32), (uint)bytes.Length); // file length
        BinaryPrimitives.WriteUInt32LittleEndian(bytes.AsSpan(40), GfhHeaderSize); // content offset
        // Data follow the header in partition order, so the first offset is 996 and each later one
        // adds the previous length.
        var offset = GfhHeaderSize;
        // The table sits inside the header, so at most 16 entries fit: entry 15 ends at 972, while
        // entry 16 would end at 1004, past the 996-byte header.
        for (var i = 0; i < partitions.Length; i++)
        {
            // Each entry holds the kind (UInt16) at 0, offset at 4, length at 8 and CRC at 12, all
            // little-endian.
            var entry = bytes.AsSpan(TableOffset + i * 32);
            BinaryPrimitives.WriteUInt16LittleEndian(entry, partitions[i].Kind);
            BinaryPrimitives.WriteUInt32LittleEndian(entry[4..], (uint)offset);
            BinaryPrimitives.WriteUInt32LittleEndian(entry[8..], (uint)partitions[i].Data.Length);
            BinaryPrimitives.WriteUInt32LittleEndian(entry[12..], partitions[i].Crc);
            partitions[i].Data.CopyTo(bytes, offset);
            offset += partitions[i].Data.Length;
        }

        return bytes;
    }

    /// <summary>
    /// Fields go in the order the container reader expects. BinaryWriter prefixes strings with
    /// their length and writes an Int32 as 4 little-endian bytes.
    /// </summary>
    public static byte[] Container(byte[] image, string[] devices, string[] firmwares)
    {
        using var stream = new MemoryStream();
        using var writer = new BinaryWriter(stream, Encoding.UTF8);
        // A UTF-8 literal is written raw, without the length prefix a string gets.
        writer.Write("XIMC"u8);
        writer.Write("1.2.3");
        writer.Write(7);
        writer.Write(9);
        writer.Write(image.Length);
        writer.Write(image);
        foreach (var list in new[] { devices, firmwares })
        {
            writer.Write(list.Length);
            Array.ForEach(list, writer.Write);
        }

        writer.Write(1);
        writer.Write("key");
        writer.Write("value");
        writer.Write(1);
        writer.Write(2);
        writer.Write(new byte[] { 5, 6 });
        // Flush so that every written byte is in the stream before ToArray copies it.
        writer.Flush();
        return stream.ToArray();
    }
}
