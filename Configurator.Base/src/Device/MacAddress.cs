/*
 * Represents a six-byte hardware address with byte-wise equality, hex parsing and colon-separated
 * formatting. Parse accepts six hex pairs, case-insensitively, each optionally separated by a
 * colon or dash. TryParse wraps Parse and falls back to None. AsULong packs the bytes into a
 * number that is cached after the first read.
 */
using System.Buffers.Binary;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Configurator.Base.Device;

public sealed partial class MacAddress : IEquatable<MacAddress>
{
    /// <summary>
    /// None wraps an empty array, so ToString renders it as ":" and both AsULong and GetHashCode
    /// give 0.
    /// </summary>
    public static readonly MacAddress None = new([]);

    private const string MacPattern = @"^(?<b1>[0-9A-F]{2})[:-]?(?<b2>[0-9A-F]{2})[:-]?(?<b3>[0-9A-F]{2})[:-]?(?<b4>[0-9A-F]{2})[:-]?(?<b5>[0-9A-F]{2})[:-]?(?<b6>[0-9A-F]{2})$";

    private readonly byte[] _address;
    private ulong? _macAsUlong;

    public MacAddress(byte[] address)
    {
        _address = address;
    }

    public ulong AsULong
    {
        get
        {
            if (_macAsUlong is ulong result)
                return result;

            // Pads the bytes with zeros to eight and reads them in machine byte order; on
            // little-endian, 00:11:22:33:44:55 becomes 0x554433221100.
            result = _address.Length == 0
                ? 0ul
                : BitConverter.ToUInt64([.. _address, .. new byte[8 - _address.Length]]);
            _macAsUlong = result;
            return result;
        }
    }

    public bool Equals(MacAddress? other)
    {
        if (other is null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        // Addresses of different lengths never compare equal, so None differs from any six-byte
        // address.
        if (_address.Length != other._address.Length)
            return false;

        for (var i = 0; i < _address.Length; i++)
        {
            if (_address[i] != other._address[i])
                return false;
        }

        return true;
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        return obj.GetType() == GetType() && Equals((MacAddress)obj);
    }

    public override string ToString()
    {
        // Non-empty addresses print their first six bytes as uppercase hex pairs, e.g.
        // 0A:1B:2C:3D:4E:5F.
        return _address.Length == 0
            ? ":"
            : $"{_address[0]:X2}:{_address[1]:X2}:{_address[2]:X2}:{_address[3]:X2}:{_address[4]:X2}:{_address[5]:X2}";
    }

    public byte[] GetAddressBytes()
    {
        // Returns a copy, so changing the result leaves this address unchanged.
        var bytes = new byte[_address.Length];
        Buffer.BlockCopy(_address, 0, bytes, 0, _address.Length);
        return bytes;
    }

    public static MacAddress Parse(string address)
    {
        // Null input yields None instead of an exception, while an empty or non-matching string
        // throws FormatException.
        if (address is null)
            return None;

        // Each group is exactly two hex digits, so every byte.Parse succeeds; both
        // "aa-bb-cc:dd:ee:ff" and "AABBCCDDEEFF" parse.
        var m = MacRegex().Match(address);
        return m.Success
            ? new MacAddress([
                byte.Parse(m.Groups["b1"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture),
                byte.Parse(m.Groups["b2"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture),
                byte.Parse(m.Groups["b3"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture),
                byte.Parse(m.Groups["b4"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture),
                byte.Parse(m.Groups["b5"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture),
                byte.Parse(m.Groups["b6"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture),
            ]) :
            throw new FormatException($"Mac address '{address}' is not in a valid format");
    }

    public static bool TryParse(string hexString, out MacAddress macAddress)
    {
        try
        {
            macAddress = Parse(hexString);
            return true;
        }
        catch (Exception)
        {
            // Any failure reports false with None.
            macAddress = None;
            return false;
        }
    }

    [GeneratedRegex(MacPattern, RegexOptions.IgnoreCase)]
    private static partial Regex MacRegex();

    public override int GetHashCode()
    {
        // Combines the first four bytes as a uint with the next two as a ushort, consistent with
        // the byte-wise Equals for six-byte addresses.
        return _address.Length == 0
            ? 0
            : HashCode.Combine(
                BitConverter.ToUInt32(_address, 0),
                _address.Length > 4
                    ? BitConverter.ToUInt16(_address, 4)
                    : 0);
    }
}
