/*
 * Pairs a UserValue with a DeviceValue; both are doubles that default to 0.
 */
namespace Configurator.LayoutModels.Lls;

public class LlsMeasurement
{
    public double UserValue { get; set; }

    public double DeviceValue { get; set; }
}
