/*
 * Describes a table by its name, its fields as one string, and whether it is optional.
 */
namespace Configurator.LayoutModels.Geofence;

public record FileTable(
    string Name,
    string Fields,
    bool IsOptional
);
