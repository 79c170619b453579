using System.Text.Json.Serialization;
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels.Messaging;

/// <summary>
/// The SMS event list of a block; blocks no longer show it.
/// </summary>
[Obsolete("Blocks no longer show an SMS event list.")]
public class SmsEventList : ILayoutElement
{
    public List<Segment> Segments { get; set; } = [];
    public CustomTable.CustomTable? SmsEventListTable { get; set; }

    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => Segments.ConcatSafe<ILayoutElement>(SmsEventListTable);
}
