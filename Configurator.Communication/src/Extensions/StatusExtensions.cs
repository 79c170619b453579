/*
 * Turns a status I/O value into short text. Byte values become hex, and other values are cut out
 * of the message's JSON text form, with booleans written as 1 or 0.
 */
using Jalterex.Brirenex.ProtoMessages;
using static Jalterex.Brirenex.ProtoMessages.STParamIOElements.Types;

#pragma warning disable IDE0046 // Convert to conditional expression

namespace Configurator.Communication.Extensions;

public static class StatusExtensions
{
    public static string ValueToString(this STParamIOValue ioValue)
    {
        if (ioValue.ValueCase == STParamIOValue.ValueOneofCase.ByteValue)
        {
            // Gives uppercase hex with a 0x prefix, e.g. bytes 0x0A and 0xFF become "0x0AFF".
            return $"0x{Convert.ToHexString(ioValue.ByteValue.ToByteArray())}";
        }
        // Protobuf's ToString gives JSON text of the single set field, like a text ending in ": 5
        // }".
        var resultString = ioValue.ToString();
        // Keeps what follows the last colon; for ": 5 }" that is " 5 }", with any quotes removed.
        var valueStart = resultString.LastIndexOf(':') + 1;
        resultString = resultString.Substring(valueStart, resultString.Length - valueStart).Replace("\"", string.Empty);
        // Drops the closing brace and trims, so " 5 }" becomes "5".
        resultString = resultString.Substring(0, resultString.Length - 1).Trim();
        // "true" becomes "1" and "false" becomes "0".
        if (bool.TryParse(resultString, out var result))
        {
            resultString = $"{Convert.ToInt32(result)}";
        }
        return resultString;
    }
}
