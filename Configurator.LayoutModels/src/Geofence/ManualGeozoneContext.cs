/*
 * Carries a geozone's integer id wherever an IRelativeParameterContext is expected.
 */
namespace Configurator.LayoutModels.Geofence;

public record ManualGeozoneContext(int GeozoneId) : IRelativeParameterContext;
