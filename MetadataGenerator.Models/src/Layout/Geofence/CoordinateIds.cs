/*
 * Immutable record holding two strings, longitude before latitude, for one coordinate.
 */
namespace MetadataGenerator.Models.Layout.Geofence;

public record CoordinateIds(string Longitude, string Latitude);
