/*
 * Turns a layout's geofence parameters into an ASCII CSV, and reads such a CSV back into named
 * tables. WriteAsync gets the geozone components and their parameter contexts, keyed by T, from
 * the subclass. It then writes a 'Geofence,<version>' header and one block for each table that
 * produces lines. ReadAsync checks the two header fields against the marker and the geofence's
 * version. It then passes the same StreamReader to a table importer once for each table-name line,
 * so the loop and the importer share one read position.
 */
using System.Text;
using Configurator.Base;
using Configurator.Configuration.Csv.Geofence.Tables;
using Configurator.Data.Common.Interfaces;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.Geofence;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.Shared.Web;
using Microsoft.Extensions.Logging;
using static Configurator.StaticResources.Resources;

namespace Configurator.Configuration.Csv.Geofence;

/// <summary>
/// Provides read and write functionality for V1 geofence versions of CSV files used for Geofence import and export.
/// </summary>
internal abstract class GeofenceFileManagerV1<T>(IDataService dataService) : IGeofenceFileManager where T : notnull
{
    private const string GeofenceHeader = "Geofence";
    private const string ExpectedHeaderFormat = $"{GeofenceHeader},<version>";

    private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();
    protected readonly IDataService DataService = dataService;

    /// <summary>
    /// The subclass chooses which layout components are exported; the same array feeds
    /// GetParameterContextsAsync and every generic table writer.
    /// </summary>
    protected abstract Component[] GetGeozoneComponents(Layout layout);
    protected abstract Task<Dictionary<T, ParameterContext>> GetParameterContextsAsync(Component[] geoComponents);

    public async Task<Result<byte[]>> WriteAsync(Layout layout, BaseManualGeofence geofence,
        CancellationToken ct)
    {
        // Without a file structure there are no tables to write, so the call fails before any data
        // is fetched.
        if (geofence.FileStructure is null)
        {
            return Result.Fail<byte[]>(GeofenceFileStructureNotDefined);
        }

        var geoComponents = GetGeozoneComponents(layout);
        var parameterContexts = await GetParameterContextsAsync(geoComponents);
        // The token is not passed to the subclass call, so cancellation is first checked once the
        // contexts are loaded.
        ct.ThrowIfCancellationRequested();

        // The header is followed by an empty line; for example, version 1 gives 'Geofence,1\n\n'
        // before the first table.
        List<string> csvTexts =
        [
            $"{GeofenceHeader},{geofence.Version}\n",
            "\n"
        ];
        foreach (var table in geofence.FileStructure.Tables)
        {
            ct.ThrowIfCancellationRequested();
            var lines = GetTableWriter(table, geofence, geoComponents, parameterContexts).WriteTable();
            // A table whose writer returns no lines is left out entirely, so it adds no blank
            // lines.
            if (lines.Count > 0)
            {
                csvTexts.Add(string.Join('\n', lines));
                csvTexts.Add("\n\n");
            }
        }

        // Encoding.ASCII replaces any character outside ASCII with '?'.
        return Result.Ok(Encoding.ASCII.GetBytes(string.Join(string.Empty, csvTexts)));
    }

    public async Task<Result<List<TableParameters>>> ReadAsync(Stream fileStream, BaseManualGeofence geofence,
        CancellationToken ct)
    {
        Logger.LogDebug("Beginning to read file using {ReaderType} reader", GetType().Name);
        using var reader = new StreamReader(fileStream);
        var headerLine = await reader.ReadLineAsync(ct);
        // An empty stream gives an empty array, which fails the length check below. Empty fields
        // are dropped, so 'Geofence,,2' still splits into two entries.
        var headerLineSplit = headerLine?.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries) ?? [];
        Logger.LogDebug("Found header line: {HeaderLine}", headerLine);

        if (headerLineSplit.Length != ExpectedHeaderFormat.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Length)
        {
            Logger.LogWarning(
                "Invalid header line format. Expected format: '{ExpectedHeaderFormat}'. Actual header line: '{HeaderLine}'",
                ExpectedHeaderFormat,
                headerLine);

            return Result.Fail<List<TableParameters>>(
                string.Format(CsvFileInvalidHeaderFmt2, ExpectedHeaderFormat, headerLine));
        }

        if (headerLineSplit[0] != GeofenceHeader)
        {
            Logger.LogWarning(
                "Invalid header line. Expected to start with '{GeofenceHeader}'. Actual header line: '{HeaderLine}'",
                GeofenceHeader,
                headerLine);
            return Result.Fail<List<TableParameters>>(CsvFileNotGeofence);
        }

        // The version must match as an exact string after trimming, so '1.0' does not match '1'.
        if (headerLineSplit[1] != geofence.Version)
        {
            Logger.LogWarning(
                "Geofence file version not supported. Expected version: '{ExpectedVersion}'. Actual version: '{ActualVersion}'",
                geofence.Version,
                headerLineSplit[1]);
            return Result.Fail<List<TableParameters>>(
                string.Format(GeofenceFileVersionNotSupportedFmt2, headerLineSplit[1], geofence.Version));
        }

        try
        {
            var importedTables = new List<TableParameters>();
            var tableImporter = new GenericTableImporter();

            // Each non-empty line read here is taken as a table name. The importer reads that
            // table's rows from the same reader, and the loop resumes after whatever lines it
            // consumed.
            while (await reader.ReadLineAsync(ct) is { } line)
            {
                var lineSplit =
                    line.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                if (lineSplit.Length == 0) continue; // Skip empty lines

                var tableName = lineSplit[0];
                Logger.LogDebug("Found table {TableName}", tableName);

                var importedTable = await tableImporter.ImportTableAsync(reader, tableName, ct);
                importedTables.Add(new TableParameters(tableName, importedTable));
            }

            return Result.Ok(importedTables);
        }
        catch (Exception ex)
        {
            // Any exception during table parsing, including cancellation inside this block,
            // becomes a failed result carrying its message; the header checks run outside this
            // try.
            Logger.LogError(ex, "An error hase occurred while importing geofence file");
            return Result.Fail<List<TableParameters>>(ex.Message);
        }
    }

    /// <summary>
    /// Only 'Scenario-specific configs' is written per geozone from the geofence's geozone list;
    /// every other table name uses the generic writer over the layout components.
    /// </summary>
    private IGeofenceTableWriter GetTableWriter(FileTable table, BaseManualGeofence geofence, Component[] geoComponents,
        Dictionary<T, ParameterContext> parameterContexts)
        => table.Name switch
        {
            "Scenario-specific configs" => new ScenarioTableWriter<T>(table, GetGeozones(geofence), parameterContexts),
            _ => new GenericTableWriter<T>(table, geoComponents, parameterContexts)
        };

    /// <summary>
    /// A ManualGeofence supplies its own geozones, or an empty list if it has none; any other
    /// geofence type reads them from the data service.
    /// </summary>
    private List<ManualGeozone> GetGeozones(BaseManualGeofence geofence)
        => geofence is ManualGeofence manualGeofence
            ? manualGeofence.ManualGeozones ?? []
            : DataService.GetGeozones().ToList();
}
