using System.Xml.Serialization;

namespace MetadataGenerator.Models.Layout.SliderModels;

/// <summary>
/// A slider over MinValue..MaxValue with thumbs (one per parameter) and named intervals.
/// </summary>
public class RangeSlider : Localized
{
    [XmlAttribute]
    public double MinValue { get; set; }

    [XmlAttribute]
    public double MaxValue { get; set; }

    [XmlElement("Interval")]
    public List<Interval> Intervals { get; set; } = [];

    [XmlElement("Thumb")]
    public List<Thumb> Thumbs { get; set; } = [];
}

public class Interval : Localized
{
}

public class Thumb
{
    [XmlAttribute]
    public int ParameterId { get; set; }
}
