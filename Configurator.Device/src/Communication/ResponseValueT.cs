/*
 * Pairs a key with a value in an immutable struct that compares by content. Two instances are
 * equal when both keys and both values match under static object.Equals, which also handles nulls.
 * The == and != operators use the same check.
 */
using System;

namespace Configurator.Device.Communication;

public readonly struct ResponseValueT<TKey, TValue> : IEquatable<ResponseValueT<TKey, TValue>>
{
    public readonly TKey Key;
    public readonly TValue Value;

    public ResponseValueT(TKey key, TValue value)
    {
        Key = key;
        Value = value;
    }

    public bool Equals(ResponseValueT<TKey, TValue> other)
    {
        return Equals(Key, other.Key) && Equals(Value, other.Value);
    }

    public override bool Equals(object? obj)
    {
        return obj is ResponseValueT<TKey, TValue> value && Equals(value);
    }

    public override int GetHashCode()
    {
        // Multiplying the key hash by 397 before the XOR makes a swapped key and value less likely
        // to collide. A null key or value adds 0.
        return (Key?.GetHashCode() ?? 0) * 397 ^ (Value?.GetHashCode() ?? 0);
    }

    public static bool operator ==(ResponseValueT<TKey, TValue> left, ResponseValueT<TKey, TValue> right)
    {
        return left.Equals(right);
    }
    public static bool operator !=(ResponseValueT<TKey, TValue> left, ResponseValueT<TKey, TValue> right)
    {
        return !left.Equals(right);
    }
    
    public override string ToString()
    {
        return $"{Key}: {Value}";
    }
}
