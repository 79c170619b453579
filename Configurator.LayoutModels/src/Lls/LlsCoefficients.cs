/*
 * Four double coefficients, A0 through A3, each 0 until set.
 */
namespace Configurator.LayoutModels.Lls;

public class LlsCoefficients
{
    public double A0Coefficient { get; set; }

    public double A1Coefficient { get; set; }

    public double A2Coefficient { get; set; }

    public double A3Coefficient { get; set; }
}
