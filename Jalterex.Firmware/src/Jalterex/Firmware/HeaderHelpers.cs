/*
 * Declares fixed-size binary layouts and constants for firmware images. These cover eight-byte
 * record headers, 420-byte image blocks, 932-byte image entries holding sixteen 32-byte table
 * entries, and 56-byte file records, plus the numeric codes stored in their kind, type and status
 * fields. The structs hold no logic: their field order and the Size values on the nested
 * StructLayout structs fix every byte offset, so they can be marshalled straight from a byte
 * buffer. Each size constant equals the sum of its fields, so resizing or reordering any field
 * shifts every later offset and breaks that match.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace Jalterex.Firmware;

internal class HeaderHelpers
{
  internal const uint MagicOne = 5066061;
  internal const uint MagicTwo = 1162167621;
  internal const uint BlockSize = 32;
  internal const uint DefaultLimit = 10;

  /// <summary>
  /// Masks with 0xFFFFFF to keep the low 24 bits; with HighByte it splits a value into its top byte
  /// and the other 24 bits, e.g. 0x12345678 gives 0x345678 here and 0x12 from HighByte.
  /// </summary>
  internal static uint LowBits24(uint value) => value & 16777215u;

  /// <summary>
  /// The shift is unsigned, so the result is always 0 to 255 with no sign extension.
  /// </summary>
  internal static uint HighByte(uint value) => value >> 24;

  /// <summary>
  /// Backed by ushort, so it fills two bytes of RecordHeader; a value read from data that matches
  /// no member still converts without error.
  /// </summary>
  internal enum RecordKind : ushort
  {
    Code0 = 0,
    Code1 = 1,
    Code2 = 2,
    Code3 = 3,
    Code4 = 4,
    Code5 = 5,
    Code6 = 6,
    Code7 = 7,
    Code8 = 8,
    Code9 = 9,
    Code10 = 10, // 0x000A
    Code11 = 11,
    Code12 = 12,
    Code13 = 13,
    Code14 = 14,
    Code15 = 15,
    Code16 = 256, // 0x0100
    Code17 = 512, // 0x0200
    Code18 = 513, // 0x0201
    Code19 = 514, // 0x0202
    Code20 = 515, // 0x0203
    Code21 = 516, // 0x0204
    Code22 = 517, // 0x0205
    Code23 = 518, // 0x0206
    Code24 = 519, // 0x0207
    Code25 = 520, // 0x0208
    Code26 = 521, // 0x0209
    Code27 = 522, // 0x020A
    Code28 = 523, // 0x020B
    Code29 = 524, // 0x020C
    Code30 = 525, // 0x020D
    Code31 = 526, // 0x020E
    Code32 = 768, // 0x0300
    Code33 = 769, // 0x0301
    Code34 = 2304, // 0x0900
    Code35 = 65535, // 0xFFFF
  }

  internal struct Signature
  {
    /// <summary>
    /// A single 32-bit field, so marshalling it reads exactly four bytes.
    /// </summary>
    public uint Value;
  }

  /// <summary>
  /// The four-byte Offset, two-byte Size and two-byte Kind make the eight bytes named by
  /// HeaderSize, and block, entry and file record layouts all begin with one.
  /// </summary>
  internal struct RecordHeader
  {
    public const int HeaderSize = 8;
    public uint Offset;
    public ushort Size;
    public HeaderHelpers.RecordKind Kind;
  }
}

internal class PackageConstants
{
  internal const string PackageIdKey = "DL_PACKAGE_ID";

  internal enum PresenceFlag : int
  {
    Off = 0,
    On = 1,
  }

  /// <summary>
  /// Fields total 8+16+128+64+1+3+4+4+128+64 = 420 bytes, matching BlockLength; the one-byte Flags
  /// and three-byte Tag together keep Length on a four-byte boundary at offset 220.
  /// </summary>
  internal struct ImageBlock
  {
    public const int BlockLength = 420;
    public HeaderHelpers.RecordHeader Header;
    public BlockDigest16 Digest;
    public BlockPadding128 Reserved;
    public BlockPayload64 Payload;
    public byte Flags;
    public BlockTag3 Tag;
    public uint Length;
    public uint Checksum;
    public BlockInfo128 Info;
    public BlockIndex64 Index;

    /// <summary>
    /// Size forces 128 bytes although only one field is declared; the named field covers just the
    /// first four bytes, and the rest is reachable only through the struct's memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 128)]
    [UnsafeValueType]
    public struct BlockInfo128
    {
      public uint Value;
    }

    [StructLayout(LayoutKind.Sequential, Size = 128)]
    [UnsafeValueType]
    public struct BlockPadding128
    {
      public byte Data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 3)]
    [UnsafeValueType]
    public struct BlockTag3
    {
      public byte Data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [UnsafeValueType]
    public struct BlockDigest16
    {
      public byte Data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    [UnsafeValueType]
    public struct BlockPayload64
    {
      public byte Data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    [UnsafeValueType]
    public struct BlockIndex64
    {
      public uint Value;
    }
  }

  /// <summary>
  /// Repeats the 420-byte ImageBlock layout, then adds sixteen 32-byte TableEntry slots
  /// (m_extra_info_0 and Entry0 to Entry14): 420 + 16 × 32 = 932, matching EntryPage.
  /// </summary>
  internal struct ImageEntry
  {
    public const int EntryPage = 932;
    public const int EntryDigestLength = 16;
    public HeaderHelpers.RecordHeader Header;
    public EntryDigest16 Digest;
    public EntryPadding128 Reserved;
    public EntryPayload64 Payload;
    public byte Flags;
    public EntryTag3 Tag;
    public uint Length;
    public uint Checksum;
    public EntryInfo128 Info;
    public EntryIndex64 Index;
    public PackageConstants.TableEntry m_extra_info_0;
    public PackageConstants.TableEntry Entry0;
    public PackageConstants.TableEntry Entry1;
    public PackageConstants.TableEntry Entry2;
    public PackageConstants.TableEntry Entry3;
    public PackageConstants.TableEntry Entry4;
    public PackageConstants.TableEntry Entry5;
    public PackageConstants.TableEntry Entry6;
    public PackageConstants.TableEntry Entry7;
    public PackageConstants.TableEntry Entry8;
    public PackageConstants.TableEntry Entry9;
    public PackageConstants.TableEntry Entry10;
    public PackageConstants.TableEntry Entry11;
    public PackageConstants.TableEntry Entry12;
    public PackageConstants.TableEntry Entry13;
    public PackageConstants.TableEntry Entry14;

    [StructLayout(LayoutKind.Sequential, Size = 128)]
    [UnsafeValueType]
    public struct EntryInfo128
    {
      public uint Value;
    }

    [StructLayout(LayoutKind.Sequential, Size = 128)]
    [UnsafeValueType]
    public struct EntryPadding128
    {
      public byte Data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 3)]
    [UnsafeValueType]
    public struct EntryTag3
    {
      public byte Data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [UnsafeValueType]
    public struct EntryDigest16
    {
      public byte Data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    [UnsafeValueType]
    public struct EntryPayload64
    {
      public byte Data;
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    [UnsafeValueType]
    public struct EntryIndex64
    {
      public uint Value;
    }
  }

  internal enum ImageKind : int
  {
    Kind0 = 0,
    Kind1 = 1,
    Kind2 = 2,
  }

  /// <summary>
  /// The two-byte RecordKind, two-byte Flags, three uints and 16-byte Info add up to the 32 bytes
  /// in EntrySize.
  /// </summary>
  internal struct TableEntry
  {
    public const int EntrySize = 32; // 0x00000020
    public FileInfoConstants.FileRecordKind RecordKind;
    public TableFlags2 Flags;
    public uint Offset;
    public uint Size;
    public uint Crc;
    public TableInfo16 Info;

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [UnsafeValueType]
    public struct TableInfo16
    {
      public uint Value;
    }

    [StructLayout(LayoutKind.Sequential, Size = 2)]
    [UnsafeValueType]
    public struct TableFlags2
    {
      public byte Data;
    }
  }
}

internal class FileInfoConstants
{
  public const uint OneMegabyte = 1048576;
  public const uint HighBit = 2147483648;
  /// <summary>
  /// MaxValue, AllOnes and Sentinel are all 0xFFFFFFFF, so a comparison against any one of them
  /// gives the same result.
  /// </summary>
  public const uint MaxValue = 4294967295;
  public const uint AllOnes = 4294967295;
  public const uint Sentinel = 4294967295;
  public const uint Zero = 0;
  public const uint One = 1;
  public const uint Two = 2;

  /// <summary>
  /// Builds a new ten-byte array on each call, including the trailing zero byte, so a caller may
  /// change it without affecting others.
  /// </summary>
  public static byte[] GetSignature() => Encoding.ASCII.GetBytes("FILE_INFO\0");

  /// <summary>
  /// Several names share a value (Code11/Code12, Code22/Code23, Code27/Code28, Code30/Code31,
  /// Code34/Code35, Code38/Code39, Code42/Code43), so turning such a value back into a name does
  /// not pick one specific member.
  /// </summary>
  internal enum FileRecordKind : ushort
  {
    Code0 = 0,
    Code1 = 1,
    Code2 = 2,
    Code3 = 3,
    Code4 = 4,
    Code5 = 5,
    Code6 = 6,
    Code7 = 7,
    Code8 = 8,
    Code9 = 9,
    Code10 = 10, // 0x000A
    Code11 = 256, // 0x0100
    Code12 = 256, // 0x0100
    Code13 = 257, // 0x0101
    Code14 = 258, // 0x0102
    Code15 = 259, // 0x0103
    Code16 = 260, // 0x0104
    Code17 = 261, // 0x0105
    Code18 = 262, // 0x0106
    Code19 = 263, // 0x0107
    Code20 = 264, // 0x0108
    Code21 = 383, // 0x017F
    Code22 = 384, // 0x0180
    Code23 = 384, // 0x0180
    Code24 = 385, // 0x0181
    Code25 = 386, // 0x0182
    Code26 = 387, // 0x0183
    Code27 = 512, // 0x0200
    Code28 = 512, // 0x0200
    Code29 = 513, // 0x0201
    Code30 = 768, // 0x0300
    Code31 = 768, // 0x0300
    Code32 = 769, // 0x0301
    Code33 = 770, // 0x0302
    Code34 = 1024, // 0x0400
    Code35 = 1024, // 0x0400
    Code36 = 1025, // 0x0401
    Code37 = 1026, // 0x0402
    Code38 = 1152, // 0x0480
    Code39 = 1152, // 0x0480
    Code40 = 1153, // 0x0481
    Code41 = 1280, // 0x0500
    Code42 = 28672, // 0x7000
    Code43 = 28672, // 0x7000
    Code44 = 28673, // 0x7001
    Code45 = 28674, // 0x7002
    Code46 = 28675, // 0x7003
    Code47 = 28676, // 0x7004
    Code48 = 28677, // 0x7005
    Code49 = 28678, // 0x7006
    Code50 = 28679, // 0x7007
    Code51 = 28927, // 0x717F
    Code52 = 65535, // 0xFFFF
  }

  /// <summary>
  /// Byte-backed, so it fills exactly one byte of FileRecord.
  /// </summary>
  internal enum FileStatus : byte
  {
    Level0 = 0,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Level6 = byte.MaxValue, // 0xFF
  }

  internal enum FileType : byte
  {
    Phase0 = 0,
    Phase1 = 1,
    Phase2 = 2,
    Phase3 = 3,
    Phase4 = 4,
    Phase5 = 5,
    Phase6 = 6,
    Phase7 = 7,
    Phase8 = byte.MaxValue, // 0xFF
  }

  /// <summary>
  /// Header 8 + Tail 12 + Offset 4 + Kind 2 + State 1 + Mode 1 + Time, Stamp and Version 12 + four
  /// reserved uints 16 = 56 bytes, matching RecordSize; State holds a FileType and Mode a
  /// FileStatus.
  /// </summary>
  internal struct FileRecord
  {
    public const int RecordSize = 56;
    public HeaderHelpers.RecordHeader Header;
    public FileRecordTail12 Tail;
    public uint Offset;
    public FileRecordKind Kind;
    public FileType State;
    public FileStatus Mode;
    public uint Time;
    public uint Stamp;
    public uint Version;
    public uint Reserved1;
    public uint Reserved2;
    public uint Reserved3;
    public uint Reserved4;

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    [UnsafeValueType]
    public struct FileRecordTail12
    {
      public byte Data;
    }
  }
}
