/*
 * Start-settings variant of the shared month, week, day and time settings.
 */
namespace Configurator.LayoutModels.ScheduleModels;

public class ScheduleStartSettings : ScheduleSettingsBase
{
}
