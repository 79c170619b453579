/*
 * Expands a single coordinate setting into Count longitude/latitude pairs of components. Each pair
 * copies this component's alias, parameter type and increment, and takes consecutive offsets from
 * its relative parameter ID offset. The caller's callback assigns each component's parameter ID.
 * SetCoordinateDependency then attaches a visibility rule tied to the shape type and point count.
 * That rule refers to these by numeric parameter IDs when shapeTypeId is positive, and by their
 * geofence IDs otherwise.
 */
using System;
using System.Linq;
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base.Geofence;

public class GeoCoordinates : Component
{
    /// <summary>
    /// Number of coordinates in the geofence
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public int Count { get; set; }

    public Component[] GetCoordinates(Action<Component, int> calculateGeoParamId, int geofenceId, int shapeTypeId, int? pointCountId, string? pointCountGeofenceId, string shapeTypeGeofenceId)
    {
        // Longitudes sit at even indexes and latitudes at odd ones; a Count of 0 yields an empty
        // array.
        var coordinates = new Component[Count * 2];
        var currCoord = 1;

        for (int idx = 0; idx < coordinates.Length; idx += 2)
        {
            var lon = new Component() // Longitude
            {
                Label = $"Longitude (X{currCoord})",
                GeofenceId = $"X{currCoord}",
                AliasId = AliasId,
                Min = "-180",
                Max = "180",
                ParameterType = ParameterType,
                Increment = Increment,
                RelativeParameterIdOffset = RelativeParameterIdOffset + idx,
            };
            var lat = new Component() // Latitude
            {
                Label = $"Latitude (Y{currCoord})",
                GeofenceId = $"Y{currCoord}",
                AliasId = AliasId,
                Min = "-90",
                Max = "90",
                ParameterType = ParameterType,
                Increment = Increment,
                RelativeParameterIdOffset = RelativeParameterIdOffset + idx + 1,
            };

            // Calculate gemoparamid before setting visibility dependencies
            calculateGeoParamId(lon, geofenceId);
            SetCoordinateDependency(lon, shapeTypeId, currCoord, pointCountId, pointCountGeofenceId, shapeTypeGeofenceId);
            calculateGeoParamId(lat, geofenceId);
            SetCoordinateDependency(lat, shapeTypeId, currCoord, pointCountId, pointCountGeofenceId, shapeTypeGeofenceId);

            coordinates[idx] = lon;
            coordinates[idx + 1] = lat;
            currCoord++;
        }

        return coordinates;
    }

    /// <summary>
    /// The first coordinate shows for every shape and the second for rectangle and polygon shapes,
    /// with 1 and 2 as the numeric equivalents. Later coordinates show only for polygons and, when
    /// a point-count parameter exists, only for counts from coordinateNo up to Count. For example,
    /// Count=5, coordinateNo=3, shapeTypeId=100 and pointCountId=200 give "100:2 AND 200:3,4,5".
    /// </summary>
    private void SetCoordinateDependency(Component coordinate, int shapeTypeId, int coordinateNo, int? pointCountId, string? pointCountGeofenceId, string shapeTypeGeofenceId)
    {
        if (shapeTypeId > 0)
        {
            coordinate.VisibilityDependOn = coordinateNo switch
            {
                1 => $"{shapeTypeId}:0,1,2",
                2 => $"{shapeTypeId}:1,2",
                _ => pointCountId > 0 ? $"{shapeTypeId}:2 AND {pointCountId}:{string.Join(",", Enumerable.Range(coordinateNo, (Count + 1) - coordinateNo))}" : $"{shapeTypeId}:2"
            };
        }
        else
        {
            coordinate.VisibilityDependOn = coordinateNo switch
            {
                1 => shapeTypeGeofenceId + ":Circle,Rectangle,Polygon",
                2 => shapeTypeGeofenceId + ":Rectangle,Polygon",
                _ => pointCountGeofenceId != null ? $"{shapeTypeGeofenceId}:Polygon AND {pointCountGeofenceId}:{string.Join(",", Enumerable.Range(coordinateNo, (Count + 1) - coordinateNo))}" : shapeTypeGeofenceId + ":Polygon"
            };
        }
    }
}
