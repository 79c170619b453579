/*
 * Record pairing a shape type string with an array of coordinate records.
 */
namespace MetadataGenerator.Models.Layout.Geofence;

public record ShapeCoordinateIds(string Type, CoordinateIds[] Coordinates);
