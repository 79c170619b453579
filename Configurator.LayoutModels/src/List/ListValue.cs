/*
 * A single list entry with a value, an index and a parameter id. The constructor leaves Id at 0,
 * and index and parameter id default to 0.
 */
using Configurator.Shared.Web;

namespace Configurator.LayoutModels.List;

public class ListValue
{
    public ListValue(string value, int index = 0, int parameterId = 0)
    {
        Index = index;
        Value = value;
        ParameterId = parameterId;
    }

    public int Id { get; set; }

    public int ParameterId { get; set; }

    public int Index { get; set; }

    public string? Value { get; set; }

    public ListFeature? ListFeature { get; set; }
}
