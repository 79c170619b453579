/*
 * Holds one named attribute of a geozone, with its value kept as a string.
 */
namespace Configurator.LayoutModels.Geofence.Table;

public record GeozoneAttribute(string Name, string Value);
