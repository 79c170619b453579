namespace MetadataGenerator.Models.Layout;

/// <summary>
/// Kind of layout frame; Base is the default.
/// </summary>
public enum FrameType
{
    /// <summary>
    /// Default 
    /// </summary>
    Base,

    ManualGeofence

}
