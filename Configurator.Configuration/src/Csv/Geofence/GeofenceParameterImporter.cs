/*
 * Applies imported CSV tables to a geofence by writing each value into a component's parameter.
 * ImportAsync handles the tables in order. The scenario table creates one geozone per row and
 * fills it. Every other table maps each column to matching layout components and pairs them with
 * rows by index. Subclasses supply geozone creation and deletion, parameter updates and value
 * conversion, all keyed by T.
 */
using Configurator.Base;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.Geofence;
using Configurator.LayoutServices;
using Configurator.ParameterEditor.Models.Response;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using Microsoft.Extensions.Logging;
using static Configurator.StaticResources.Resources;

namespace Configurator.Configuration.Csv.Geofence;

internal abstract class GeofenceParameterImporter<T> : IGeofenceParameterImporter
{
    // ReSharper disable once StaticMemberInGenericType - this is done intentionally as per logger definition
    protected static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();
    /// <summary>
    /// The layout searched when mapping generic-table columns to components.
    /// </summary>
    protected readonly Layout Layout;
    protected readonly BaseManualGeofence Geofence;

    /// <summary>
    /// Private protected limits subclasses to this assembly.
    /// </summary>
    private protected GeofenceParameterImporter(BaseManualGeofence geofence, Layout layout)
    {
        Geofence = geofence;
        Layout = layout;
    }

    /// <summary>
    /// The passed response is changed in place. When a later table fails, the values merged from
    /// earlier tables stay in it, but the failed result is returned and the remaining tables are
    /// not imported.
    /// </summary>
    public async Task<Result<DtResponse>> ImportAsync(DtResponse response, List<TableParameters> tables)
    {
        Logger.LogInformation(
            "Starting import of geofence parameters from CSV with {TableCount} tables, using {ImporterType} importer",
            tables.Count, GetType().Name);

        foreach (var table in tables)
        {
            Logger.LogDebug("Importing table {TableName} with {RowCount} rows", table.Name, table.Rows.Count);

            // Handle scenario-specific tables
            if (table.Name == "Scenario-specific configs")
            {
                var scenarioResult = await ImportScenarioTableAsync(table);
                if (scenarioResult.IsFailure) return scenarioResult;
                response.MergeWith(scenarioResult.Value);
                continue;
            }

            // Handle standard component-based tables
            var tableResult = await ImportGenericTableAsync(table);
            if (tableResult.IsFailure) return tableResult;
            response.MergeWith(tableResult.Value);
        }

        Logger.LogInformation("Completed import of geofence parameters from CSV");
        return Result.Ok(response);
    }

    #region Table processing methods

    private async Task<Result<DtResponse>> ImportScenarioTableAsync(TableParameters table)
    {
        // Rows map to geozones by position: the first row fills geozone 0, the second fills
        // geozone 1, and so on. Any failure returns, so the counter only advances past rows that
        // succeeded.
        var geozoneId = 0;
        var response = new DtResponse();

        foreach (var geozoneSpecificRow in table.Rows)
        {
            Logger.LogDebug("Importing scenario for geozone ID {GeozoneId}", geozoneId);

            // Create geozone for scenario
            var createGeozoneResult = await CreateGeozoneAsync(geozoneId);
            // Creation failed, so there is no geozone to delete before returning.
            if (createGeozoneResult.IsFailure)
            {
                Logger.LogWarning("Failed to create geozone {GeozoneId} during geofence CSV import: {Error}",
                    geozoneId, createGeozoneResult.Error);
                return Result.Fail<DtResponse>(string.Format(FailedToCreateGeozoneFmt1, geozoneId));
            }

            // Find components within created geozone (going for unique geofence IDs, few fields could have the same ID)
            var components = createGeozoneResult.Value
                .FindAllElementsExcept<Component, MirrorComponent>()
                .Where(comp => !string.IsNullOrEmpty(comp.AliasId) || !string.IsNullOrEmpty(comp.GeofenceId))
                .DistinctBy(comp => comp.GeofenceId);

            // A value whose column matches no component's alias or geofence ID in the new geozone
            // is dropped. When several components match, the first one is used. Each kept value is
            // converted by GetParameterValue for that component.
            var parameters = geozoneSpecificRow
                .Where(param => components.Any(comp =>
                    comp.AliasId == param.Id || comp.GeofenceId == param.Id))
                .Select(param =>
                {
                    var component = components.First(comp =>
                        comp.AliasId == param.Id || comp.GeofenceId == param.Id);
                    return new RawParameter<T>(component.GetParameterId<T>(),
                        GetParameterValue(component, param.Value));
                })
                .ToArray();

            Logger.LogDebug("Updating parameters for geozone ID {GeozoneId} with {ParameterCount} parameters", geozoneId,
                parameters.Length);

            // Update parameters in the geozone
            var updateParamsResult = await UpdateParametersAsync(parameters, true, CancellationToken.None);
            // The update was sent with skipErrors set to true. On failure only this row's geozone
            // is deleted; geozones created for earlier rows stay in place.
            if (updateParamsResult.IsFailure)
            {
                Logger.LogWarning("Failed to update parameters for geozone {GeozoneId} during geofence CSV import: {Error}",
                    geozoneId, updateParamsResult.Error);
                await DeleteGeozoneAsync(geozoneId); // Clean up created geozone on failure
                return Result.Fail<DtResponse>(updateParamsResult);
            }

            response.MergeWith(updateParamsResult.Value);
            geozoneId++;
        }

        return Result.Ok(response);
    }

    private async Task<Result<DtResponse>> ImportGenericTableAsync(TableParameters table)
    {
        Logger.LogInformation("Importing generic table {TableName} with {RowCount} rows", table.Name, table.Rows.Count);

        // An empty table has no first row to take column names from.
        if (table.Rows.Count == 0)
        {
            return Result.Ok(new DtResponse());
        }

        var fieldsToComponents = FindComponentsToImport(table);
        return await ImportParametersAsync(table, fieldsToComponents);
    }

    /// <summary>
    /// Maps each column name to the components that carry it, in layout order; columns with no
    /// match get no entry.
    /// </summary>
    private Dictionary<string, Component[]> FindComponentsToImport(TableParameters table)
    {
        Logger.LogDebug("Looking for components matching fields in table {TableName}", table.Name);

        var fieldsToComponents = new Dictionary<string, Component[]>();
        // Column names come only from the first row. A field that appears only in later rows gets
        // no entry, and its values are skipped during import.
        var fieldNames = table.Rows[0].Select(param => param.Id).ToArray();

        foreach (var fieldName in fieldNames)
        {
            // A component matches by alias, geofence parameter ID or geofence ID, and only the
            // first component for each geofence ID is kept.
            var matchingComponents = Layout
                .FindAllElementsExcept<Component, MirrorComponent>()
                .Where(comp => comp.AliasId == fieldName || comp.GeofenceParameterId == fieldName ||
                               comp.GeofenceId == fieldName)
                .DistinctBy(comp => comp.GeofenceId)
                .ToArray();

            if (matchingComponents.Length == 0)
            {
                Logger.LogWarning("No matching components found for field {FieldName}", fieldName);
                continue;
            }

            // Components pair with rows by index, so a count mismatch still imports. For example,
            // 3 components and 5 rows fill rows 0 to 2 and skip rows 3 and 4. With 5 components
            // and 3 rows, the last two components are left unchanged.
            if (matchingComponents.Length != table.Rows.Count)
            {
                Logger.LogWarning(
                    "Field {FieldName} has {ComponentCount} components but table has {RowCount} rows. Not all values may be imported correctly",
                    fieldName, matchingComponents.Length, table.Rows.Count);
            }

            fieldsToComponents[fieldName] = matchingComponents;
        }

        Logger.LogDebug(
            "Finished looking for components for table {TableName}. Found matches for {MatchedFieldCount} out of {FieldCount} fields",
            table.Name, fieldsToComponents.Count, fieldNames.Length);

        return fieldsToComponents;
    }

    /// <summary>
    /// Sends one parameter per call, so each value succeeds or fails on its own. The result is
    /// always Ok and carries only the successful updates.
    /// </summary>
    private async Task<Result<DtResponse>> ImportParametersAsync(TableParameters table,
        Dictionary<string, Component[]> fieldToComponents)
    {
        Logger.LogInformation("Importing parameters for table {TableName}", table.Name);

        var response = new DtResponse();

        for (var rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++)
        {
            var row = table.Rows[rowIndex];
            Logger.LogDebug("Importing row {RowIndex} for table {TableName}", rowIndex, table.Name);

            foreach (var parameter in row)
            {
                // Columns left out of the map are skipped here without a further warning; the
                // warning was logged while the map was built.
                if (!fieldToComponents.TryGetValue(parameter.Id, out var components))
                {
                    continue;
                }

                // Each row uses the component at the same index, so a row past the end of the
                // array has no component to write to.
                if (components.Length <= rowIndex)
                {
                    Logger.LogWarning(
                        "Not enough components found for field {FieldName} to cover row {RowIndex}. Skipping value",
                        parameter.Id, rowIndex);
                    continue;
                }

                var component = components[rowIndex];
                var parameterId = component.GetParameterId<T>();

                var result = await UpdateParameterAsync(new RawParameter<T>(parameterId,
                    GetParameterValue(component, parameter.Value)), CancellationToken.None);

                if (result.IsFailure)
                {
                    Logger.LogWarning(
                        "Failed to update parameter {ParameterId} (field name: {FieldName}) in row {RowIndex}: {Error}",
                        parameterId, parameter.Id, rowIndex, result.Error);
                    // We continue with other parameters rather than failing the entire operation
                    continue;
                }

                response.MergeWith(result.Value);
            }
        }

        Logger.LogInformation("Completed importing parameters for table {TableName}", table.Name);
        return Result.Ok(response);
    }
    #endregion

    #region API interaction methods

    /// <summary>
    /// Returns the created geozone so the scenario path can search its components.
    /// </summary>
    protected abstract Task<Result<CreatedManualGeozone>> CreateGeozoneAsync(int geozoneId);

    /// <summary>
    /// Called only to remove the geozone created for a row whose parameter update failed.
    /// </summary>
    protected abstract Task<Result> DeleteGeozoneAsync(int geozoneId);

    protected abstract Task<Result<DtResponse>> UpdateParameterAsync(RawParameter<T> parameter,
        CancellationToken ct);

    protected abstract Task<Result<DtResponse>> UpdateParametersAsync(RawParameter<T>[] parameters,
        bool skipErrors, CancellationToken ct);
    #endregion

    /// <summary>
    /// Converts the raw CSV text for the given component before it is sent; both the scenario path
    /// and the generic path use it.
    /// </summary>
    protected abstract string GetParameterValue(Component component, string csvValue);
}
