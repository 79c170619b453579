/*
 * Holds the month, week, day and time components shared by the start and end settings. It is
 * localized through Localized and exposes these components as child elements.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Localization;

namespace Configurator.LayoutModels.ScheduleModels;

public class ScheduleSettingsBase : Localized, ILayoutElement
{
    public Component? Month { get; set; }
    
    public Component? Week { get; set; }

    public Component? Day { get; set; }

    public Component? Time { get; set; }

    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements
    {
        // Yields Month, Week, Day and Time in fixed order, leaving out any that are null, so the
        // sequence holds zero to four items.
        get
        {
            if (Month != null) 
            {
                yield return Month;
            }
            if (Week != null) 
            {
                yield return Week;
            }
            if (Day != null) 
            {
                yield return Day;
            }
            if (Time != null) 
            {
                yield return Time;
            }
        }
    }
}
