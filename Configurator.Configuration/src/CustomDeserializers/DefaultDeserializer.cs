/*
 * Parses a flat text configuration of the form key:value;key:value into DeviceConfigurationParams.
 * Segments are split on ';' and then on ':'. Numeric keys become raw parameters. Known header
 * keys, matched after lowercasing, set header fields once '_' is turned back into ':'. Any other
 * key is only logged. The public overload rewinds the stream, and disposing the reader also closes
 * that stream.
 */
using Configurator.Base;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using Microsoft.Extensions.Logging;

namespace Configurator.Configuration.CustomDeserializers;

public class DefaultDeserializer : ICustomDeserializer<DeviceConfigurationParams>
{
    private const char KeyValuePairSeparator = ';';
    private const char KeyValueSeparator = ':';
    private const string VersionKey = "configurationversion";
    private const string HwVersionKey = "hwversion";
    private const string TitleKey = "title";
    private const string FmTypeKey = "fmtype";
    private const string SpecIdKey = "specid";
    private const string ApplicationKey = "application";
    private const string AppVersionKey = "appversion";

    private static readonly HashSet<string> ConfigurationHeaderKeys =
    [
        VersionKey, HwVersionKey, TitleKey, FmTypeKey, SpecIdKey, ApplicationKey, AppVersionKey
    ];

    private readonly ILogger _logger;

    public DefaultDeserializer(ILoggerFactory loggerFactory)
    {
        _logger = loggerFactory.GetLogger(this);
    }

    public Result<DeviceConfigurationParams> Deserialize(Stream stream)
    {
        // Rewinds so the whole stream is parsed even if it was already read; this needs a seekable
        // stream.
        stream.Seek(0, SeekOrigin.Begin);
        using var reader = new StreamReader(stream);
        return Deserialize(reader);
    }

    private Result<DeviceConfigurationParams> Deserialize(TextReader reader)
    {
        // Blank or whitespace-only segments, such as the one after a trailing ';', are dropped
        // before splitting on ':'.
        var keyValuePairs = reader
            .ReadToEnd()
            .Split(KeyValuePairSeparator)
            .Where(keyValuePair => !string.IsNullOrWhiteSpace(keyValuePair))
            .Select(keyValuePair => keyValuePair.Split(KeyValueSeparator));

        var configuration = new DeviceConfigurationParams();

        foreach (var keyValuePair in keyValuePairs)
        {
            // Lowercasing makes header keys case-insensitive. Split always returns at least one
            // element, so index 0 exists.
            var key = keyValuePair[0]?.ToLowerInvariant();
            var value = string.Empty;
            // A segment with no ':' gets an empty value. Extra colons are joined back, so "5:a:b"
            // gives key 5 and value "a:b".
            if (keyValuePair.Length == 2)
                value = keyValuePair[1];
            else if (keyValuePair.Length > 2)
                value = string.Join(KeyValueSeparator, keyValuePair[1..]);

            // Numeric keys are checked first, so any key that int.TryParse accepts, including a
            // signed one such as "-1", becomes a raw parameter.
            if (int.TryParse(key, out var parameterId))
            {
                var parameter = new RawDeviceParameter
                {
                    Id = parameterId,
                    Value = value
                };

                configuration.RawParameters.Add(parameter);
            }
            else if (key != null && ConfigurationHeaderKeys.Contains(key))
            {
                // Every '_' in a header value becomes ':'; for example "1_2" becomes "1:2". Values
                // of numeric keys are kept exactly as read.
                var unescapedValue = UnescapeHeaderValue(value);
                SetHeaderValue(configuration, key, unescapedValue);
            }
            else
            {
                // Unknown keys do not fail the parse; they are logged and skipped.
                _logger.LogWarning($"Unknown key found `{key}` while reading configuration file");
            }
        }

        return Result.Ok(configuration);
    }

    private static string UnescapeHeaderValue(string value)
    {
        return value.Replace("_", KeyValueSeparator.ToString());
    }

    private static void SetHeaderValue(DeviceConfigurationParams configuration, string key, string value)
    {
        // application and appversion pass the header check but have no case here, so they are
        // accepted without a warning and not stored.
        switch (key)
        {
            case VersionKey:
                configuration.ConfigurationVersion = value;
                break;
            case HwVersionKey:
                configuration.HwVersion = value;
                break;
            case TitleKey:
                configuration.Title = value;
                break;
            case FmTypeKey:
                configuration.FmType = value;
                break;
            case SpecIdKey:
                // A non-numeric specid makes int.Parse throw instead of producing a failed Result.
                configuration.SpecId = int.Parse(value);
                break;
        }
    }
}
