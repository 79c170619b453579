/*
 * Integer range setting read from XML attributes: a default value, a lower and upper bound, and a
 * step increment.
 */
using System.Xml.Serialization;
using MetadataGenerator.Models.Base;

namespace MetadataGenerator.Models.Layout.EcoCalculatorModels;

public class WeightParameters
{
    [XmlAttribute]
    public int Default { get; set; }

    [XmlAttribute]
    public int Min { get; set; }

    [XmlAttribute]
    public int Max { get; set; }

    [XmlAttribute]
    public int Increment { get; set; }


}
