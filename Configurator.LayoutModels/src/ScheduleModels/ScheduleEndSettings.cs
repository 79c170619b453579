/*
 * End-settings variant of the shared month, week, day and time settings.
 */
namespace Configurator.LayoutModels.ScheduleModels;

public class ScheduleEndSettings : ScheduleSettingsBase
{
}
