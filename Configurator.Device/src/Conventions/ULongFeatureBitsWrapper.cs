/*
 * Keeps a 64-bit mask in which each bit index, named by TFeatureBits, switches one feature on or
 * off. Callers load the whole mask with Set(ulong) or change single bits, then query by enum value
 * or raw index.
 */
using System.Runtime.CompilerServices;

namespace Configurator.Device.Conventions;

public class ULongFeatureBitsWrapper<TFeatureBits> where TFeatureBits : Enum
{
    private ulong _features;

    public bool IsEmpty => _features == 0;

    public IEnumerable<int> GetFeatures()
    {
        // The mask is copied when enumeration starts, so later changes don't affect a running
        // loop. For example, mask 0b101 yields 0, then 2.
        var features = _features;
        const int bitLength = sizeof(ulong) * 8;

        var id = 0;
        while (id < bitLength)
        {
            var bit = 1UL << id;

            if ((features & bit) != 0)
                yield return id;

            id++;
        }
    }

    public bool HasFeature(TFeatureBits featureBit)
    {
        // Reinterprets the enum's storage as an int without boxing, and uses it as the bit index.
        var id = Unsafe.As<TFeatureBits, int>(ref featureBit);
        return HasFeature(id);
    }

    public bool HasFeature(int id)
    {
        // C# takes shift counts modulo 64, so id 64 tests bit 0 and -1 tests bit 63.
        var bit = 1UL << id;

        return (_features & bit) != 0;
    }

    /// <summary>
    /// True only when every listed bit is set; no bits give true.
    /// </summary>
    public bool HasFeatures(params int[] ids) => ids.All(HasFeature);

    public void Clear()
    {
        _features = 0;
    }

    public void EnableAll()
    {
        _features = ulong.MaxValue;
    }

    public void Enable(int id)
    {
        _features |= 1UL << id;
    }

    public void Disable(int id)
    {
        _features &= ~(1UL << id);
    }
    
    public void Set(int id, bool value)
    {
        if (value)
            Enable(id);
        else
            Disable(id);
    }

    public void Set(ulong features)
    {
        _features = features;
    }
}
