/*
 * Handles the manual geofence of the configuration layout: CSV export and import, creating,
 * fetching and deleting single geozones, and returning the geozone table. Most public methods
 * first load the layout for ConfigurationConstants.ConfigurationId and find its
 * BaseManualGeofence, returning a failed Result with a resource message if either is missing. Two
 * kinds of geofence are handled. A ManualGeofence has components tied to integer configuration
 * parameters. Other kinds clone geozones from a template and key them by string ids held in the
 * data service. That split decides the file manager, the parameter importer and the reset path,
 * and parameter contexts are read from and written back to the data service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Geofence;
using Configurator.LayoutModels.Geofence.Table;
using Configurator.Configuration.Csv.Geofence;
using Configurator.Configuration.DependencyBuilder;
using Configurator.Configuration.LayoutModifiers;
using Configurator.Configuration.Models;
using Configurator.Data.Common.Interfaces;
using Configurator.Device;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutServices;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Models.Response;
using Configurator.Shared.Web;
using Configurator.StaticResources;
using Configurator.Base;
using Configurator.Base.Configuration;
using Localization.Client;
using Microsoft.Extensions.Logging;

namespace Configurator.Configuration;

public class GeofenceService
{
    private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();

    private readonly IDataService _dataService;
    private readonly CurrentDevice _currentDevice;
    private readonly ILayoutManagement _layoutManagement;
    private readonly IConfigurationTranslatorFactory _configurationTranslatorFactory;
    private readonly IComponentsUpdater _componentsUpdater;
    private readonly IDtModerator<string> _dtModerator;
    /// <summary>
    /// Resets the string-keyed geofence parameters. It also serves the importer for geofences that
    /// are not ManualGeofence.
    /// </summary>
    private readonly GeofenceParameterEditing _geofenceParamEditor;
    /// <summary>
    /// Handles the integer-keyed configuration parameters of a ManualGeofence, for both reset and
    /// import.
    /// </summary>
    private readonly ParametersEditingService _regularParamEditor;

    public GeofenceService(
        IDataService dataService,
        CurrentDevice currentDevice,
        ILayoutManagement layoutManagement,
        IConfigurationTranslatorFactory configurationTranslatorFactory,
        IComponentsUpdater componentsUpdater,
        IDtModerator<string> dtModerator,
        GeofenceParameterEditing geofenceParamEditor,
        ParametersEditingService regularParamEditor)
    {
        _dataService = dataService;
        _currentDevice = currentDevice;
        _layoutManagement = layoutManagement;
        _configurationTranslatorFactory = configurationTranslatorFactory;
        _componentsUpdater = componentsUpdater;
        _dtModerator = dtModerator;
        _geofenceParamEditor = geofenceParamEditor;
        _regularParamEditor = regularParamEditor;
    }

    #region Export/Import

    /// <summary>
    /// Writes the layout's geofence through the file manager chosen for its version and kind, and
    /// returns the file manager's result unchanged. When resetModified is true (the default) and
    /// the write succeeds, every stored string-keyed parameter is then marked unmodified. A failed
    /// write returns early and leaves the flags as they were.
    /// </summary>
    public async Task<Result<byte[]>> ExportGeofenceCsvAsync(
        CancellationToken ct,
        bool resetModified = true)
    {
        var layout = await _dataService.GetLayoutAsync(ConfigurationConstants.ConfigurationId);

        if (layout == null)
            return Result.Fail<byte[]>(Resources.GetLayoutFail);

        var geofence = layout.FindElement<BaseManualGeofence>();
        if (geofence == null)
            return Result.Fail<byte[]>(Resources.LayoutNoManualGeofence);

        // GetFileManager dispatches on this value, so an empty version is rejected here as a
        // failed Result. An unsupported non-empty version instead throws NotSupportedException.
        if (string.IsNullOrWhiteSpace(geofence.Version))
            return Result.Fail<byte[]>(Resources.GeofenceVersionNotDefined);

        var fileManager = GetFileManager(geofence);

        ct.ThrowIfCancellationRequested();

        var exportResult = await fileManager.WriteAsync(layout, geofence, ct);
        if (exportResult.IsFailure)
            return exportResult;

        if (resetModified)
            ResetModifiedParameters();

        return exportResult;
    }

    /// <summary>
    /// Clears the modified flag on every stored string-keyed parameter context and stores the
    /// dictionary again. When nothing is stored (null), it returns without doing anything.
    /// </summary>
    public void ResetModifiedParameters()
    {
        var parameterContexts = _dataService.GetParameterContexts();
        if (parameterContexts == null)
            return;

        foreach (var context in parameterContexts)
            context.Value.ResetModified();

        _dataService.SetParameterContexts(parameterContexts);
    }

    /// <summary>
    /// Runs the import in a fixed order: parse the stream, reset the current geofence
    /// configuration, then let the kind-specific importer apply the parsed data on top of the reset
    /// response. Passing doNotMarkModified clears the modified flags afterwards, so the imported
    /// values are not reported as edits.
    /// </summary>
    public async Task<Result<DtResponse>> ImportGeofenceCsvAsync(
        Stream fileStream,
        CancellationToken ct,
        bool doNotMarkModified = false)
    {
        var layout = await _dataService.GetLayoutAsync(ConfigurationConstants.ConfigurationId);
        if (layout == null)
            return Result.Fail<DtResponse>(Resources.GetLayoutFail);

        var geofence = layout.FindElement<BaseManualGeofence>();
        if (geofence == null)
            return Result.Fail<DtResponse>(Resources.LayoutNoManualGeofence);

        if (string.IsNullOrWhiteSpace(geofence.Version))
            return Result.Fail<DtResponse>(Resources.GeofenceVersionNotDefined);

        var fileManager = GetFileManager(geofence);
        ct.ThrowIfCancellationRequested();

        // Parsing comes before the reset, so a malformed file fails while the existing
        // configuration is still untouched.
        var importResult = await fileManager.ReadAsync(fileStream, geofence, ct);
        if (importResult.IsFailure)
            return Result.Fail<DtResponse>(importResult);

        ct.ThrowIfCancellationRequested();
        // For a geofence that is not a ManualGeofence, this deletes every geozone. If a later step
        // fails, the geofence stays reset and is not restored.
        var resetResult = await ResetGeofenceConfigurationAsync(geofence, ct);
        if (resetResult.IsFailure)
            return resetResult;

        var parameterImporter = GetParameterImporter(geofence, layout);

        // resetResult.Value is the regular editor's reset response for a ManualGeofence, and an
        // empty DtResponse for other kinds.
        var parameterImportResult = await parameterImporter.ImportAsync(resetResult.Value, importResult.Value);

        if (parameterImportResult.IsFailure)
            return parameterImportResult;

        if (doNotMarkModified)
            ResetModifiedParameters();

        return parameterImportResult;
    }

    #endregion

    #region Geozone methods

    /// <summary>
    /// Returns the stored geozone for this id, or builds one from the template when none is stored.
    /// For a stored geozone, it gathers the string-keyed contexts (with dependencies) of components
    /// that have a string parameter id, and the configuration contexts of components with a
    /// positive ParameterId. Either way, the geozone is then refreshed from the current
    /// string-keyed contexts.
    /// </summary>
    public async Task<Result<CreatedManualGeozone>> GetGeozoneByIdAsync(int geozoneId, CancellationToken ct)
    {
        var layout = await _dataService.GetLayoutAsync(ConfigurationConstants.ConfigurationId);
        if (layout == null)
            return Result.Fail<CreatedManualGeozone>(Resources.GetLayoutFail);

        var geofence = layout.FindElement<BaseManualGeofence>();
        if (geofence == null)
            return Result.Fail<CreatedManualGeozone>(Resources.LayoutNoManualGeofence);

        var existingGeozone = _dataService.GetGeozone(geozoneId);

        CreatedManualGeozone geozone;
        if (existingGeozone == null)
        {
            var createResult = await CreateGeozoneAsync(geofence, geozoneId, layout);
            if (createResult.IsFailure)
                return Result.Fail<CreatedManualGeozone>(createResult);

            geozone = createResult.Value;
        }
        else
        {
            var geoParameters = _dataService.GetParameterContextsWithDependencies(
                existingGeozone.FindAllComponents(
                    comp => !string.IsNullOrEmpty(comp.GetParameterId<string>()))
                    .Select(comp => comp.GetParameterId<string>()));

            var configParameters = await _dataService.GetParameterContextsWithDependenciesAsync(
                ConfigurationConstants.ConfigurationId,
                existingGeozone.FindAllComponents(comp => comp.ParameterId > 0)
                    .Select(comp => comp.GetParameterId<int>()));

            geozone = new CreatedManualGeozone(geozoneId, existingGeozone, geoParameters, configParameters);
        }

        var parameterContexts = _dataService.GetParameterContexts()
                                ?? new Dictionary<string, ParameterContext>();

        // A missing context store is replaced by an empty dictionary, so the refresh still runs
        // without any values.
        _componentsUpdater.UpdateLayoutElementWithLatestValues(geozone, parameterContexts);

        return Result.Ok(geozone);
    }

    /// <summary>
    /// A ManualGeofence table is refreshed from the integer-keyed configuration contexts. For other
    /// kinds, an empty table first gets geozone 0 built from the template and is then refreshed
    /// from the string-keyed contexts.
    /// </summary>
    public async Task<Result<Configurator.LayoutModels.Geofence.Table.GeofenceTable>> GetGeozoneTableAsync()
    {
        var layout = await _dataService.GetLayoutAsync(ConfigurationConstants.ConfigurationId);
        if (layout == null)
            return Result.Fail<Configurator.LayoutModels.Geofence.Table.GeofenceTable>(Resources.GetLayoutFail);

        var geofence = layout.FindElement<BaseManualGeofence>();
        if (geofence == null)
            return Result.Fail<Configurator.LayoutModels.Geofence.Table.GeofenceTable>(Resources.LayoutNoManualGeofence);

        if (geofence is ManualGeofence)
        {
            _componentsUpdater.UpdateLayoutElementWithLatestValues(
                geofence.GeofenceTable,
                await _dataService.GetParameterContextsAsync(ConfigurationConstants.ConfigurationId)
                    ?? new Dictionary<int, ParameterContext>());
        }
        else
        {
            // The creation result is not checked, so the table is returned even if no template was
            // available and no row could be added.
            if (geofence.GeofenceTable.Rows.Count == 0)
                await CreateGeozoneAsync(geofence, 0, layout);

            _componentsUpdater.UpdateLayoutElementWithLatestValues(
                geofence.GeofenceTable,
                _dataService.GetParameterContexts() ?? new Dictionary<string, ParameterContext>());
        }

        return Result.Ok(geofence.GeofenceTable);
    }

    public async Task<Result> DeleteGeozoneAsync(int geozoneId)
    {
        var layout = await _dataService.GetLayoutAsync(ConfigurationConstants.ConfigurationId);
        if (layout == null)
            return Result.Fail(Resources.GetLayoutFail);

        var geofence = layout.FindElement<BaseManualGeofence>();
        if (geofence == null)
            return Result.Fail(Resources.LayoutNoManualGeofence);

        return await DeleteGeozoneAsync(geozoneId, geofence);
    }

    /// <summary>
    /// Deletes in array order and stops at the first failure. Geozones deleted before that failure
    /// stay deleted. An empty array returns Ok.
    /// </summary>
    public async Task<Result> DeleteGeozonesAsync(int[] geozoneIds)
    {
        var layout = await _dataService.GetLayoutAsync(ConfigurationConstants.ConfigurationId);
        if (layout == null)
            return Result.Fail(Resources.GetLayoutFail);

        var geofence = layout.FindElement<BaseManualGeofence>();
        if (geofence == null)
            return Result.Fail(Resources.LayoutNoManualGeofence);

        foreach (var geozoneId in geozoneIds)
        {
            var deleteResult = await DeleteGeozoneAsync(geozoneId, geofence);
            if (deleteResult.IsFailure)
                return deleteResult;
        }

        return Result.Ok();
    }

    #endregion

    #region Private helpers

    /// <summary>
    /// Builds a new geozone from the geofence template and renumbers it to geozoneId. It is passed
    /// through layout management with the translator for the layout's device family and spec, and
    /// its dependency tree is generated from the collector's contexts plus the current string-keyed
    /// contexts. Only after that succeeds are the geozone saved, the stored contexts replaced and a
    /// table row added.
    /// </summary>
    internal async Task<Result<CreatedManualGeozone>> CreateGeozoneAsync(BaseManualGeofence geofence, int geozoneId, Layout layout)
    {
        var geozoneTemplate = geofence.ManualGeozoneTemplate;
        if (geozoneTemplate == null)
            return Result.Fail<CreatedManualGeozone>(Resources.GeozoneTemplateNotDefined);

        var geozone = LayoutCloner.Clone(geozoneTemplate);
        UpdateGeozoneToCurrentZone(geozone, geozoneId);

        var translator = _configurationTranslatorFactory.GetConfigurationTranslator(
            layout.DeviceFamily, layout.SpecId);

        var collector = _layoutManagement.UpdateElement(geozone, translator, layout, null, null);

        var currentParameterContexts = _dataService.GetParameterContexts()
                                       ?? new Dictionary<string, ParameterContext>();

        var result = await LayoutGenerationService.GenerateDependencyTree(
            geozone,
            new ConfigurationParameters<string>(
                collector.GeofenceContexts.Values,
                null,
                currentParameterContexts),
            collector.UiDependables.Values,
            _currentDevice,
            null,
            services: new GenerateDependencyTreeServices<string>(_dtModerator, _componentsUpdater));

        // Nothing is saved and no row is added when tree generation fails, so the store and the
        // table remain consistent.
        if (result.IsFailure)
            return Result.Fail<CreatedManualGeozone>(result);

        _dataService.SaveGeozone(geozoneId, geozone);

        // The moderator's dictionary, as it stands after tree generation, replaces the stored
        // string-keyed contexts wholesale.
        var configurationContexts = _dtModerator.GetCurrentParameterContextDictionary();
        _dataService.SetParameterContexts(configurationContexts);

        // The row is added after the geozone is saved under the same id, which keeps the table
        // rows and the stored geozones aligned.
        geofence.GeofenceTable.Rows.Add(new GeofenceRow(geozone));

        return Result.Ok(new CreatedManualGeozone(
            geozoneId,
            geozone,
            result.Value));
    }

    /// <summary>
    /// Fails when no geozone is stored under the id. Otherwise it resets the string-keyed
    /// parameters of the geozone's non-mirror components, removes the stored geozone, and drops its
    /// table row if there is one. The result of the parameter reset is not checked.
    /// </summary>
    internal async Task<Result> DeleteGeozoneAsync(int geozoneId, BaseManualGeofence geofence)
    {
        var geozone = _dataService.GetGeozone(geozoneId);
        if (geozone == null)
            return Result.Fail(string.Format(Resources.GeozoneNotFoundFmt1, geozoneId));

        // Mirror components are skipped here, as they are when a geozone is renumbered.
        var dependentParameters = geozone.FindAllElementsExcept<Component, MirrorComponent>()
            .Where(comp => !string.IsNullOrEmpty(comp.GetParameterId<string>()))
            .Select(comp => comp.GetParameterId<string>())
            .ToArray();
        await _geofenceParamEditor.ResetParametersAsync(
            ConfigurationConstants.ConfigurationId,
            dependentParameters,
            CancellationToken.None);

        _dataService.DeleteGeozone(geozoneId);

        var row = geofence.GeofenceTable.Rows.FirstOrDefault(row => row.GeozoneId == geozoneId);
        if (row != null)
            geofence.GeofenceTable.Rows.Remove(row);

        return Result.Ok();
    }

    private IGeofenceParameterImporter GetParameterImporter(BaseManualGeofence geofence, Layout layout)
    {
        // ManualGeofence imports into integer configuration parameters. Other kinds use the
        // string-keyed editor, and this service is passed along with them.
        return geofence is ManualGeofence
            ? new ParameterfulGeofenceParameterImporter(_regularParamEditor, _dataService, geofence, layout)
            : new ParameterlessGeofenceParameterImporter(_geofenceParamEditor, this, geofence, layout);
    }

    /// <summary>
    /// Only version "1" is handled. For example, version "1" on a ManualGeofence gives
    /// ParameterfulGeofenceFileManagerV1, while version "2" throws NotSupportedException.
    /// </summary>
    private IGeofenceFileManager GetFileManager(BaseManualGeofence geofence)
    {
        IGeofenceFileManager? fileManager = null;
        if (geofence.Version == "1")
        {
            fileManager =
                geofence is not ManualGeofence
                    ? new ParameterlessGeofenceFileManagerV1(_dataService)
                    : new ParameterfulGeofenceFileManagerV1(_dataService);
        }
        else
        {
            throw new NotSupportedException($"Geofence version {geofence.Version} is not supported.");
        }
        return fileManager;
    }

    /// <summary>
    /// Turns a template copy into geozone geozoneId. The display name is 1-based, so id 0 is
    /// formatted with 1. Non-mirror components get the id as their ContainerId, dependencies are
    /// pointed at this geozone's own components, and coordinate references get an id suffix.
    /// </summary>
    private static void UpdateGeozoneToCurrentZone(ManualGeozone geozone, int geozoneId)
    {
        geozone.GeozoneName = string.Format(Resources.GeozoneNameFmt0, geozoneId + 1);
        geozone.Id = geozoneId;
        // The shape name is optional. When it is present, its value, placeholder and default all
        // take the generated geozone name.
        if (geozone.GeoShape.Name != null)
        {
            geozone.GeoShape.Name.ParameterValue = geozone.GeozoneName;
            geozone.GeoShape.Name.Placeholder = geozone.GeozoneName;
            geozone.GeoShape.Name.Default = geozone.GeozoneName;
        }

        foreach (var comp in geozone.FindAllComponents())
        {
            if (comp is MirrorComponent)
                continue;
            comp.ContainerId = geozoneId.ToString();
        }

        // The array is built once so the same set of components serves both as the ones rewritten
        // and as the lookup targets.
        var geozoneComponents = geozone.FindAllElementsExcept<Component, MirrorComponent>().ToArray();
        foreach (var comp in geozoneComponents)
            ReplaceDependenceToLocalReferences(comp, geozoneComponents);

        // update reference in coordinates
        foreach (var coordinates in
                 geozone.GeoShape.ShapeCoordinateIds.Select(shape => shape.Coordinates))
            for (int i = 0; i < coordinates.Length; i++)
                coordinates[i] = new Coordinate($"{coordinates[i].Longitude}-{geozoneId}",
                    $"{coordinates[i].Latitude}-{geozoneId}");
    }

    /// <summary>
    /// For each distinct name the component depends on, finds the first local component whose
    /// GeofenceParameterId starts with that name. That name is then replaced in both
    /// VisibilityDependOn and VisibilityDependOnId. For example, a dependency on "speed" with a
    /// local component "speed_2" becomes "speed_2". Names with no local match are left unchanged.
    /// </summary>
    private static void ReplaceDependenceToLocalReferences(Component component, Component[] localComponents)
    {
        IDependable dependable = component;
        if (dependable == null || !dependable.IsDependent())
            return;

        foreach (var dependentName in dependable.GetDependentNames().Distinct())
        {
            var localDependableComponent =
                localComponents.FirstOrDefault(comp => comp.GeofenceParameterId?.StartsWith(dependentName) == true);
            if (localDependableComponent == null)
                continue;

            // string.Replace changes every occurrence, including ones inside longer names that
            // contain dependentName. The null-conditional leaves a null dependency string as null.
            dependable.VisibilityDependOn =
                dependable.VisibilityDependOn?.Replace(dependentName,
                    localDependableComponent.GeofenceParameterId);
            dependable.VisibilityDependOnId =
                dependable.VisibilityDependOnId?.Replace(dependentName,
                    localDependableComponent.GeofenceParameterId);
        }
    }

    /// <summary>
    /// A ManualGeofence resets its integer configuration parameters and returns the editor's
    /// response. Other kinds delete every geozone listed in the table, clear all stored parameter
    /// contexts and return an empty DtResponse, without using ct.
    /// </summary>
    private async Task<Result<DtResponse>> ResetGeofenceConfigurationAsync(
        BaseManualGeofence geofence,
        CancellationToken ct)
    {
        Logger.LogInformation("Resetting geofence configuration. Geofence type: {GeofenceType}", geofence.GetType().Name);
        if (geofence is ManualGeofence manualGeofence)
            return await ResetGeofenceParametersAsync(manualGeofence, ct);

        // The ids are copied into an array before any deletion, because deleting a geozone removes
        // its row from this table's Rows.
        var geozoneIds = geofence.GeofenceTable.Rows.Select(row => row.GeozoneId).ToArray();
        // The deletion result is not checked, so the stored contexts are reset even if a geozone
        // could not be deleted.
        await DeleteGeozonesAsync(geozoneIds);

        _dataService.ResetParameterContexts();

        return Result.Ok(new DtResponse());
    }

    private async Task<Result<DtResponse>> ResetGeofenceParametersAsync(
        ManualGeofence geofence,
        CancellationToken ct)
    {
        // Components with positive integer ids are selected here, and those ParameterId values are
        // the ones passed to the reset.
        var configParameterIds = geofence.FindAllComponents(comp => comp.ParameterId > 0)
            .Select(comp => comp.ParameterId).ToArray();

        // The cancellation token is passed on to the reset, unlike the deletion path for other
        // geofence kinds.
        return await _regularParamEditor.ResetParametersAsync(ConfigurationConstants.ConfigurationId, configParameterIds, ct);
    }

    #endregion
}
