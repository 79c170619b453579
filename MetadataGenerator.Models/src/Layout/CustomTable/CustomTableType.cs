/*
 * Lists kinds of custom tables, with Unknown as the last value.
 */
namespace MetadataGenerator.Models.Layout.CustomTable;

public enum CustomTableType
{
    CustomSensorTable,

    UniversalBle,

    SmsEventList,

    /// <summary>
    /// Unknown
    /// </summary>
    Unknown,
}
