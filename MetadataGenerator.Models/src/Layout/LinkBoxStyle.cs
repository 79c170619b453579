namespace MetadataGenerator.Models.Layout;

/// <summary>
/// Specialized styles for box modal link.
/// </summary>
public enum LinkBoxStyle
{
    /// <summary>
    /// Bootstrap button primary style.
    /// </summary>
    ButtonPrimary,

    /// <summary>
    /// Bootstrap button secondary style.
    /// </summary>
    ButtonSecondary,
        
    /// <summary>
    /// Unknown style.
    /// </summary>
    Unknown
}
