using Configurator.ParameterEditor.Models.Parameters;
using Configurator.Shared.Web.Configuration;

namespace Configurator.Configuration.Models
{
    /// <summary>
    /// Contains all useful parameters from configuration.csv
    /// </summary>
    /// <param name="ElementParameters">Element parameters from configuration.csv</param>
    /// <param name="ExternalParameters">External parameters from configuration.csv</param>
    /// <param name="PreexistingParameterContexts">Existing parameter contexts taken from the
    /// old configuration format. Deprecated, using passed contexts.csv will be a more
    /// flexible solution.</param>
    public record ConfigurationParameters<T>(
        IEnumerable<ParameterMetadata> ElementParameters,
        ICollection<RawParameter<T>>? ExternalParameters = null,
        Dictionary<T, ParameterContext>? PreexistingParameterContexts = null);
}
