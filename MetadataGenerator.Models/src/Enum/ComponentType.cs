/*
 * Lists component kinds; Collection is 0 and each later member takes the next integer, so
 * inserting or reordering members shifts every later value.
 */
namespace MetadataGenerator.Models.Enum;

public enum ComponentType
{
    Collection = 0,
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
    None,
    DataMask,
    ValueMonitor,
    Unknown,
    TypedFileTransfer,
    TimePicker,
    InlineComponents,
    Base
}
