using System.Xml.Serialization;

namespace MetadataGenerator.Models.Base.Geofence;

// The parts of a geozone's shape, each one template that Geozones copies for every zone.

public class GeoName : TextBox
{
}

/// <summary>
/// Selects the shape; Shapes tells how many coordinate points each shape uses.
/// </summary>
public class GeoShapeType : Collection
{
    [XmlElement("Shape")]
    public ShapeConfiguration[] Shapes { get; set; } = [];
}

public class GeoRadius : NumberInput
{
}

public class GeoPointCount : NumberInput
{
}

public class GeoFrameBorder : NumberInput
{
}

/// <summary>
/// A shape by its name (the shape type value that selects it) and the number of coordinate points
/// it uses; 0 means all points of the zone.
/// </summary>
public class ShapeConfiguration
{
    [XmlAttribute]
    public string Name { get; set; }

    [XmlAttribute]
    public int PointCount { get; set; }
}
