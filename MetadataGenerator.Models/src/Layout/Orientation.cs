namespace MetadataGenerator.Models.Layout;

/// <summary>
/// Component container orientation. Also used by box.
/// </summary>
public enum Orientation
{
    /// <summary>
    /// Vertical orientation
    /// </summary>
    Vertical,

    /// <summary>
    /// Horizontal orientation.
    /// </summary>
    Horizontal,

    /// <summary>
    /// Unknown orientation.
    /// </summary>
    Unknown
}
