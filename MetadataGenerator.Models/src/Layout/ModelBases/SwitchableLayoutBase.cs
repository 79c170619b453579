using System.Xml.Serialization;
using MetadataGenerator.Models.Base;

namespace MetadataGenerator.Models.Layout.ModelBases;

/// <summary>
/// Something a switch parameter turns on and off.
/// </summary>
public interface ISwitchableComponent
{
    int SwitchId { get; }

    Component SwitchComponent { get; set; }
}

/// <summary>
/// A layout item with a switch: the parameter SwitchId (or the geofence parameter DynamicSwitchId)
/// and the values that turn it on and off.
/// </summary>
public class SwitchableLayoutBase : LayoutBase, ISwitchableComponent
{
    [XmlAttribute]
    public int SwitchId { get; set; }

    [XmlAttribute]
    public string DynamicSwitchId { get; set; }

    [XmlAttribute]
    public string SwitchValue { get; set; }

    [XmlAttribute]
    public string SwitchDefaultValue { get; set; }

    [XmlAttribute]
    public string SwitchOffValue { get; set; }

    [XmlAttribute]
    public string SwitchOnValue { get; set; }

    [XmlIgnore]
    public Component SwitchComponent { get; set; }
}

public static class SwitchableExtensions
{
    /// <summary>
    /// Attaches the resolved switch parameter; a switch that was not found (null), or the item
    /// itself, leaves the item without one.
    /// </summary>
    public static void SetupSwitch(this ISwitchableComponent switchable, Component? switchComponent)
    {
        if (switchComponent != null && !ReferenceEquals(switchComponent, switchable))
            switchable.SwitchComponent = switchComponent;
    }
}
