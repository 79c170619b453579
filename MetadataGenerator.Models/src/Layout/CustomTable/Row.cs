/*
 * XML model of one custom-table row: its index, parameter id and optional placeholder are
 * attributes, and its components sit in a child list.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Layout.ModelBases;

namespace MetadataGenerator.Models.Layout.CustomTable;

[SuppressMessage("Reliability", "S1104:Fields should not have public accessibility",
    Justification = "Public properties are common in the model classes.")]
public class Row
{
    [XmlAttribute]
    public int Index { get; set; }

    [XmlAttribute]
    public int ParameterId { get; set; }

    [XmlAttribute]
    public string? Placeholder { get; set; }

    /// <summary>
    /// Has no XmlElement attribute, so the serializer nests these items under a wrapping Components
    /// element.
    /// </summary>
    public List<Component>? Components { get; set; }
}
