/*
 * Gathers parameter metadata from layout components into two maps: one keyed by a positive numeric
 * parameter id and one keyed by the string id of geofence components. Dependent elements that do
 * not count as parameters, including mirror components, are stored by their dependence name. A
 * repeated key overwrites the earlier entry. Finish has nothing to do because everything is
 * collected during Visit.
 */
using System.Diagnostics.CodeAnalysis;
using Configurator.Configuration.Mappers;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.Enums;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.Base;
using Microsoft.Extensions.Logging;

namespace Configurator.Configuration.LayoutModifiers.Visitors;

public class ParameterCollector : ILayoutElementVisitor
{
    private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();

    /// <summary>
    /// Holds only components whose mapped ParameterId is greater than zero.
    /// </summary>
    public Dictionary<int, ParameterMetadata> ParameterContexts { get; set; } = new();
    /// <summary>
    /// Keyed by the string that GetParameterId&lt;string&gt; returns, and filled only when the
    /// numeric id is not positive.
    /// </summary>
    public Dictionary<string, ParameterMetadata> GeofenceContexts { get; set; } = new();

    public Dictionary<string, IDependable> UiDependables { get; set; } = new();

    public void Visit(ILayoutElement element)
    {
        // A mirror component takes this branch even when its type would count as a parameter, so
        // it never reaches the parameter maps.
        if (!IsParameterComponent(element, out var parameterComponent) || element is MirrorComponent)
        {
            if (element is IDisablableLayout dependableElement && dependableElement.IsDependent())
            {
                // A dependent element without a dependence name has no key, so it is logged and
                // left out.
                if (string.IsNullOrEmpty(dependableElement.DependenceName))
                {
                    Logger.LogWarning("Dependable UI element of type {ElementType} does not have DependenceName set",
                        element.GetType().Name);
                    return;
                }

                UiDependables[dependableElement.DependenceName] = dependableElement;
            }

            return;
        }

        var context = ParameterMetadataMapper.ComponentToParameterMetadata(parameterComponent);

        // An id of zero or less falls through to the geofence check.
        if (context.ParameterId > 0)
        {
            ParameterContexts[context.ParameterId] = context;
            return;
        }

        if (!string.IsNullOrEmpty(context.GeofenceId))
        {
            GeofenceContexts[context.GetParameterId<string>()] = context;
            return;
        }

        // A component with neither a positive id nor a geofence id is logged and stored nowhere.
        Logger.LogWarning(
            "Component {ComponentName} (type {ComponentType}) does not have valid ParameterId or GeofenceId",
            parameterComponent.Label, parameterComponent.ComponentType);
    }

    public void Finish()
    {
    }

    private static bool IsParameterComponent(ILayoutElement element, [NotNullWhen(true)] out Component? component)
    {
        component = null;
        if (element is not Component controlElement)
        {
            return false;
        }

        var type = controlElement.ComponentType;

        // These four component types are never treated as parameter components, whatever their
        // other settings.
        switch (type)
        {
            case ComponentType.ContentRow:
            case ComponentType.IoContainer:
            case ComponentType.AccordionIoContainer:
            case ComponentType.RepeatableIoElementComplexContainer:
                return false;
        }

        component = controlElement;
        return true;
    }
}
