/*
 * One weekday row of a schedule, with its position Index and its status, start and end components;
 * Schedule.OrderComponents sorts rows by Index.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Localization;

namespace Configurator.LayoutModels.ScheduleModels;

public class Weekday : Localized, ILayoutElement
{
    public int Index { get; set; }

    public Component? Status { get; set; }

    public Component? Start { get; set; }

    public Component? End { get; set; }

    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements
    {
        // Yields Status, Start and End in that order, omitting any that is null.
        get
        {
            if (Status != null) 
            {
                yield return Status;
            }
            if (Start != null) 
            {
                yield return Start;
            }
            if (End != null) 
            {
                yield return End;
            }
        }
    }
}
