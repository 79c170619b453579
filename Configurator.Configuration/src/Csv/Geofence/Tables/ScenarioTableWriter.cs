/*
 * Renders a geofence scenario table as CSV lines with one row per configured geozone. WriteTable
 * skips any geozone that IsGeozoneConfigured rejects, and AddFields fills each row from the
 * geozone's components while building the shared header row as it goes. AddPoints then writes the
 * shape's coordinates into the last column as comma-joined latitude:longitude pairs, the layout
 * GenericTableImporter reads back into numbered Y/X parameters.
 */
using Configurator.LayoutModels;
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.Geofence;
using Configurator.ParameterEditor.Models.Parameters;

namespace Configurator.Configuration.Csv.Geofence.Tables;

internal class ScenarioTableWriter<T>(FileTable table, List<ManualGeozone> geozones, Dictionary<T, ParameterContext> parameterContexts) : IGeofenceTableWriter
{
    private readonly FileTable _table = table;
    private readonly List<ManualGeozone> _geozones = geozones;
    private readonly Dictionary<T, ParameterContext> _parameterContexts = parameterContexts;
    private const string IdFieldName = "Id";
    private const string PointsFieldName = "Points[<latitude>:<longitude>]";

    public List<string> WriteTable()
    {
        var tableLines = new List<string>
        {
            _table.Name
        };

        var fieldNames = _table.Fields.Split(",", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

        // The array is sized for every geozone plus the header; slots for skipped geozones stay
        // null and are filtered out below.
        var rows = new string[_geozones.Count + 1][];
        rows[0] ??= new string[fieldNames.Length];
        var currentRow = 1;
        foreach (var geozone in _geozones)
        {
            if (!IsGeozoneConfigured(geozone))
            {
                continue;
            }
            rows[currentRow] ??= new string[fieldNames.Length];
            AddFields(geozone, fieldNames, rows[currentRow], rows[0], currentRow);
            // currentRow advances only for written geozones, so Id values stay contiguous. With
            // three geozones where the second is disabled, the written rows get Id 1 and 2.
            currentRow++;
        }

        tableLines.AddRange(rows
            .Where(row => row != null)
            .Select(cols => string.Join(",", cols.Where(col => !string.IsNullOrEmpty(col))))
            .Where(row => !string.IsNullOrEmpty(row)));

        // If no geozone is configured, the header row stays empty and is dropped, so an optional
        // table then yields nothing.
        if (_table.IsOptional && tableLines.Count == 1)
        {
            return [];
        }

        return tableLines;
    }

    private bool IsGeozoneConfigured(ManualGeozone geozone)
    {
        // A geozone counts as configured only when its enable parameter exists and differs from
        // its switch-off value. If it has a point count parameter, that value must also exist and
        // not be "0".
        if (!_parameterContexts.TryGetValue(geozone.GeoShape.Enable.GetParameterId<T>(), out var zoneEnabled)
            || zoneEnabled.ParameterValue == zoneEnabled.ParameterProperties.SwitchOffValue)
        {
            return false;
        }

        if (geozone.GeoShape.PointCount is not null)
        {
            if (!_parameterContexts.TryGetValue(geozone.GeoShape.PointCount.GetParameterId<T>(), out var pointCount)
                || pointCount.ParameterValue == "0")
            {
                return false;
            }
        }
        return true;
    }

    private void AddFields(ManualGeozone geozone, string[] fieldNames, string?[] currentRow, string?[] headerRow, int rowNo)
    {
        var currentColumn = 0;
        foreach (var fieldName in fieldNames)
        {
            // The Points column is skipped here because AddPoints always writes points into the
            // last column, so the Points field is expected to be the final field name.
            if (fieldName == PointsFieldName)
            {
                currentColumn++;
                continue;
            }

            var component = geozone.FindAllComponents().FirstOrDefault(comp => comp.AliasId == fieldName || comp.GeofenceId == fieldName);
            if (component == null)
            {
                if (fieldName == IdFieldName)
                {
                    // ??= keeps the Id header from the first configured geozone; other header
                    // cells are rewritten with the same field name for each row.
                    headerRow[currentColumn] ??= fieldName;
                    currentRow[currentColumn] = rowNo.ToString();
                }
                currentColumn++;
                continue;
            }

            headerRow[currentColumn] = fieldName;
            currentRow[currentColumn] = GetValue(component);
            currentColumn++;
        }

        AddPoints(geozone, currentRow, headerRow);
    }

    private void AddPoints(ManualGeozone geozone, string?[] currentRow, string?[] headerRow)
    {
        var lastColumn = headerRow.Length - 1;
        var shapeType = _parameterContexts[geozone.GeoShape.ShapeType.GetParameterId<T>()];
        // The shape type parameter's value selects which coordinate set to write. The indexer
        // throws if that parameter is missing, and First throws if no set matches.
        var shape = geozone.GeoShape.ShapeCoordinateIds.First(shape
         => shape.Type == shapeType.ParameterValue);
        var pointCount = GetPointCount(geozone.GeoShape, shape);

        // With a point count of 2 and four coordinates, only the first two are written, giving
        // "lat1:lon1,lat2:lon2". A count above the number of coordinates leaves null entries,
        // which join as empty values.
        var points = new string[pointCount];

        var pointsIndex = 0;
        foreach (var coordinate in shape.Coordinates)
        {
            if (pointsIndex == pointCount)
            {
                break;
            }
            points[pointsIndex] = GetValue(coordinate);
            pointsIndex++;
        }

        headerRow[lastColumn] = PointsFieldName;
        currentRow[lastColumn] = string.Join(",", points);
    }

    private int GetPointCount(GeoShape geoShape, ShapeCoordinates shape)
    {
        // When there is no point count parameter, or its value is not an integer, every coordinate
        // of the shape is used.
        if (geoShape.PointCount is null)
        {
            return shape.Coordinates.Length;
        }
        var pointCount = _parameterContexts[geoShape.PointCount.GetParameterId<T>()];
        if (!int.TryParse(pointCount.ParameterValue!, out var result))
        {
            return shape.Coordinates.Length;
        }
        return result;
    }

    private string GetValue(Component component)
    {
        if (!_parameterContexts.TryGetValue(component.GetParameterId<T>(), out var parameter))
        {
            return string.Empty;
        }
        if (component.ComponentType.IsCollection() && component.CollectionConfig != null && component.CollectionConfig.CollectionType != ParameterType.Unknown)
        {
            var collectionItem = component.CollectionConfig.CollectionItems.First(ci => ci.Value == parameter.ParameterValue);
            return CollectionTransformer.GetCsvValue(component.CollectionConfig.Name, collectionItem.Value) ?? collectionItem.Text;
        }
        return parameter.ParameterValue;
    }

    private string GetValue(Coordinate coordinate)
    {
        var latitude = _parameterContexts[coordinate.GetLatitudeAs<T>()];
        var longitude = _parameterContexts[coordinate.GetLongitudeAs<T>()];
        return latitude.ParameterValue + ":" + longitude.ParameterValue;
    }
}
