/*
 * Parses one geofence table from a CSV stream into one array of name/value parameters per data
 * row. ImportTableAsync reads lines until the stream ends or a line has no values, and takes the
 * first line as the header. It hands each later line to GetRowParameters, which pairs values with
 * header names by position and expands the Points column into numbered Y/X coordinate parameters.
 */
using Configurator.Base;
using Microsoft.Extensions.Logging;


namespace Configurator.Configuration.Csv.Geofence.Tables;

internal class GenericTableImporter : IGeofenceTableImporter
{
    private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();
    private const string CoordinateFormatExample = "<latitude>:<longitude>";
    private const string PointsFieldName = "Points[<latitude>:<longitude>]";

    public async Task<List<GeofenceParameter[]>> ImportTableAsync(StreamReader reader, string tableName, CancellationToken ct)
    {
        var rows = new List<GeofenceParameter[]>();
        bool readHeader = false;
        var headerNames = Array.Empty<string>();
        var lineNumber = 0;
        Logger.LogInformation("Started reading table {TableName}", tableName);

        while (await reader.ReadLineAsync(ct) is { } line)
        {
            // Entries are trimmed and empty cells are dropped, so a line of only commas or spaces
            // also counts as empty and ends the table.
            var values = line.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (values.Length == 0)
            {
                Logger.LogInformation("Found an empty line while reading table {TableName} after {LineNumber} lines. Stopping table import", tableName, lineNumber);
                break;
            }
            if (!readHeader)
            {
                headerNames = values;
                readHeader = true;
                Logger.LogDebug("Read header for table {TableName} with {ColumnCount} columns: [{Columns}]", tableName, headerNames.Length, string.Join(", ", headerNames));
            }
            else
            {
                var rowParameters = GetRowParameters(values, headerNames, tableName, lineNumber).ToArray();
                Logger.LogDebug("Read line {LineNumber} for table {TableName} with {ParameterCount} parameters", lineNumber, tableName, rowParameters.Length);
                rows.Add(rowParameters);
            }
            lineNumber++;
        }
        Logger.LogInformation("Finished reading table {TableName} with {RowCount} data rows", tableName, rows.Count);
        return rows;
    }

    private static IEnumerable<GeofenceParameter> GetRowParameters(string[] values, string[] headerNames, string tableName, int rowNumber)
    {
        for (var valueIndex = 0; valueIndex < values.Length;)
        {
            var currentHeader = headerNames[valueIndex];
            if (currentHeader != PointsFieldName)
            {
                yield return new GeofenceParameter(currentHeader, values[valueIndex]);
            }
            else
            {
                // Every value from the Points header to the end of the row is a coordinate pair.
                // For example, header "Name,Points[<latitude>:<longitude>]" with row
                // "A,10:20,30:40" yields Name=A, Y1=10, X1=20, Y2=30, X2=40.
                var coordinateNumber = 1;
                while (valueIndex < values.Length)
                {
                    var coordinates = values[valueIndex]
                        .Split(':', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

                    if (coordinates.Length != 2)
                    {
                        throw new FormatException($"Line {rowNumber} in table {tableName} has invalid coordinate format '{values[valueIndex]}'. Expected format is '{CoordinateFormatExample}'.");
                    }

                    yield return new GeofenceParameter($"Y{coordinateNumber}", coordinates[0]);
                    yield return new GeofenceParameter($"X{coordinateNumber}", coordinates[1]);

                    coordinateNumber++;
                    valueIndex++;
                }
            }
            // After the Points loop, valueIndex already equals values.Length, so this increment
            // ends the outer loop.
            valueIndex++;
        }
    }
}
