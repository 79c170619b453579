/*
 * Describes the Table elements of a geofence file structure, giving each table's name, whether it
 * is optional, and its field text.
 */
using System.Xml.Serialization;

namespace MetadataGenerator.Models.Base.Geofence;

public class FileStructure : Component
{
    [XmlElement("Table")]
    public List<FileTable> Tables { get; set; }

}

public class FileTable
{
    [XmlAttribute]
    public string Name { get; set; }

    [XmlAttribute("Optional")]
    public bool IsOptional { get; set; }

    [XmlText]
    public string Fields { get; set; }
}
