/*
 * Builds the root object of a metadata document through XmlSerializer: the Keyword child fills
 * Key, and every child element named in the attribute list on Components goes into that one list
 * in document order, so different component kinds stay interleaved as written. Each name maps to
 * exactly one type, for example "Certificates" to CertificateGroup and "ManualGeofencing" to
 * Geofencing. A child whose name is not listed is skipped rather than read, so adding a new kind
 * needs its own attribute line here.
 */
using System.Xml.Serialization;
using MetadataGenerator.Models.Base.Certificates;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Base.Table;
using MetadataGenerator.Models.Base.Rules;
using Bluetooth40 = MetadataGenerator.Models.Base.Bluetooth.Bluetooth40;
using Geofencing = MetadataGenerator.Models.Base.Geofence.Geofencing;
using Geozones = MetadataGenerator.Models.Base.Geofence.Geozones;
using IO = MetadataGenerator.Models.Base.Io.IO;
using Rule = MetadataGenerator.Models.Base.Rules.Rule;
using Rules = MetadataGenerator.Models.Base.Rules.Rules;

namespace MetadataGenerator.Models.Base;

/// <summary>
/// Root of the XML document; the element name of each child selects its concrete type.
/// </summary>
public class Configuration : IComponentContainerWithComponentList
{
	/// <summary>
	/// Holds only the parameter id of the configuration password. If the document has no Keyword
	/// element, Key stays null, so code reading it must allow for that.
	/// </summary>
	[XmlElement("Keyword")] 
	public Keyword Key { get; set; }

	//Do not include the Base type here
	[XmlElement("Certificates", typeof(CertificateGroup))]
	[XmlElement("AveragingConstant", typeof(AveragingConstant))]
	[XmlElement("Bluetooth", typeof(Bluetooth.Bluetooth))]
	[XmlElement("Bluetooth40", typeof(Bluetooth40))]
	[XmlElement("Collection", typeof(Collection))]
	[XmlElement("Column", typeof(Column))]
	[XmlElement("Dallas", typeof(Dallas))]
	[XmlElement("DropDownList", typeof(DropDownList))]
	[XmlElement("ManualGeofencing", typeof(Geofencing))]
	[XmlElement("Geozones", typeof(Geozones))]
	[XmlElement("Group", typeof(Group))]
	[XmlElement("GroupBox", typeof(GroupBox))]
	[XmlElement("IO", typeof(IO))]
	[XmlElement("IOItem", typeof(IOItem))]
	[XmlElement("CanItem", typeof(CanItem))]
	[XmlElement("List", typeof(List))]
	[XmlElement("NumberInput", typeof(NumberInput))]
	[XmlElement("Placeholder", typeof(Placeholder))]
	[XmlElement("Rs232Rs485", typeof(Rs232Rs485))]
	[XmlElement("Rule", typeof(Rule))]
	[XmlElement("Rules", typeof(Rules.Rules))]
	[XmlElement("TextBox", typeof(TextBox))]
	[XmlElement("TextBoxDomain", typeof(TextBoxDomain))]
	[XmlElement("ViewConfiguration", typeof(ViewConfiguration))]
	[XmlElement("CustomButton", typeof(CustomButton))]
	[XmlElement("BtItem", typeof(BtItem))]
	[XmlElement("TimePicker", typeof(TimePicker))]
	[XmlElement("TimeRangePicker", typeof(TimeRangePicker))]
	public List<Component> Components { get; set; }
}
