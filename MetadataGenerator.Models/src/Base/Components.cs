using System.Xml.Serialization;
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base;

// Component kinds that differ only in their XML element name and default component type. As with
// DropDownList, a ComponentType attribute in XML may still change the type.

/// <summary>
/// Groups components shown by a view; software items are put into its placeholders.
/// </summary>
public class ViewConfiguration : NestedComponent
{
}

/// <summary>
/// Marks where a software item with the same Guid is inserted.
/// </summary>
public class Placeholder : Component
{
}

public class TabGroup : NestedComponent
{
}

public class Collection : Component
{
    public override ComponentType ComponentType { get; set; } = ComponentType.Collection;
}

public class List : Component
{
    public override ComponentType ComponentType { get; set; } = ComponentType.List;

    /// <summary>
    /// Name of the list configuration (Lists.xml) this component shows.
    /// </summary>
    [XmlAttribute("List")]
    public string ListAttribute { get; set; }
}

public class TextBox : Component
{
    public override ComponentType ComponentType { get; set; } = ComponentType.TextBox;
}

public class TextBoxDomain : TextBox
{
}

public class TextBoxMasked : TextBox
{
    public override ComponentType ComponentType { get; set; } = ComponentType.TextBoxMasked;
}

public class NumberInput : Component
{
    public override ComponentType ComponentType { get; set; } = ComponentType.NumberInput;
}

public class Lls : Component
{
    public override ComponentType ComponentType { get; set; } = ComponentType.Lls;
}

public class LlsCalibration : Component
{
    public override ComponentType ComponentType { get; set; } = ComponentType.LlsCalibration;
}

public class TimePicker : Component
{
    public override ComponentType ComponentType { get; set; } = ComponentType.TimePicker;
}

public class TimeRangePicker : Component
{
}

public class AveragingConstant : Component
{
}

public class Rs232Rs485 : Component
{
}

/// <summary>
/// The parameter holding the configuration password.
/// </summary>
public class Keyword
{
    [XmlAttribute]
    public int ParameterId { get; set; }
}
