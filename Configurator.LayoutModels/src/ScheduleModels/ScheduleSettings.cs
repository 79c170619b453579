/*
 * General schedule settings: time zone, daylight and extra components, exposed as child elements.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.ScheduleModels;

public class ScheduleSettings : ILayoutElement
{
    public Component? TimeZone { get; set; }
    
    public Component? Daylight { get; set; }

    public List<Component>? Components { get; set; }

    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements
    {
        // Yields TimeZone, Daylight, then each entry of Components in list order. A null TimeZone,
        // Daylight or list is skipped, but entries inside the list are not checked.
        get
        {
            if (TimeZone != null)
            {
                yield return TimeZone;
            }
            if (Daylight != null)
            {
                yield return Daylight;
            }
            if (Components != null)
            {
                foreach (var component in Components)
                {
                    yield return component;
                }
            }
        }
    }
}
