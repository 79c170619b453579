using Configurator.Firmware.Models;
using Jalterex.Firmware.Tests;
using Semver;

namespace Configurator.Firmware.Update.Tests;

public class FirmwareContainerUnpackerWrapperTests
{
    private readonly FirmwareContainerUnpackerWrapper _unpacker = new();

    /// <summary>
    /// Writes the image into a container that admits IMEI "111", opens it, then deletes the file.
    /// The container is used only after the file is gone, so it has to hold its own bytes.
    /// </summary>
    private IFirmwareContainer? Open(byte[] image, bool minify, bool blueNrg)
    {
        var path = Path.GetTempFileName();
        File.WriteAllBytes(path, TestImages.Container(image, ["111"], []));
        try
        {
            return _unpacker.GetFirmwareFrameContainer(new FirmwareConfiguration(path, "111", new SemVersion(1, 0, 0), minify, blueNrg));
        }
        finally
        {
            File.Delete(path);
        }
    }

    /// <summary>Header, 32-byte sub-header (version 1.2.3), 4-byte blob, trail magic.</summary>
    private static byte[] BlueNrg(ushort trailMagic)
    {
        // BinaryWriter writes little-endian, so the order and width of each write fix the byte
        // offsets the validator reads.
        using var stream = new MemoryStream();
        using var writer = new BinaryWriter(stream);
        writer.Write(0x96F3B83D);
        writer.Write(0u);
        writer.Write((ushort)32);
        writer.Write((ushort)2);
        writer.Write(4u);
        writer.Write(0u);
        writer.Write(new byte[] { 1, 2, 3, 0 });
        writer.Write(0UL);
        writer.Write(new byte[] { 9, 9, 9, 9 });
        // The trail value makes up the last two bytes. A wrong one makes the whole image invalid.
        writer.Write(trailMagic);
        writer.Flush();
        return stream.ToArray();
    }

    [Fact]
    public void BlueNrgImageIsValidated()
    {
        var image = BlueNrg(0x6907);
        // BlueNRG images are never minified: the bytes come back unchanged even with minify on.
        Assert.Equal(image, Open(image, minify: true, blueNrg: true)!.GetBytes().ToArray());
        // An image that fails validation opens as null, not as an exception.
        Assert.Null(Open(BlueNrg(0), minify: false, blueNrg: true));
    }

    [Fact]
    public void XimImageIsMinifiedOrKeptWholeWhenItCannotBe()
    {
        var gfh = TestImages.Gfh((1, 0, [1, 2, 3, 4]), (1, 1, new byte[100]));
        // The second partition has CRC field 1, so the minifier drops it. Only the header and the
        // 4-byte partition remain.
        Assert.Equal(TestImages.GfhHeaderSize + 4, Open(gfh, minify: true, blueNrg: false)!.GetSize());
        // 2000 zero bytes are no GFH package. The image is then kept whole rather than failing.
        Assert.Equal(2000, Open(new byte[2000], minify: true, blueNrg: false)!.GetSize());
    }

    [Fact]
    public void BundleContainerIsOpenedFromTheGivenBytes()
    {
        var bytes = TestImages.Container([1, 2, 3], ["111"], []);
        // This overload reads the container from the given bytes; no file is involved.
        var container = _unpacker.GetFirmwareFrameContainer(new UpdateParameters("111", "dtb-in-bundle.e.xim", bytes))!;

        Assert.Equal(new byte[] { 1, 2, 3 }, container.GetBytes().ToArray());
        // The container's firmware list is empty, and that admits any firmware name.
        Assert.True(container.IsImeiAllowed("111") && container.IsFirmwareAllowed("any"));
        Assert.False(container.IsImeiAllowed("222"));
    }
}
