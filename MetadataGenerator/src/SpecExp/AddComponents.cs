/*
 * Describes the XML shape of an "Add" element. XmlSerializer turns each child element into the
 * Component subtype mapped to its name and collects them in one list, in document order. The list
 * is exposed through IWithComponentsList.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Bluetooth;
using MetadataGenerator.Models.Base.Geofence;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Base.Rules;
using MetadataGenerator.Models.Base.Table;

namespace MetadataGenerator.SpecExp;

[XmlRoot("Add")]
public sealed class AddComponents : IWithComponentsList
{
    /// <summary>
    /// Stacking XmlElement attributes lets one list hold mixed types. On reading, the element name
    /// picks the type, and unlisted names are skipped as unknown elements. On writing, each item's
    /// runtime type picks its name, and an unlisted type fails serialization.
    /// </summary>
    [XmlElement("List", typeof(List))]
    [XmlElement("GroupBox", typeof(GroupBox))]
    [XmlElement("TextBox", typeof(TextBox))]
    [XmlElement("TextBoxDomain", typeof(TextBoxDomain))]
    [XmlElement("Placeholder", typeof(Placeholder))]
    [XmlElement("Geozones", typeof(Geozones))]
    [XmlElement("TableControl", typeof(TableControl))]
    [XmlElement("IOItem", typeof(IOItem))]
    [XmlElement("CanItem", typeof(CanItem))]
    [XmlElement("Collection", typeof(Collection))]
    [XmlElement("NumberInput", typeof(NumberInput))]
    [XmlElement("DropDownList", typeof(DropDownList))]
    [XmlElement("Dallas", typeof(Dallas))]
    [XmlElement("AveragingConstant", typeof(AveragingConstant))]
    [XmlElement("Bluetooth", typeof(Bluetooth))]
    [XmlElement("Bluetooth40", typeof(Bluetooth40))]
    [XmlElement("Rs232Rs485", typeof(Rs232Rs485))]
    [XmlElement("IO", typeof(IO))]
    [XmlElement("Column", typeof(Column))]
    [XmlElement("CustomButton", typeof(CustomButton))]
    [XmlElement("Lls", typeof(Lls))]
    [XmlElement("ViewConfiguration", typeof(ViewConfiguration))]
    [XmlElement("Rule", typeof(Rule))]
    [XmlElement("Group", typeof(Group))]
    public List<Component> Components { get; set; }
}
