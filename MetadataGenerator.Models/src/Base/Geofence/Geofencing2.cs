/*
 * Subclass of geofencing settings that adds no members of its own.
 */
namespace MetadataGenerator.Models.Base.Geofence;

public class Geofencing2 : Geofencing
{
}
