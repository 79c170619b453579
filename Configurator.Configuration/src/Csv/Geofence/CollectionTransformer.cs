/*
 * Converts geofence setting values in both directions between stored numeric codes and the text
 * shown in CSV files, picking a lookup table by collection name. GetCsvValue reads a code as a
 * dictionary key, and GetDralavoValue searches the same tables by their text to recover the code.
 * Both directions share one set of static tables, so editing a table changes both conversions at
 * once. A null value, an unknown collection name or an unmatched entry yields null.
 */
namespace Configurator.Configuration.Csv.Geofence;

internal static class CollectionTransformer
{
    /// <summary>
    /// Key lookup uses the dictionaries' default ordinal, case-sensitive comparer, and
    /// GetValueOrDefault gives null for a missing key; for example ("ShapeType", "2") gives
    /// "Polygon" while ("DisEn", "5") gives null. "ShapeType" and "ShapeTypeWithPolygon" share one
    /// table, as do the two activation event type names.
    /// </summary>
    public static string? GetCsvValue(string collectionName, string? value)
    {
        if (value is null)
            return null;

        return collectionName switch
        {
            "ScenarioPrio" => PriorityToCsvValueDictionary.GetValueOrDefault(value),
            "DoutCtrlModes" => DoutCtrlModeToCsvValueDictionary.GetValueOrDefault(value),
            "DisEn" => SpeedLimitEnabledToCsvValueDictionary.GetValueOrDefault(value),
            "DoutCtrlGeozones" => DoutNumberToCsvValueDictionary.GetValueOrDefault(value),
            "PersistentActivationEventType" or "EventActivationEventType" => ActivationEventTypeToCsvValueDictionary.GetValueOrDefault(value),
            "DoutActivationMode" => DoutActivationModeToCsvValueDictionary.GetValueOrDefault(value),
            "ShapeType" or "ShapeTypeWithPolygon" => ShapeTypeToCsvValueDictionary.GetValueOrDefault(value),
            "ManualGeoEvent" => ManualGeoEventToCsvValueDictionary.GetValueOrDefault(value),
            _ => null
        };
    }

    /// <summary>
    /// This is the reverse of GetCsvValue over the same tables, matching text without regard to
    /// case; for example ("ManualGeoEvent", "on exit") returns "1".
    /// </summary>
    public static string? GetDralavoValue(string collectionName, string? value)
    {
        if (value is null)
            return null;

        return collectionName switch
        {
            "ScenarioPrio" => GetKeyByValue(PriorityToCsvValueDictionary, value),
            "DoutCtrlModes" => GetKeyByValue(DoutCtrlModeToCsvValueDictionary, value),
            "DisEn" => GetKeyByValue(SpeedLimitEnabledToCsvValueDictionary, value),
            "DoutCtrlGeozones" => GetKeyByValue(DoutNumberToCsvValueDictionary, value),
            "PersistentActivationEventType" or "EventActivationEventType" => GetKeyByValue(ActivationEventTypeToCsvValueDictionary, value),
            "DoutActivationMode" => GetKeyByValue(DoutActivationModeToCsvValueDictionary, value),
            "ShapeType" or "ShapeTypeWithPolygon" => GetKeyByValue(ShapeTypeToCsvValueDictionary, value),
            "ManualGeoEvent" => GetKeyByValue(ManualGeoEventToCsvValueDictionary, value),
            _ => null
        };
    }

    /// <summary>
    /// Scans every entry linearly and returns the first key whose text matches ignoring case, or
    /// null when none does.
    /// </summary>
    private static string? GetKeyByValue(Dictionary<string, string> dictionary, string value)
    {
        return dictionary.Where(kvp => kvp.Value.Equals(value, StringComparison.OrdinalIgnoreCase)).Select(kvp => kvp.Key).FirstOrDefault();
    }
    
    private static readonly Dictionary<string, string> PriorityToCsvValueDictionary = new()
    {
        { "0", "None" }, { "1", "Low" }, { "2", "High" }
    };

    private static readonly Dictionary<string, string> DoutCtrlModeToCsvValueDictionary = new()
    {
        { "0", "Disabled" }, { "1", "Persistent" }, { "2", "Event" }
    };

    private static readonly Dictionary<string, string> SpeedLimitEnabledToCsvValueDictionary = new()
    {
        { "0", "No" }, { "1", "Yes" }
    };

    /// <summary>
    /// Keys map to themselves, so "0" to "4" pass through unchanged in both directions and any
    /// other number becomes null.
    /// </summary>
    private static readonly Dictionary<string, string> DoutNumberToCsvValueDictionary = new()
    {
        { "0", "0" }, { "1", "1" }, { "2", "2" }, { "3", "3" }, { "4", "4" }
    };

    /// <summary>
    /// Code 0 maps to the text "0", so a "0" read from a CSV converts back to code "0".
    /// </summary>
    private static readonly Dictionary<string, string> ActivationEventTypeToCsvValueDictionary = new()
    {
        { "0", "0" }, { "1", "Outside" }, { "2", "Inside" }, { "3", "Outside and inside" }
    };

    private static readonly Dictionary<string, string> DoutActivationModeToCsvValueDictionary = new()
    {
        { "0", "Timed" }, { "1", "Permanent" }
    };

    private static readonly Dictionary<string, string> ShapeTypeToCsvValueDictionary = new()
    {
        { "0", "Circle" }, { "1", "Rectangle" }, { "2",  "Polygon" }
    };
    
    private static readonly Dictionary<string, string> ManualGeoEventToCsvValueDictionary = new()
    {
        { "0", "No Event" }, { "1", "On Exit" }, { "2", "On Entrance" }, { "3", "On Both" }
    };
}
