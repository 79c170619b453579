using System.Text.Json.Serialization;
using Configurator.LayoutModels.Localization;

namespace Configurator.LayoutModels.Slider;

/// <summary>
/// A slider over MinValue..MaxValue whose thumbs split the range into intervals.
/// </summary>
public class RangeSlider : Localized, ILayoutElement
{
    public double MinValue { get; set; }
    public double MaxValue { get; set; }
    public bool IsRange { get; set; }
    public List<Thumb> Thumbs { get; set; } = [];
    public List<Interval> Intervals { get; set; } = [];

    /// <summary>
    /// Thumbs and intervals are not layout elements, so traversal never reaches them through the
    /// slider.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => ILayoutElement.NoChildren;
}

public class Interval : Localized
{
    public int Index { get; set; }
}

public class Thumb
{
    public int Index { get; set; }
    public int ParameterId { get; set; }
}
