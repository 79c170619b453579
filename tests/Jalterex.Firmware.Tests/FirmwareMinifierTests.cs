using System.Buffers.Binary;
using Jalterex.Firmware.XimMinifier;

namespace Jalterex.Firmware.Tests;

public class FirmwareMinifierTests
{
    private static readonly byte[] Kept1 = [1, 1, 1, 1, 1, 1, 1, 1], Kept2 = [2, 2, 2, 2], Empty = new byte[64];

    /// <summary>
    /// There are four partitions, but only Kept1 and Kept2 are expected in the output; the two
    /// Empty ones are dropped.
    /// </summary>
    private static byte[] Package() => TestImages.Gfh((1, 0, Kept1), (1, 1, Empty), (0, 0, Empty), (1, 0, Kept2));

    [Fact]
    public void MinifyKeepsTheCountedPartitionsAndTheOutputReadsBack()
    {
        using var minifier = FirmwareMinifier.FromByteArray(Package());
        var output = minifier.Minify();

        Assert.Equal(minifier.GetMinifiedSize(), output.Length);
        // 996 header bytes plus 8 + 4 kept bytes gives 1008.
        Assert.Equal(TestImages.GfhHeaderSize + 12, output.Length);
        Assert.Equal([.. Kept1, .. Kept2], output[TestImages.GfhHeaderSize..]);
        // The fourth table entry (index 3, 32 bytes each) holds its offset at +4. After minifying,
        // Kept2 starts right after Kept1, at 996 + 8 = 1004.
        Assert.Equal((uint)TestImages.GfhHeaderSize + 8, BinaryPrimitives.ReadUInt32LittleEndian(output.AsSpan(TestImages.TableOffset + 3 * 32 + 4)));
        using var reread = FirmwareMinifier.FromByteArray(output);
        Assert.Equal(output.Length, reread.GetMinifiedSize());
    }

    [Theory]
    [InlineData(FirmwareMinifierErrorCode.BadHeaderMagic)]
    [InlineData(FirmwareMinifierErrorCode.FileAlreadyMinified)]
    [InlineData(FirmwareMinifierErrorCode.NoAnyValidRegion)]
    [InlineData(FirmwareMinifierErrorCode.OutbufSizeReached)]
    public void MinifyFailsWithAnInvalidOperationException(FirmwareMinifierErrorCode expected)
    {
        // A package whose only partition is (1, 1, Empty) has nothing to keep.
        var input = expected == FirmwareMinifierErrorCode.NoAnyValidRegion ? TestImages.Gfh((1, 1, Empty)) : Package();
        if (expected == FirmwareMinifierErrorCode.BadHeaderMagic) input[0] = 0;
        if (expected == FirmwareMinifierErrorCode.FileAlreadyMinified) input = FirmwareMinifier.FromByteArray(input).Minify();
        // This is the second byte of the first entry's offset. 996 (0x3E4) becomes 0x10E4, which
        // is 4324 and beyond the 1136-byte package.
        if (expected == FirmwareMinifierErrorCode.OutbufSizeReached) input[TestImages.TableOffset + 5] = 0x10; // offset past the end

        using var minifier = FirmwareMinifier.FromByteArray(input);
        var error = Assert.ThrowsAny<InvalidOperationException>(() => minifier.Minify());
        Assert.Equal(expected, Assert.IsType<FirmwareMinifierException>(error).ErrorCode);
    }
}
