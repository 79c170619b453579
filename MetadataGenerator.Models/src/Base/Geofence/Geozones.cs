using System.Xml.Serialization;
using MetadataGenerator.Models.Enum;
using MetadataGenerator.Models.Layout.Geofence;

namespace MetadataGenerator.Models.Base.Geofence;

/// <summary>
/// Templates of the components of one geozone. Each zone (numbered from 0) gets its own copies;
/// when FirstParameterId is set, a copy's parameter id is FirstParameterId + zone *
/// ParametersPerZone + the template's RelativeParameterIdOffset, otherwise the copies are told
/// apart by GeofenceId and zone only.
/// </summary>
public class Geozones : Component, IComponentContainer
{
    // Copies made per zone, keyed by GeofenceId, so repeated requests share one instance.
    private readonly Dictionary<int, Dictionary<string, Component>> _zones = [];

    /// <summary>
    /// Number of geozones.
    /// </summary>
    [XmlAttribute]
    public int Count { get; set; }

    [XmlAttribute]
    public int FirstParameterId { get; set; }

    [XmlAttribute]
    public int ParametersPerZone { get; set; }

    /// <summary>
    /// Comma-separated GeofenceIds of the values shown in the geozone table.
    /// </summary>
    [XmlAttribute]
    public string ValuesToDisplay { get; set; }

    [XmlElement(nameof(GeoName), typeof(GeoName))]
    [XmlElement(nameof(GeoShapeType), typeof(GeoShapeType))]
    [XmlElement(nameof(GeoRadius), typeof(GeoRadius))]
    [XmlElement(nameof(GeoPointCount), typeof(GeoPointCount))]
    [XmlElement(nameof(GeoFrameBorder), typeof(GeoFrameBorder))]
    [XmlElement(nameof(GeoCoordinates), typeof(GeoCoordinates))]
    [XmlElement(nameof(Collection), typeof(Collection))]
    [XmlElement(nameof(DropDownList), typeof(DropDownList))]
    [XmlElement(nameof(NumberInput), typeof(NumberInput))]
    [XmlElement(nameof(TextBox), typeof(TextBox))]
    [XmlElement(nameof(TextBoxDomain), typeof(TextBoxDomain))]
    [XmlElement(nameof(TextBoxMasked), typeof(TextBoxMasked))]
    public List<Component> Components { get; set; } = [];

    public IEnumerable<Component> GetAllComponents() => Components ?? [];

    public void AddComponent(Component component) => (Components ??= []).Add(component);

    public void AddComponents(IEnumerable<Component> components) => (Components ??= []).AddRange(components ?? []);

    public void RemoveComponents(Func<Component, bool> predicate) => (Components ??= []).RemoveAll(predicate.Invoke);

    public bool HasComponents() => Components is { Count: > 0 };

    /// <summary>
    /// The zone's copy of the template with this GeofenceId (coordinates: X1, Y1, X2...), or null.
    /// With useCache the copies are made once per zone and shared.
    /// </summary>
    public Component? GetGeoItem(string geofenceId, int geozoneId, bool useCache) =>
        (useCache ? GetZoneItems(geozoneId) : CreateZoneItems(geozoneId)).GetValueOrDefault(geofenceId);

    /// <summary>
    /// All copies of a zone by GeofenceId; made once per zone.
    /// </summary>
    public IReadOnlyDictionary<string, Component> GetZoneItems(int geozoneId)
    {
        if (!_zones.TryGetValue(geozoneId, out var items))
            _zones[geozoneId] = items = CreateZoneItems(geozoneId);
        return items;
    }

    /// <summary>
    /// The zone's shape: the copies of the shape templates, its coordinates and, per shape, the
    /// GeofenceIds of the coordinates it uses.
    /// </summary>
    public GeoShape GetShape(int geozoneId)
    {
        var items = GetZoneItems(geozoneId);
        Component? Find<T>() where T : Component =>
            GetAllComponents().OfType<T>().FirstOrDefault() is { GeofenceId: { } id } ? items.GetValueOrDefault(id) : null;
        var pointCount = GetAllComponents().OfType<GeoCoordinates>().FirstOrDefault()?.Count ?? 0;
        CoordinateIds[] Points(int count) => [.. Enumerable.Range(1, count).Select(point => new CoordinateIds($"X{point}", $"Y{point}"))];
        // With parameter ids the shapes name a coordinate by its parameter id, else by GeofenceId.
        string ShapeId(string id) => FirstParameterId > 0 ? items[id].ParameterId.ToString() : id;
        var shapes = GetAllComponents().OfType<GeoShapeType>().FirstOrDefault()?.Shapes ?? [];
        return new GeoShape
        {
            Enable = items.Values.FirstOrDefault(item => item.ComponentType == ComponentType.Switch),
            Name = Find<GeoName>(),
            ShapeType = Find<GeoShapeType>(),
            FrameBorder = Find<GeoFrameBorder>(),
            Radius = Find<GeoRadius>(),
            PointCount = Find<GeoPointCount>(),
            Coordinates = [.. Points(pointCount).SelectMany(ids => new[] { ids.Longitude, ids.Latitude }).Select(items.GetValueOrDefault).OfType<Component>()],
            ShapeCoordinateIds = [.. shapes.Select(shape => new ShapeCoordinateIds(shape.Name, [.. Points(shape.PointCount > 0 ? Math.Min(shape.PointCount, pointCount) : pointCount)
                .Select(ids => new CoordinateIds(ShapeId(ids.Longitude), ShapeId(ids.Latitude)))]))],
            ValuesToDisplay = ValuesToDisplay
        };
    }

    private Dictionary<string, Component> CreateZoneItems(int geozoneId)
    {
        Dictionary<string, Component> items = [];
        foreach (var template in GetAllComponents().Where(template => template is not GeoCoordinates && template.GeofenceId != null))
        {
            var item = Clone(template);
            SetZoneParameterId(item, geozoneId);
            items.TryAdd(item.GeofenceId, item);
        }

        var shapeType = GetAllComponents().OfType<GeoShapeType>().FirstOrDefault()?.GeofenceId;
        var pointCount = GetAllComponents().OfType<GeoPointCount>().FirstOrDefault()?.GeofenceId;
        var shapeTypeId = shapeType == null ? 0 : items.GetValueOrDefault(shapeType)?.ParameterId ?? 0;
        var pointCountId = pointCount == null ? null : items.GetValueOrDefault(pointCount)?.ParameterId;
        foreach (var coordinates in GetAllComponents().OfType<GeoCoordinates>())
        {
            foreach (var coordinate in coordinates.GetCoordinates(SetZoneParameterId, geozoneId, shapeTypeId, pointCountId, pointCount, shapeType))
                items.TryAdd(coordinate.GeofenceId, coordinate);
        }

        return items;
    }

    private void SetZoneParameterId(Component component, int geozoneId)
    {
        if (FirstParameterId > 0)
            component.ParameterId = FirstParameterId + geozoneId * ParametersPerZone + component.RelativeParameterIdOffset;
    }

    private static Component Clone(Component template) => template switch
    {
        GeoShapeType shapeType => GeozoneMapper.DeepClone(shapeType),
        GeoRadius radius => GeozoneMapper.DeepClone(radius),
        GeoPointCount pointCount => GeozoneMapper.DeepClone(pointCount),
        GeoFrameBorder frameBorder => GeozoneMapper.DeepClone(frameBorder),
        TextBoxDomain textBox => GeozoneMapper.DeepClone(textBox),
        TextBoxMasked textBox => GeozoneMapper.DeepClone(textBox),
        TextBox textBox => GeozoneMapper.DeepClone(textBox),
        NumberInput numberInput => GeozoneMapper.DeepClone(numberInput),
        DropDownList dropDownList => GeozoneMapper.DeepClone(dropDownList),
        Collection collection => GeozoneMapper.DeepClone(collection),
        _ => GeozoneMapper.DeepClone(template)
    };
}
