/*
 * Lists the component kinds in the localization namespace, from layout pieces such as frames,
 * modals and tables to messages, errors, units and parameters.
 */
namespace Localization.Enums;

public enum ComponentTypes
{
    NavigationBar,
    Startup,
    Settings,
    LoadStatus,
    SideBar,
    DeviceStatus,
    MenuItem,
    Accordion,
    Frame,
    Block,
    GroupBox,
    Modal,
    EcoCalculator,
    Schedule,
    ParameterGroups,
    Messages,
    Notifications,
    General,
    Units,
    Io,
    Errors,
    Warnings,
    Infos,
    Prompts,
    Parameter,
    Collection,
    List,
    DisabledTooltip,
    Table,
    PasswordBox,
    FirmwareUpdate,
    DeviceGuideStep,
}
