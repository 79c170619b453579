using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Enums;

/// <summary>
/// JSON holds names, but integer input maps by position, so reordering changes what numbers read
/// as.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ComponentType
{
    Collection,
    DropDownList,
    Lls,
    FileTransfer,
    CertificateFileTransfer,
    IOItem,
    CanItem,
    List,
    NumberInput,
    PasswordBox,
    TableControl,
    TextBox,
    TextBoxMasked,
    MultiCollection,
    Switch,
    LlsCalibration,
    Bluetooth,
    Geozones,
    CustomButton,
    ScheduleTable,
    Label,
    /// <summary>
    /// None is 21 and Unknown 24; an unset value is Collection (0).
    /// </summary>
    None,
    DataMask,
    ValueMonitor,
    Unknown,
    TypedFileTransfer,
    TimePicker,
    InlineComponents,
    // Base matches the metadata's value, which the layout mapping copies by number.
    Base,
    DropDownCollection,
    ContentRow,
    IoContainer,
    AccordionIoContainer,
    RepeatableIoElementComplexContainer,
    DividerLineHorizontal,
    /// <summary>
    /// A single pick collection shown as a drop-down.
    /// </summary>
    DropDown = DropDownCollection
}

/// <summary>
/// Helpers over ComponentType values.
/// </summary>
public static class ComponentTypeExtensions
{
    /// <summary>
    /// Checks if this instance is one of the collection types: a single pick collection (shown as a
    /// drop-down collection) or a multi collection.
    /// </summary>
    public static bool IsCollection(this ComponentType componentType)
        => componentType is ComponentType.Collection or ComponentType.DropDownCollection or ComponentType.MultiCollection;
}
