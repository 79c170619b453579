/*
 * Builds DeviceConfigurationParams for export: layout header fields, the application name and
 * version, and parameter id/value pairs. The first PackAsync reads a stored device configuration,
 * loads its parameter contexts into the dependency moderator, and collects either all values or
 * only modified ones. It can leave out the keyword and recovery keyword parameters; when they are
 * kept, they are first reconciled with the connected device. The second PackAsync takes values
 * directly from a string-keyed dictionary and needs only the layout. Both end in
 * CreateDeviceConfiguration. Password reconciliation changes the configuration's Properties
 * dictionary in place, so later reads of it see the added, updated or removed entries.
 */
using System.Reflection;
using Configurator.Base.Configuration;
using Configurator.Base.Device;
using Configurator.Configuration.DependencyBuilder;
using Configurator.Configuration.Extensions;
using Configurator.Data.Common.Interfaces;
using Configurator.Device;
using Configurator.LayoutModels;
using Configurator.LayoutServices;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using Configurator.Shared.Web.Extensions;
using Configurator.StaticResources;
using EnsureThat;

namespace Configurator.Configuration;

public class ConfigurationPacker
{
    private readonly IDataService _dataService;
    private readonly IDtModerator<int> _dtModerator;
    private readonly CurrentDevice _currentDevice;

    private readonly string _applicationName;
    private readonly string _applicationVersion;

    public ConfigurationPacker(IDataService dataService, IDtModerator<int> dtModerator, CurrentDevice currentDevice,
        BasicDralavoConfiguration dralavoConfiguration)
    {
        _dataService = dataService;
        _dtModerator = dtModerator;
        _currentDevice = currentDevice;
        // ToString(3) keeps three version components, for example 2.5.1 out of 2.5.1.0.
        _applicationVersion = Assembly.GetExecutingAssembly().GetVersion().ToString(3);
        _applicationName = dralavoConfiguration.IsDesktopApplication
            ? DeviceConfigurationParams.DesktopApplicationName
            : DeviceConfigurationParams.WebApplicationName;
    }

    public async Task<Result<DeviceConfigurationParams>> PackAsync(int configurationId, bool onlyModified, bool skipPasswords)
    {
        var deviceConfiguration = _dataService.GetDeviceConfiguration(configurationId, true);
        if (deviceConfiguration is null)
        {
            return Result.Fail<DeviceConfigurationParams>(Resources.GetParametersFail);
        }

        // The contexts are loaded with an empty list of extra dependables.
        _dtModerator.LoadParameterContexts(deviceConfiguration.Properties, new List<IDependable>());
        var layout = deviceConfiguration.Layout;

        var currentValues = GetCurrentConfigurationValues(deviceConfiguration, onlyModified, skipPasswords);

        return Result.Ok(CreateDeviceConfiguration(layout, currentValues, _applicationVersion, _applicationName));
    }

    public async Task<Result<DeviceConfigurationParams>> PackAsync(int configurationId, Dictionary<string, string> parameters)
    {
        var layout = await _dataService.GetLayoutAsync(configurationId);
        if (layout is null)
        {
            return Result.Fail<DeviceConfigurationParams>(Resources.GetLayoutFail);
        }
        // Keys that don't parse as integers are dropped ("101" is kept, "name" is dropped). Two
        // keys that parse to the same number, such as "7" and "07", make ToDictionary throw.
        var currentValues = parameters
                               .Where(x => int.TryParse(x.Key, out var _))
                               .ToDictionary(x => int.Parse(x.Key), x => x.Value);

        return Result.Ok(CreateDeviceConfiguration(layout, currentValues, _applicationVersion, _applicationName));
    }

    private static DeviceConfigurationParams CreateDeviceConfiguration(Layout layout,
        Dictionary<int, string> currentValues, string applicationVersion, string applicationName)
    {
        var deviceConfigurationParams = new DeviceConfigurationParams
        {
            ConfigurationVersion = layout.Version,
            HwVersion = layout.HwVersion,
            Title = layout.Title,
            FmType = layout.FmType,
            SpecId = layout.SpecId,
            Application = EnsureArg6.IsNotNullOrEmpty(applicationName),
            AppVersion = EnsureArg6.IsNotNullOrEmpty(applicationVersion)
        };

        deviceConfigurationParams.AddValues(currentValues);
        return deviceConfigurationParams;
    }

    private Dictionary<int, string> GetCurrentConfigurationValues(DeviceConfiguration deviceConfiguration,
        bool modifiedOnly, bool skipPasswords)
    {
        var parametersToExclude = new List<int>();
        // Keyword is always excluded, and RecoveryKeyword only when it is positive, so a layout
        // whose RecoveryKeyword is 0 excludes only one id.
        if (skipPasswords)
        {
            parametersToExclude.Add(deviceConfiguration.Layout.Keyword);
            if (deviceConfiguration.Layout.RecoveryKeyword > 0)
            {
                parametersToExclude.Add(deviceConfiguration.Layout.RecoveryKeyword);
            }
        }
        else
        {
                // When passwords are exported, their entries are first reconciled with the
                // connected device, which can add, update or remove entries before the values are
                // read.
                ManagePasswordInConfiguration(deviceConfiguration);
        }

        return GetConfigurationValues(deviceConfiguration, parametersToExclude, modifiedOnly);
    }

    private static Dictionary<int, string> GetConfigurationValues(DeviceConfiguration deviceConfiguration,
        IEnumerable<int> parametersToExclude, bool modifiedOnly)
    {
        var listOfParameters = deviceConfiguration.Properties;

        if (modifiedOnly)
        {
            // Required ids are marked Modified so they appear in a modified-only export even if
            // the user never changed them; the flag stays set on the contexts.
            EnsureRequiredParametersEnabled(listOfParameters, deviceConfiguration.Layout.DeviceFamily);

            return
                listOfParameters
                    .Values
                    .Where(paramContext =>
                        paramContext.Modified && !parametersToExclude.Contains(paramContext.ParameterProperties.ParameterId))
                    .ToDictionary(paramContext => paramContext.ParameterProperties.ParameterId,
                        paramContext => paramContext.ParameterProperties.ParameterValue);
        }

        // Full exports include every parameter except the excluded ones.
        return
            listOfParameters
                .Values
                .Where(x => !parametersToExclude.Contains(x.ParameterProperties.ParameterId))
                .ToDictionary(x => x.ParameterProperties.ParameterId,
                    x => x.ParameterProperties.ParameterValue);
    }

    private static void EnsureRequiredParametersEnabled(IDictionary<int, ParameterContext> listOfParameters,
        DeviceFamily deviceFamily)
    {
        // Device families with no entry in the required list have nothing forced into the export.
        if (!ConfigurationConstants.RequiredConfigurationParameterIds.TryGetValue(deviceFamily, out var ids))
        {
            return;
        }

        foreach (var id in ids)
        {
            // Required ids missing from the configuration are skipped.
            if (listOfParameters.TryGetValue(id, out var paramContext))
            {
                paramContext.Modified = true;
            }
        }
    }

    /// <summary>
    /// Keyword and RecoveryKeyword are reconciled separately with the same rules.
    /// </summary>
    internal void ManagePasswordInConfiguration(DeviceConfiguration deviceConfiguration)
    {
        EnsureCorrectPasswordState(deviceConfiguration.Properties, deviceConfiguration.Layout.Keyword);
        EnsureCorrectPasswordState(deviceConfiguration.Properties, deviceConfiguration.Layout.RecoveryKeyword);
    }

    private void EnsureCorrectPasswordState(Dictionary<int, ParameterContext> parameters, int passwordId)
    {
        var passwordParameter = EnsureCorrectPasswordValue(parameters, passwordId);
        // A password entry that is still empty and unmodified after reconciliation is removed, so
        // a blank password that the device could not supply is not exported.
        if (passwordParameter != null && string.IsNullOrEmpty(passwordParameter.ParameterProperties.ParameterValue) &&
            !passwordParameter.Modified)
        {
            parameters.Remove(passwordId);
        }
    }

    private ParameterContext? EnsureCorrectPasswordValue(Dictionary<int, ParameterContext> parameters, int passwordId)
    {
        var deviceSupportsPassword = _currentDevice.IsPasswordSupported(passwordId);
        var parameterPasswordContext = parameters.GetValueOrDefault(passwordId);

        // The device value is not read when the device is disconnected, doesn't support this
        // password, or the user has modified it; in each case the configuration's own entry
        // (possibly null) is kept.
        if (!_currentDevice.Connected || !deviceSupportsPassword || parameterPasswordContext?.Modified == true)
        {
            return parameterPasswordContext;
        }

        var deviceValue = _currentDevice.GetPassword(passwordId);
        // A blank value from the device leaves the existing entry untouched.
        if (string.IsNullOrWhiteSpace(deviceValue))
        {
            return parameterPasswordContext;
        }

        if (parameterPasswordContext != null)
        {
            // An existing entry is overwritten with the value read from the device.
            parameterPasswordContext.UpdateParameterValue(deviceValue, true);
        }
        else
        {
            // With no entry for this password, one is created holding the device value; since that
            // value isn't blank, the removal check in EnsureCorrectPasswordState doesn't drop it.
            parameterPasswordContext = new ParameterContext
            {
                DependencyProperties = new Dependency(),
                ParameterProperties = new ParameterMetadata
                {
                    ParameterId = passwordId,
                    ParameterValue = deviceValue
                }
            };

            parameters.Add(passwordId, parameterPasswordContext);
        }

        return parameterPasswordContext;
    }
}
