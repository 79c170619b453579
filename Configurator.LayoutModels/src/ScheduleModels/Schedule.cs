/*
 * Weekly schedule layout built from weekday rows and optional general, start and end settings,
 * translated through LocalizedModal. Its children are the weekdays, then each settings block.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Localization;
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels.ScheduleModels;

public class Schedule : LocalizedModal, ILayoutElement
{
    public bool Border { get; set; }

    public List<Weekday> Weekdays { get; set; } = [];

    public ScheduleSettings? Settings { get; set; }
    
    public ScheduleStartSettings? StartSettings { get; set; }
    
    public ScheduleEndSettings? EndSettings { get; set; }

    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => Weekdays.ConcatSafe<ILayoutElement>(Settings).ConcatSafe<ILayoutElement>(StartSettings).ConcatSafe<ILayoutElement>(EndSettings);

    /// <summary>
    /// Replaces Weekdays with a new list sorted by Index; OrderBy is stable, so rows with equal
    /// indexes keep their order.
    /// </summary>
    public void OrderComponents() =>
        Weekdays = Weekdays.OrderBy(w => w.Index).ToList();
}
