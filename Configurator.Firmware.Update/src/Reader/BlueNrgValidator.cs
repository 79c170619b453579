/*
 * Parses a BlueNRG image laid out as a head, a sub-header, a blob and a trailer, and checks both
 * magic values and the declared lengths. On success it keeps the major.minor.patch version from
 * the sub-header. ExtractBlueNrgContainer then copies a container with only that version replaced.
 */
namespace Configurator.Firmware.Update.Reader;

using System.IO;
using Jalterex.Firmware;

public class BlueNrgValidator
{
    private const uint HeadMagic = 0x96F3B83D;
    private const ushort TrailMagic = 0x6907;
    
    private readonly byte[] _fileArray;
    
    /// <summary>
    /// Stays null until ValidateFile succeeds.
    /// </summary>
    public Version? Version { get; private set; }

    public BlueNrgValidator(byte[] fileArray)
    {
        this._fileArray = fileArray;
    }
    
    public bool ValidateFile()
    {
        try
        {
            using var reader = new BinaryReader(new MemoryStream(this._fileArray));

            var headMagic = reader.ReadUInt32();
            reader.ReadUInt32(); // HEAD timestamp
            
            var subHeadLength = reader.ReadUInt16(); // SUBHEAD length
            var trailLength = reader.ReadUInt16(); // TRAIL length
            
            var blobLength = reader.ReadUInt32();
            reader.ReadUInt32(); // BLOB_ID_CRC16
            
            var major = reader.ReadByte();
            var minor = reader.ReadByte();
            var patch = reader.ReadUInt16();
            
            reader.ReadUInt32(); // BLOB_TIMESTAMP
            reader.ReadUInt32(); // SUBHEAD_CRC32
            
            // Skip any extras in sub-header beyond the fixed 32 bytes
            const int subheadBase = sizeof(UInt32) * 6 + sizeof(UInt16) * 3 + sizeof(byte) * 2;
            // The 32 fixed bytes include the 8 head bytes. For example, a declared length of 40
            // skips 8 extra bytes.
            var extra = subHeadLength - subheadBase;
            if (extra > 0)
            {
                reader.ReadBytes(extra);
            }
            
            // A length above int.MaxValue becomes negative here, so ReadBytes throws and the
            // method returns false.
            reader.ReadBytes((int)blobLength); // BLOB
            
            var trailMagic = reader.ReadUInt16(); // TRAIL_MAGIC
            
            // Magic checks run only after the full read, so a truncated file fails earlier through
            // EndOfStreamException.
            if (headMagic != HeadMagic) return false;
            if (trailMagic != TrailMagic) return false;
            
            // The lengths are summed as uint and must fit within the whole array.
            if ((uint)subHeadLength + blobLength + trailLength > this._fileArray.Length) return false;

            this.Version = new Version(major, minor, patch);
            return true;
        }
        catch (Exception)
        {
            // Any read or argument exception means the image is invalid.
            return false;
        }
    }

    /// <summary>
    /// Precondition: ValidateFile returned true; otherwise Version is null.
    /// </summary>
    public FrameContainer ExtractBlueNrgContainer(FrameContainer fullContainer)
    {
        return new FrameContainer(
            this.Version!, 
            fullContainer.DeviceId, 
            fullContainer.SpecId, 
            fullContainer.Image, 
            fullContainer.Devices, 
            fullContainer.Firmwares, 
            fullContainer.Properties, 
            fullContainer.Frames);
    }
}
