using System.Text.Json.Serialization;
using Configurator.Base.Converters;

namespace Configurator.LayoutModels.FELayout;

/// <summary>
/// Represents an element in a FE layout, making it possible to serialize the element as a polymorphic type.
/// Any types that are derived from FEElement must be registered with a <see cref="JsonDerivedTypeAttribute"/>
/// attribute on this class.
/// </summary>
[JsonDerivedType(typeof(FEBadge), "badge")]
[JsonDerivedType(typeof(FEHyperlink), "hyperlink")]
[JsonDerivedType(typeof(FEList), "list")]
[JsonDerivedType(typeof(FEParagraph), "paragraph")]
[JsonDerivedType(typeof(FESpan), "span")]
[JsonDerivedType(typeof(FEText), "text")]
public class FEElement
{
    /// <summary>
    ///  Gets or sets the FE element type
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumWebConverter))]
    public FEElementType Type { get; set; }
}
