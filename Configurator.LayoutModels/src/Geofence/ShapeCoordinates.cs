/*
 * Pairs a shape type given as a string with the array of points that make it up.
 */
namespace Configurator.LayoutModels.Geofence;

public record ShapeCoordinates(
    string Type,
    Coordinate[] Coordinates
);
