/*
 * Enum helpers: one turns an enum's numeric value into bytes, and the other reads a single
 * attribute from the enum member's field.
 */
namespace Configurator.Base.Extensions;

public static class EnumExtensions
{
    public static byte[] Value(this Enum enumValue)
    {
        // The "X" format pads to the underlying type's width, so an int value 0x1A2B gives
        // "00001A2B" and then the bytes 00 00 1A 2B, most significant first.
        var enumValuedString = enumValue.ToString("X");

        return Enumerable.Range(0, enumValuedString.Length)
            .Where(x => x % 2 == 0)
            .Select(x => Convert.ToByte(enumValuedString.Substring(x, 2), 16))
            .ToArray();
    }

    public static TAttribute? GetAttribute<TAttribute>(this Enum value) where TAttribute : Attribute
    {
        Type type = value.GetType();
        string? name = Enum.GetName(type, value);
        return type.GetField(name)?.GetCustomAttributes(false).OfType<TAttribute>().SingleOrDefault();
    }
}
