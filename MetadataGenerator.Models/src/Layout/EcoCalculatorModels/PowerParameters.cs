/*
 * Power range settings, with the same attributes as the weight range.
 */
using System.Xml.Serialization;

namespace MetadataGenerator.Models.Layout.EcoCalculatorModels;

public class PowerParameters: WeightParameters
{

}
