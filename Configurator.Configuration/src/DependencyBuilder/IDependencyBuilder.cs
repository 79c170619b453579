using Configurator.Configuration.Models;
using Configurator.LayoutModels;
using Configurator.ParameterEditor.Models.Response;

namespace Configurator.ParameterEditor.Interfaces;

/// <summary>
/// Registers a configuration's parameters in the dependency tree and links their dependencies.
/// </summary>
public interface IDependencyBuilder<T>
{
    DtResponse BuildAndSetDependencies(ConfigurationParameters<T> configParams, IEnumerable<IDependable> dependableUi);
}
