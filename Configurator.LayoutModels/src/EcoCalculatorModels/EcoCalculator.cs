/*
 * Models an eco calculator element with optional input and output parameter sets and components,
 * of which only the components count as children in the layout tree. Input parameters carry
 * default selections plus weight and power settings, and PowerParameter reuses the Default, Min,
 * Max and Increment fields of WeightParameters.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Localization;

namespace Configurator.LayoutModels.EcoCalculatorModels;

public class EcoCalculator : LocalizedModal, ILayoutElement
{
    public bool Border { get; set; }
    
    public OutputParameters? OutputParameters { get; set; }
    public InputParameters? InputParameters { get; set; }
    public List<Component>? Components { get; set; }

    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => Components ?? ILayoutElement.NoChildren;
}

public class InputParameters
{
    [JsonIgnore]
    public int Id { get; set; }
    
    public int DefaultTransmissionType { get; set; }
    public int DefaultDrivingMode { get; set; }
    public int DefaultDriveType { get; set; }

    public WeightParameters? WeightParameter { get; set; }
    public PowerParameter? PowerParameter { get; set; }
}

public class OutputParameters
{
    [JsonIgnore]
    public int Id { get; set; }

    public int AccelerationId { get; set; }
    public int BrakingId { get; set; }
    public int CorneringId { get; set; }
}

public class PowerParameter : WeightParameters
{

}

public class WeightParameters
{
    [JsonIgnore]
    public int Id { get; set; }

    public int Default { get; set; }
    public int Min { get; set; }
    public int Max { get; set; }
    public int Increment { get; set; }
}
