/*
 * Pairs a dependency with the kind of dependency it is.
 */
using Configurator.LayoutModels.Enums;

namespace Configurator.ParameterEditor.Models.Parameters;

public record DependencyWithType(Dependency Dependency, DependencyType DependencyType);
