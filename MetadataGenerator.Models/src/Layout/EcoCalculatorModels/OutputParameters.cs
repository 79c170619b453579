/*
 * Holds the three parameter ids that EcoCalculator.Fill resolves into output components.
 */
using System.Xml.Serialization;

namespace MetadataGenerator.Models.Layout.EcoCalculatorModels;

public class OutputParameters
{
    [XmlAttribute]
    public int AccelerationId { get; set; }

    [XmlAttribute]
    public int BrakingId { get; set; }

    [XmlAttribute]
    public int CorneringId { get; set; }
}
