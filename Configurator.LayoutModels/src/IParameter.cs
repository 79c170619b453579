/*
 * Read-only pair of a parameter id and its value, both held as strings.
 */
namespace Configurator.LayoutModels;

public interface IParameter
{
    public string ParameterId { get; }
    public string ParameterValue { get; }
}
