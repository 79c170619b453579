/*
 * XML model of a custom table: a name, a type, numeric increment and column count, an optional
 * list of rows, and a presets flag. The type attribute is read and written as text through
 * TypeString, and the enum-typed Type property is what code uses.
 */
using EnsureThat;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Layout.ModelBases;

namespace MetadataGenerator.Models.Layout.CustomTable;

[SuppressMessage("Reliability", "S1104:Fields should not have public accessibility",
    Justification = "Public properties are common in the model classes.")]
public class CustomTable
{
    [XmlAttribute]
    public string Name { get; set; } = null!;

    [XmlAttribute(nameof(Type))]
    public string TypeString
    {
        get => Type.ToString();
        // Parsing ignores case. Text that does not name a CustomTableType gives Unknown, so
        // deserialization does not fail.
        set
        {
            if (System.Enum.TryParse(value, true, out CustomTableType type))
            {
                Type = type;
            }
            else
            {
                Type = CustomTableType.Unknown;
            }
        }
    }

    /// <summary>
    /// Excluded from XML so that the attribute is written only once, through TypeString.
    /// </summary>
    [XmlIgnore]
    public CustomTableType Type { get; set; }

    [XmlAttribute]
    public int Increment { get; set; }

    [XmlAttribute]
    public int ColumnCount { get; set; }

    [XmlElement(nameof(Row))]
    public List<Row>? Rows { get; set; }

    [XmlAttribute]
    [SuppressMessage("Naming", "CA1720:Identifier contains type name", Justification = "Reviewed")]
    public bool NoPresets { get; set; }
}
