/*
 * Modal window kinds written to JSON by name; Unknown is zero, so a default value is Unknown.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ModalType
{
    Unknown,
    Default,
    Switchable,
    RecordsSchedule,
    SmsEvents,
    WeeklySchedule,
    NotificationModal,
}
