using MetadataGenerator.Models.Enum;
using MetadataGenerator.Models.Extensions;

namespace MetadataGenerator.Models.Layout.GenericTable;


/// <summary>
/// General table type enum value.
/// </summary>
public enum TableType
{
    /// <summary>
    /// Table which is full sized with column header names and default row count.
    /// </summary>
    FullSized,

    /// <summary>
    /// Unknown type.
    /// </summary>
    Unknown,

    /// <summary>
    /// Table with minimum user freedom in setting row amounts and nonconfigurable table formatting.
    /// </summary>
    Compact,

    /// <summary>
    /// A simple table with horizontal borders and nonconfigurable table formatting.
    /// </summary>
    Borderless,

    /// <summary>
    /// Plain table; also used when the Type attribute is missing or unknown.
    /// </summary>
    Simple,

    /// <summary>
    /// Table whose first column heading is the name of its container.
    /// </summary>
    Default
}
