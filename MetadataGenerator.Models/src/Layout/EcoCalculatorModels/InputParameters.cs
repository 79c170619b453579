/*
 * XML model of the calculator's input settings: three integer defaults stored as attributes and
 * two nested range groups, one for weight and one for power.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace MetadataGenerator.Models.Layout.EcoCalculatorModels;

[SuppressMessage("Reliability", "S1104:Fields should not have public accessibility",
    Justification = "Public properties are common in the model classes.")]
public class InputParameters
{
    [XmlAttribute]
    public int DefaultTransmissionType { get; set; }

    [XmlAttribute]
    public int DefaultDrivingMode { get; set; }

    [XmlAttribute]
    public int DefaultDriveType { get; set; }

    public WeightParameters WeightParameter { get; set; }

    public PowerParameters PowerParameter { get; set; }
}
