using System.Xml.Serialization;
using Configurator.Shared.Extensions;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Geofence;

namespace MetadataGenerator.Models.Layout.Geofence;

/// <summary>
/// The manual geofence of a segment: the file layout and a template of one geozone's segments,
/// whose geofence parameters are resolved for zone 0. The user interface adds zones from the
/// template.
/// </summary>
public class BaseManualGeofence : ILayoutElement
{
    [XmlAttribute]
    public string Version { get; set; }

    public ManualGeozone ManualGeozoneTemplate { get; set; }

    [XmlIgnore]
    public GeofenceTable GeofenceTable { get; set; }

    [XmlIgnore]
    public FileStructure FileStructure { get; set; }

    public virtual void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        var geofencing = layoutContext.UiItemsParser.GetGeofencing();
        if (geofencing == null)
            return;

        Version = geofencing.Version;
        FileStructure = geofencing.FileStructure;
        GeofenceTable = new GeofenceTable { MaxRowsCount = geofencing.Geozone?.Count ?? 0 };
        ManualGeozoneTemplate?.Fill(layoutContext, ZoneContext(containerContext, 0));
    }

    public virtual void RemoveEmptyComponents(ConfigurationContext context)
    {
        ManualGeozoneTemplate?.RemoveEmptyComponents(() => ManualGeozoneTemplate = null, context);
    }

    /// <summary>
    /// Without geofencing in the configuration there is nothing to show.
    /// </summary>
    public bool CanRemove(ConfigurationContext context) => GeofenceTable == null;

    protected static ContainerContext ZoneContext(ContainerContext containerContext, int geozoneId) => new()
    {
        ContainerName = containerContext.ContainerName,
        GeozoneId = geozoneId,
        MarkToKeep = containerContext.MarkToKeep
    };
}

/// <summary>
/// A manual geofence with a fixed number of geozones, each made from the template and listed as a
/// row of the geozone table.
/// </summary>
public class ManualGeofence : BaseManualGeofence
{
    [XmlIgnore]
    public List<ManualGeozone> ManualGeozones { get; set; } = [];

    public override void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        var template = ManualGeozoneTemplate?.DeepCloneViaXml();
        base.Fill(layoutContext, containerContext);
        var geozones = layoutContext.UiItemsParser.GetGeofencing()?.Geozone;
        if (template == null || geozones == null)
            return;

        foreach (var geozoneId in Enumerable.Range(0, geozones.Count))
        {
            var geozone = template.DeepCloneViaXml();
            geozone.Id = geozoneId;
            geozone.Fill(layoutContext, ZoneContext(containerContext, geozoneId));
            ManualGeozones.Add(geozone);
            GeofenceTable.Rows.Add(GeofenceRow.Create(geozone, geozones.GetZoneItems(geozoneId)));
        }
    }

    public override void RemoveEmptyComponents(ConfigurationContext context)
    {
        base.RemoveEmptyComponents(context);
        ManualGeozones.RemoveEmptyComponents(context);
    }
}

/// <summary>
/// One geozone: its shape and the segments of its other settings.
/// </summary>
public class ManualGeozone : ILayoutElement
{
    [XmlAttribute]
    public int Id { get; set; }

    [XmlAttribute]
    public string GeozoneName { get; set; }

    [XmlIgnore]
    public GeoShape GeoShape { get; set; }

    [XmlElement("Segment")]
    public List<Segment> Segments { get; set; } = [];

    public void RemoveEmptyComponents(ConfigurationContext context) => Segments?.RemoveEmptyComponents(context);

    public bool CanRemove(ConfigurationContext context) => GeoShape == null && (Segments?.Count ?? 0) == 0;

    /// <summary>
    /// The container context carries the zone number, so geofence parameters resolve to the zone's
    /// own copies.
    /// </summary>
    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        GeoShape = layoutContext.UiItemsParser.GetGeofencing()?.Geozone?.GetShape(containerContext.GeozoneId ?? Id);
        foreach (var segment in Segments ?? [])
        {
            segment.Fill(layoutContext, containerContext);
        }
    }
}

/// <summary>
/// A zone's shape components; ShapeCoordinateIds gives, per shape, the coordinates it uses.
/// </summary>
public class GeoShape
{
    public Component Enable { get; init; }

    public Component Name { get; init; }

    public Component ShapeType { get; init; }

    public Component FrameBorder { get; init; }

    public Component Radius { get; init; }

    public Component PointCount { get; init; }

    public List<Component> Coordinates { get; init; } = [];

    public List<ShapeCoordinateIds> ShapeCoordinateIds { get; init; } = [];

    public string ValuesToDisplay { get; set; }
}

public class GeofenceTable
{
    public int MaxRowsCount { get; set; }

    public List<GeofenceRow> Rows { get; set; } = [];
}

/// <summary>
/// A geozone's row in the geozone table.
/// </summary>
public class GeofenceRow
{
    public string Name { get; init; }

    public int GeozoneId { get; init; }

    public GeoShape Shape { get; init; }

    public string VisibilityDependOn { get; set; }

    public string VisibilityDependOnId { get; set; }

    public string VisibilityDependOnValues { get; set; }

    public string VisibilityDependOnMask { get; set; }

    public string InvisibilityDependOnValues { get; set; }

    public string DisableOnValues { get; set; }

    public string VisibilityDependOnIdDelta { get; set; }

    public string DependsOnList { get; set; }

    public Component GenerateEvent { get; set; }

    public Component Priority { get; set; }

    /// <summary>
    /// Parameter id of each of the zone's components by GeofenceId.
    /// </summary>
    public IReadOnlyDictionary<string, int> AllParameters { get; set; }

    /// <summary>
    /// Comma-separated GeofenceIds of the values the table shows.
    /// </summary>
    public string ValuesToDisplay { get; set; }

    public static GeofenceRow Create(ManualGeozone geozone, IReadOnlyDictionary<string, Component> items) => new()
    {
        Name = geozone.GeozoneName ?? geozone.GeoShape?.Name?.Default,
        GeozoneId = geozone.Id,
        Shape = geozone.GeoShape,
        GenerateEvent = items.GetValueOrDefault("GenerateEvent") ?? items.GetValueOrDefault("EventType"),
        Priority = items.GetValueOrDefault("Priority"),
        AllParameters = items.ToDictionary(item => item.Key, item => item.Value.ParameterId),
        ValuesToDisplay = geozone.GeoShape?.ValuesToDisplay
    };
}
