/*
 * Bundles measurements keyed by integer, coefficients and available sensors. The constructor
 * starts each as empty or zeroed, so none is null initially.
 */
namespace Configurator.LayoutModels.Lls;

public class LlsInformation
{
    public Dictionary<int, LlsMeasurement> LlsMeasurements { get; set; }

    public LlsCoefficients LlsCoefficients { get; set; }

    public List<LlsSensor>? AvailableSensors { get; set; }

    public LlsInformation() 
    {
        LlsMeasurements = [];
        LlsCoefficients = new LlsCoefficients();
        AvailableSensors = [];
    }
}
