/*
 * Turns a device parameter's string Value into a CfgParameter message according to its
 * ParameterType. ToCfgParameter picks a Set helper by type. Each helper parses Value with the
 * invariant culture and writes IntVal or DoubleVal only when parsing succeeds, so a failed parse
 * leaves the message holding just its Id. That missing value is then detected and logged rather
 * than thrown, and every path returns the message.
 */
using System.Diagnostics;
using System.Globalization;
using Configurator.LayoutModels.Enums;
using Configurator.Shared.Web.Configuration;
using Microsoft.Extensions.Logging;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.ParameterEditor.Models.Parameters;

[DebuggerDisplay("Id={Id}, Value={Value}, ParameterType={ParameterType}")]
public record ParameterObjectWithType : RawDeviceParameter
{
    public ParameterType ParameterType { get; init; }

    public CfgParameter ToCfgParameter(ILogger logger)
    {
        // Id is set first so every returned message still names its parameter, including ones with
        // an unsupported type or an unparsable value.
        var result = new CfgParameter { Id = (ulong)Id };

        // Each case writes one member of the value oneof: all integer widths share IntVal, and
        // both floating types share DoubleVal.
        switch (ParameterType)
        {
            // Both string types copy Value unchanged, with no parsing.
            case ParameterType.String:
            case ParameterType.LString:
                result.StrVal = Value;
                break;
            case ParameterType.Int32:
                SetInt32(result);
                break;
            case ParameterType.UInt32:
                SetUInt32(result);
                break;
            case ParameterType.Int16:
                SetInt16(result);
                break;
            case ParameterType.UInt16:
                SetUint16(result);
                break;
            case ParameterType.Int64:
                SetInt64(result);
                break;
            case ParameterType.UInt64:
                SetUInt64(result);
                break;
            case ParameterType.Byte:
                SetByte(result);
                break;
            case ParameterType.Float:
                SetFloat(result);
                break;
            case ParameterType.Double:
                SetDouble(result);
                break;
            case ParameterType.HHString:
            case ParameterType.FirmwareVersion:
            case ParameterType.IPv4:
            // The listed types fall through to default: they are recognised but not converted. The
            // message returns early with no value after logging, so it skips the parse check
            // below.
            default:
                logger.LogError("Conversion from parameter type `{type}` is not implemented. Parameter Id={paramId}",
                    ParameterType, Id);
                return result;
        }

        // None here means the helper's TryParse failed and no field was written; for example,
        // "300" for Byte is out of range.
        if (result.ValueCase == CfgParameter.ValueOneofCase.None)
        {
            logger.LogError("Failed to parse value `{value}` as parameter type `{type}`. Parameter Id={paramId}", Value,
                ParameterType, Id);
        }

        return result;
    }

    private void SetDouble(CfgParameter result)
    {
        // NumberStyles.Float accepts a sign, a decimal point and an exponent, but not thousands
        // separators. With the invariant culture, "1.5" parses whatever the machine locale is,
        // while "1,5" fails.
        if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double inputValue))
        {
            result.DoubleVal = inputValue;
        }
    }

    private void SetFloat(CfgParameter result)
    {
        if (float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float inputValue))
        {
            // The float is widened into DoubleVal and keeps only float precision; for example,
            // "0.1" is stored as 0.100000001490116.
            result.DoubleVal = inputValue;
        }
    }

    private void SetByte(CfgParameter result)
    {
        // NumberStyles.Integer allows surrounding whitespace and a leading sign, but no decimal
        // point or group separators. So " 42 " parses, while "1,000" and "4.0" fail.
        if (byte.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out byte inputValue))
        {
            result.IntVal = inputValue;
        }
    }

    private void SetUInt64(CfgParameter result)
    {
        if (ulong.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out ulong inputValue))
        {
            // The value is cast to long for IntVal. In an unchecked context, values above
            // long.MaxValue wrap; for example, 18446744073709551615 becomes -1.
            result.IntVal = (long)inputValue;
        }
    }

    private void SetInt64(CfgParameter result)
    {
        if (long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out long inputValue))
        {
            result.IntVal = inputValue;
        }
    }

    private void SetUint16(CfgParameter result)
    {
        if (ushort.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out ushort inputValue))
        {
            result.IntVal = inputValue;
        }
    }

    private void SetInt16(CfgParameter result)
    {
        if (short.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out short inputValue))
        {
            result.IntVal = inputValue;
        }
    }

    private void SetUInt32(CfgParameter result)
    {
        if (uint.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out uint inputValue))
        {
            result.IntVal = inputValue;
        }
    }

    private void SetInt32(CfgParameter result)
    {
        if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int inputValue))
        {
            result.IntVal = inputValue;
        }
    }
}
