/*
 * Picks a relative-parameter resolver by the container's runtime type and immediately runs it on
 * that same container, so callers never handle resolvers directly.
 */
using System;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Geofence;
using Configurator.LayoutModels.GenericTable;

namespace Configurator.Configuration.LayoutModifiers;

public static class RelativeParameterResolverFacade
{
    public static void Resolve(IRelativeParameterContainer container)
    {
        // A new resolver is built on every call, then given the container again as the argument to
        // Resolve.
        Create(container)
            .Resolve(container);
    }

    /// <summary>
    /// A null container falls through to the discard arm, where GetType throws
    /// NullReferenceException instead of NotSupportedException.
    /// </summary>
    private static RelativeParameterResolver Create(IRelativeParameterContainer container)
    {
        // Only manual geofences and generic tables are supported; any other container throws.
        return container switch
        {
            ManualGeofence manualGeofence => new ManualGeofenceParameterResolver(manualGeofence),
            GenericTable gt => new GenericTableParameterResolver(gt),
            _ => throw new NotSupportedException($"Container of type {container.GetType()} is not supported.")
        };
    }
}
