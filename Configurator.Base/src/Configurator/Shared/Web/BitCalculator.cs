using System.Globalization;
using System.Numerics;

namespace Configurator.Shared.Web;

/// <summary>
/// Bit masks written as decimal or 0x-prefixed hexadecimal numbers of any length.
/// </summary>
public static class BitCalculator
{
    public static bool TryParseMask(string mask, out BigInteger value)
    {
        mask = mask.Trim();
        if (mask.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
        {
            // A leading zero keeps the hex value positive.
            return BigInteger.TryParse("0" + mask[2..], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value);
        }

        return BigInteger.TryParse(mask, NumberStyles.None, CultureInfo.InvariantCulture, out value);
    }

    public static int GetBitLength(BigInteger mask) => mask.IsZero ? 0 : (int)mask.GetBitLength();

    public static bool IsMaskBitSet(BigInteger mask, int bit) => bit >= 0 && !(mask >> bit & BigInteger.One).IsZero;

    /// <summary>
    /// How many set bits of the mask lie at or below the given bit.
    /// </summary>
    public static int GetValueOccurrenceByMask(BigInteger mask, int bit)
    {
        var count = 0;
        for (var i = 0; i <= bit; i++)
        {
            if (IsMaskBitSet(mask, i)) count++;
        }

        return count;
    }
}
