using System.Xml.Serialization;
using MetadataGenerator.Models.Base.Certificates;
using MetadataGenerator.Models.Base.Geofence;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Base.Table;

namespace MetadataGenerator.Models.Base;

/// <summary>
/// A component holding child components; the element name of each child selects its type, as in
/// <see cref="Configuration"/>. The container methods are public so that class-typed callers reach
/// them.
/// </summary>
public class NestedComponent : Component, IComponentContainerWithComponentList
{
    /// <summary>
    /// Each listed element name selects the child's type, and children keep their document order in
    /// one list. A child whose element name is not listed here is not read into the list.
    /// "ManualGeofencing" is the element name for Geofencing.
    /// </summary>
    [XmlElement("Certificates", typeof(CertificateGroup))]
    [XmlElement("AveragingConstant", typeof(AveragingConstant))]
    [XmlElement("Bluetooth", typeof(Bluetooth.Bluetooth))]
    [XmlElement("Bluetooth40", typeof(Bluetooth.Bluetooth40))]
    [XmlElement("BtDevice", typeof(BtDevice))]
    [XmlElement("BtItem", typeof(BtItem))]
    [XmlElement("Calculator", typeof(EcoCalculator.Calculator))]
    [XmlElement("CanItem", typeof(CanItem))]
    [XmlElement("CertificateFileTransfer", typeof(CertificateFileTransfer))]
    [XmlElement("Collection", typeof(Collection))]
    [XmlElement("Column", typeof(Column))]
    [XmlElement("CustomButton", typeof(CustomButton))]
    [XmlElement("CustomIoTable", typeof(CustomIoTable))]
    [XmlElement("Dallas", typeof(Dallas))]
    [XmlElement("DropDownList", typeof(DropDownList))]
    [XmlElement("FileTransfer", typeof(FileTransfer))]
    [XmlElement("ManualGeofencing", typeof(Geofencing))]
    [XmlElement("Geozones", typeof(Geozones))]
    [XmlElement("Group", typeof(Group))]
    [XmlElement("GroupBox", typeof(GroupBox))]
    [XmlElement("IO", typeof(IO))]
    [XmlElement("IOItem", typeof(IOItem))]
    [XmlElement("List", typeof(List))]
    [XmlElement("Lls", typeof(Lls))]
    [XmlElement("LlsCalibration", typeof(LlsCalibration))]
    [XmlElement("NumberInput", typeof(NumberInput))]
    [XmlElement("PasswordBox", typeof(PasswordBox))]
    [XmlElement("Placeholder", typeof(Placeholder))]
    [XmlElement("Rs232Rs485", typeof(Rs232Rs485))]
    [XmlElement("Rule", typeof(Rules.Rule))]
    [XmlElement("Rules", typeof(Rules.Rules))]
    [XmlElement("TabGroup", typeof(TabGroup))]
    [XmlElement("TableControl", typeof(TableControl))]
    [XmlElement("TableLabel", typeof(TableLabel))]
    [XmlElement("TextBox", typeof(TextBox))]
    [XmlElement("TextBoxDomain", typeof(TextBoxDomain))]
    [XmlElement("TextBoxMasked", typeof(TextBoxMasked))]
    [XmlElement("TimePicker", typeof(TimePicker))]
    [XmlElement("TimeRangePicker", typeof(TimeRangePicker))]
    [XmlElement("TypedFileTransfer", typeof(TypedFileTransfer))]
    [XmlElement("ViewConfiguration", typeof(ViewConfiguration))]
    public List<Component> Components { get; set; }

    /// <summary>
    /// A null list reads as empty.
    /// </summary>
    public IEnumerable<Component> GetAllComponents() => Components ?? [];

    /// <summary>
    /// The list is created on the first add.
    /// </summary>
    public void AddComponent(Component component) => (Components ??= []).Add(component);

    public void AddComponents(IEnumerable<Component> components)
    {
        // A null sequence is ignored, and the list is not created.
        if (components == null)
            return;
        (Components ??= []).AddRange(components);
    }

    /// <summary>
    /// Leaves an empty list rather than null even when nothing matches. A null predicate throws.
    /// </summary>
    public void RemoveComponents(Func<Component, bool> predicate) => (Components ??= []).RemoveAll(predicate.Invoke);

    /// <summary>
    /// False for both a null and an empty list.
    /// </summary>
    public bool HasComponents() => Components is { Count: > 0 };
}
