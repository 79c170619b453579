/*
 * Element kinds for the FE layout, serialized through the project's JsonStringEnumWebConverter
 * rather than the standard string converter.
 */
using System.Text.Json.Serialization;
using Configurator.Base.Converters;

namespace Configurator.LayoutModels.FELayout;

[JsonConverter(typeof(JsonStringEnumWebConverter))]
public enum FEElementType
{
    Text,
    Paragraph,
    List,
    Badge,
    Span,
    Hyperlink
}
