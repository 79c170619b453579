namespace MetadataGenerator.Models.Layout;

/// <summary>
/// Content alignment for layout.
/// </summary>
public enum ContentAlignment
{
    /// <summary>
    ///  Normal alignment.
    /// </summary>
    Normal,

    /// <summary>
    /// Center layout alignment.
    /// </summary>
    Center,

    /// <summary>
    /// Layout space between children alignment.
    /// </summary>
    SpaceBetween,

    /// <summary>
    /// Layout space around children alignment.
    /// </summary>
    SpaceAround,

    /// <summary>
    /// Layout space evenly between children alignment.
    /// </summary>
    SpaceEvenly,

    /// <summary>
    /// Unknown layout alignment.
    /// </summary>
    Unknown
}
