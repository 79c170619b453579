namespace Configurator.ParameterEditor.Models.Parameters;

public partial class ParameterContext
{
    /// <summary>
    /// The metadata and the current value of the parameter.
    /// </summary>
    public ParameterMetadata ParameterProperties { get; set; }
}
