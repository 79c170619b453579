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
    InlineComponents
}
