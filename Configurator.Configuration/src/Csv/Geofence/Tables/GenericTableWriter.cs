/*
 * Renders one geofence table as CSV lines: the table name, a header row, then one data row per
 * matching component. WriteTable sizes the grid from the components matching the second field name
 * and fills it column by column through AddFields. GetValue turns each component's parameter
 * context into its CSV text.
 */
using System.Runtime.CompilerServices;

using Configurator.LayoutModels;
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.Geofence;
using Configurator.ParameterEditor.Models.Parameters;

namespace Configurator.Configuration.Csv.Geofence.Tables;

internal class GenericTableWriter<T>(FileTable table, Component[] geoComponents, Dictionary<T, ParameterContext> parameterContexts) : IGeofenceTableWriter
{
    private readonly FileTable _table = table;
    private readonly Component[] _geoComponents = geoComponents;
    private readonly Dictionary<T, ParameterContext> _parameterContexts = parameterContexts;
    private const string IdFieldName = "Id";

    public List<string> WriteTable()
    {
        var tableLines = new List<string>
        {
            _table.Name
        };

        var fieldNames = _table.Fields.Split(",", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        // The row count comes from this field. With Fields "Id,Radius" and three components
        // aliased Radius, the grid has four rows: a header plus three data rows.
        var secondFieldName = fieldNames.Length > 1 ? fieldNames[1] : fieldNames[0];

        var rows = new string[_geoComponents.Count(comp => comp.AliasId == secondFieldName || comp.GeofenceId == secondFieldName) + 1][];

        var currentColumn = 0;
        foreach (var fieldName in fieldNames)
        {
            AddFields(rows, fieldName, currentColumn, fieldNames);
            currentColumn++;
        }

        // Empty cells are omitted when joining, and rows that end up empty are dropped, so fields
        // without components leave no column.
        tableLines.AddRange(rows
            .Where(row => row != null)
            .Select(cols => string.Join(",", cols.Where(col => !string.IsNullOrEmpty(col))))
            .Where(row => !string.IsNullOrEmpty(row)));

        // An optional table with nothing beyond its name line produces no output at all.
        if (_table.IsOptional && tableLines.Count == 1)
        {
            return [];
        }

        return tableLines;
    }

    private void AddFields(string?[][] rows, string fieldName, int currentColumn, string[] fieldNames)
    {
        var row = 0;
        rows[row] ??= new string[fieldNames.Length];
        Component[] renderedComponents = [.. _geoComponents.Where(comp => comp.AliasId == fieldName || comp.GeofenceId == fieldName)];
        // Fields with no matching component are skipped, except Id, which becomes a column
        // numbering the data rows from 1.
        if (renderedComponents.Length == 0)
        {
            if (fieldName != IdFieldName)
            {
                return;
            }
            rows[row][currentColumn] = fieldName;
            row++;
            for (; row < rows.Length; row++)
            {
                rows[row] ??= new string[fieldNames.Length];
                rows[row][currentColumn] = row.ToString();
            }
            return;
        }

        rows[row][currentColumn] = fieldName;
        row++;
        for (; row < rows.Length; row++)
        {
            rows[row] ??= new string[fieldNames.Length];
            // Rows beyond the number of components for this field get an empty cell, which is
            // dropped when the row is joined.
            if (renderedComponents.Length >= row)
            {
                rows[row][currentColumn] = GetValue(renderedComponents[row - 1]);
            }
            else
            {
                rows[row][currentColumn] = string.Empty;
            }
        }
    }

    private string GetValue(Component component)
    {
        if (!_parameterContexts.TryGetValue(component.GetParameterId<T>(), out var parameter))
        {
            return string.Empty;
        }
        if (component.ComponentType.IsCollection() && component.CollectionConfig != null && component.CollectionConfig.CollectionType != ParameterType.Unknown)
        {
            // A collection value is written as the CollectionTransformer CSV value for the
            // matching item, or as the item's text when there is none. First throws if no item has
            // the stored value.
            var collectionItem = component.CollectionConfig.CollectionItems.First(ci => ci.Value == parameter.ParameterValue);
            return CollectionTransformer.GetCsvValue(component.CollectionConfig.Name, collectionItem.Value) ?? collectionItem.Text;
        }
        return parameter.ParameterValue;
    }
}
