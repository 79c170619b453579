/*
 * Pairs an IDtModerator<T> with an IComponentsUpdater in one immutable value.
 */
using System.Runtime.CompilerServices;
using Configurator.LayoutServices;
using Configurator.Configuration.DependencyBuilder;

namespace Configurator.Configuration;

/// <summary>
/// As a positional record, two instances are equal when both members are equal.
/// </summary>
public record GenerateDependencyTreeServices<T>(IDtModerator<T> DtModerator, IComponentsUpdater ComponentsUpdater);
