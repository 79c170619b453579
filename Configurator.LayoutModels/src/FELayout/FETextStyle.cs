using System.Text.Json.Serialization;
using Configurator.Base.Converters;

namespace Configurator.LayoutModels.FELayout;

/// <summary>
/// Inherit is member 0, so an unset style is Inherit rather than Normal, and Strong is 2.
/// </summary>
[JsonConverter(typeof(JsonStringEnumWebConverter))]
public enum FETextStyle
{
    Inherit,
    Normal,
    
    /// <summary>
    /// Bold
    /// </summary>
    Strong,
    Header1,
    Header2,
    Header3,
    Code,
    
    /// <summary>
    /// Light
    /// </summary>
    Emphasis1,
    
    /// <summary>
    /// Medium
    /// </summary>
    Emphasis2,
    
    /// <summary>
    /// Dark
    /// </summary>
    Emphasis3,
    Italic,

    /// <summary>
    /// Kept on one page with the text that follows
    /// </summary>
    NoPageBreak,
    H1 = Header1
}
