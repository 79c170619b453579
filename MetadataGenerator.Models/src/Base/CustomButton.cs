/*
 * Component for a custom button with a fixed CustomButton type, adding a response acknowledgement
 * id and a timeout.
 */
using MetadataGenerator.Models.Enum;
using System.Xml.Serialization;

namespace MetadataGenerator.Models.Base;

public class CustomButton : Component
{
    public override ComponentType ComponentType { get { return ComponentType.CustomButton; } }

    [XmlAttribute]
    public string ResponseAckId { get; set; }

    [XmlAttribute]
    public long Timeout { get; set; }
}
