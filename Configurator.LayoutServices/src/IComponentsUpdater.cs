/*
 * Contract for refreshing switch objects and layout elements from parameter contexts keyed by a
 * caller-chosen type.
 */
using Configurator.LayoutModels;
using Configurator.ParameterEditor.Models.Parameters;

namespace Configurator.LayoutServices;

public interface IComponentsUpdater
{
    void AdjustSwitchObjects<T>(IEnumerable<ISwitchable> switches, IDictionary<T, ParameterContext> parameterContexts);

    void UpdateLayoutElementWithLatestValues<T>(ILayoutElement layoutElement, IDictionary<T, ParameterContext> parameterContexts);
}
