/*
 * Applies configuration parameters to a stored device configuration, either from an uploaded
 * configuration file or by edits to single parameters, and reads IO item values. A file load
 * follows a fixed order: parse the file, load the layout, check hardware compatibility, load the
 * stored parameter contexts into the dependency tree, strip password parameters, apply the rest,
 * persist, then refresh the device guide. Password parameters get special handling throughout. On
 * a connected device they are checked against the device itself and held out of the normal
 * modified-parameter flow. The overrides of the base editing class read and write contexts through
 * the data service under ConfigurationConstants.ConfigurationId, not under a caller-supplied id.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Configurator.Data.Common.Interfaces;
using Configurator.Device;
using Configurator.Device.Enums;
using Configurator.LayoutModels;
using Configurator.LayoutModels.CustomScenario;
using Configurator.LayoutModels.DeviceGuide;
using Configurator.LayoutModels.Enums;
using Configurator.ParameterEditor;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Models.Response;
using Configurator.ParameterEditor.Parameters;
using Configurator.ParameterEditor.Parameters.Validators;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using EnsureThat;
using Configurator.Base.Configuration;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.IoItems;
using Configurator.ParameterEditor.Helpers;
using Configurator.StaticResources;
using Localization.Client;

namespace Configurator.Configuration;

/// <summary>
/// A service for editing configuration parameters
/// </summary>
public class ParametersEditingService : ParameterEditing<int>, IParametersEditingService
{
    private readonly IOpenConfiguration _openConfiguration;
    private readonly IConfigurationFileValidator _configurationFileValidator;
    private readonly IDeviceGuideUpdater _deviceGuideUpdater;
    /// <summary>
    /// Checks a password against the connected device; ValidatePasswordAsync calls it only when the
    /// device is connected and the password parameter is not yet modified.
    /// </summary>
    private readonly ParameterEditor.Parameters.Validators.IPasswordValueValidator _onlinePasswordValueValidator;

    public ParametersEditingService(IDependencyTree<int> dependencyTree, IDataService dataService,
        IOpenConfiguration openConfiguration, CurrentDevice currentDevice,
        IConfigurationFileValidator configurationFileValidator, IDeviceGuideUpdater deviceGuideUpdater,
        ParameterEditor.Parameters.Validators.IPasswordValueValidator onlinePasswordValueValidator, IConfigurationTranslatorFactory configurationTranslatorFactory)
        : base(dependencyTree, dataService, currentDevice, configurationTranslatorFactory)
    {
        // Each dependency is checked for null before it is stored, so an unset argument fails at
        // construction, not at first use.
        _onlinePasswordValueValidator = EnsureArg.IsNotNull(onlinePasswordValueValidator, nameof(onlinePasswordValueValidator));
        _openConfiguration = EnsureArg.IsNotNull(openConfiguration, nameof(openConfiguration));
        _configurationFileValidator = EnsureArg.IsNotNull(configurationFileValidator, nameof(configurationFileValidator));
        _deviceGuideUpdater = EnsureArg.IsNotNull(deviceGuideUpdater, nameof(deviceGuideUpdater));
    }

    protected override PasswordState HandleModifiedPasswords(Layout layout, List<ParameterContext> modifiedParameters)
    {
        // FindModifiedPassword also removes the match from modifiedParameters, so password
        // parameters leave the list before any re-adding below.
        ParameterContext passwordParameter = FindModifiedPassword(modifiedParameters, layout.Keyword);
        ConfigurationPasswordState passwordState = HandleModifiedPassword(passwordParameter);

        // A RecoveryKeyword of 0 means the layout has no recovery password, so no search is made
        // and the recovery state comes out as NoChange.
        ParameterContext recoveryPasswordParameter =
            layout.RecoveryKeyword == 0 ? null : FindModifiedPassword(modifiedParameters, layout.RecoveryKeyword);
        ConfigurationPasswordState recoveryPasswordState = HandleModifiedPassword(recoveryPasswordParameter);

        // Changed passwords are taken out of the modified list and added back only for an
        // initialized, connected device.
        if (CurrentDevice is { Initialized: true, Connected: true })
        {
            // The re-added parameter now carries ParameterId 0, because HandleModifiedPassword
            // reset it.
            if (passwordParameter != null && passwordState != ConfigurationPasswordState.NoChange)
            {
                modifiedParameters.Add(passwordParameter);
            }

            if (recoveryPasswordParameter != null && recoveryPasswordState != ConfigurationPasswordState.NoChange)
            {
                modifiedParameters.Add(recoveryPasswordParameter);
            }
        }

        // Both states are returned even when the device is offline and neither parameter was
        // re-added.
        return new(passwordState, recoveryPasswordState);
    }

    /// <summary>
    /// Open stored configuration file and load parameters from the file
    /// </summary>
    /// <param name="configurationId">Unique id of the configuration instance</param>
    /// <param name="stream">the file</param>
    public async Task<Result<DtResponse>> LoadParametersFromPath(int configurationId, Stream stream, string fileName)
    {
        // The three argument checks throw instead of returning a failed Result.
        EnsureArg.IsGt(configurationId, 0, nameof(configurationId));
        EnsureArg.IsNotNull(stream, nameof(stream));
        EnsureArg.IsNotNullOrEmpty(fileName, nameof(fileName));

        // A file that cannot be parsed fails before any database access.
        Result<DeviceConfigurationParams> configurationFromFileResult = _openConfiguration.GetConfiguration(stream, fileName);
        if (configurationFromFileResult.IsFailure)
        {
            return Result.Fail<DtResponse>(configurationFromFileResult.Error);
        }

        Layout deviceLayout = await DataService.GetLayoutAsync(configurationId);

        if (deviceLayout == null)
        {
            return Result.Fail<DtResponse>(Resources.UnableToGetParametersFromDatabase);
        }

        // Compares the file's hardware version with the layout's device family; unlike
        // CheckConfigFileCompatibilityAsync, exact version mismatches are not checked here.
        Result compatibilityResult = _configurationFileValidator.CanApplyParametersFromFile(configurationFromFileResult.Value.HwVersion, deviceLayout.DeviceFamily);
        if (compatibilityResult.IsFailure)
        {
            return Result.Fail<DtResponse>(compatibilityResult.Error);
        }

        Dictionary<int, ParameterContext> parameterContextList = await DataService.GetParameterContextsAsync(configurationId);

        if (parameterContextList == null)
        {
            return Result.Fail<DtResponse>(Resources.UnableToGetParametersFromDatabase);
        }

        IEnumerable<IDependable> dependableElements = await DataService.GetDependableUiAsync(configurationId);

        // The tree must hold the stored contexts and dependable UI elements before
        // UpdateParameters runs, because file values are applied on top of them.
        DependencyTree.LoadParameterContexts(parameterContextList, dependableElements);

        List<RawDeviceParameter> parameterObjects = configurationFromFileResult.Value.RawParameters;

        bool passwordsRemoved = false;
        // On a connected device every primary and recovery password in the file is dropped, and
        // the caller is told through the alert at the end. Offline, only blank ones are dropped,
        // so a non-blank password in the file is still applied.
        if (CurrentDevice.Connected)
        {
            passwordsRemoved = RemoveConfigurationPasswords(parameterObjects, deviceLayout);
        }
        else
        {
            RemoveEmptyConfigurationPasswords(parameterObjects, deviceLayout);
        }

        Result<DtResponse> updateParametersResult = DependencyTree.UpdateParameters(parameterObjects, true, true, true, false, false);

        Dictionary<int, ParameterContext> parametersDictionary = DependencyTree.GetParameterContextDictionary();
        // Contexts are written back before the failure check, so the tree's state is persisted
        // even when UpdateParameters reports a failure.
        await DataService.SetParameterContextsAsync(parametersDictionary);

        if (updateParametersResult.IsFailure)
        {
            return updateParametersResult;
        }

        DeviceGuide deviceGuide = await DataService.GetDeviceGuideAsync(configurationId);

        // A configuration without a device guide skips this step; otherwise the guide is brought
        // in line with the new parameter values and saved.
        if (deviceGuide != null)
        {
            _deviceGuideUpdater.Update(deviceGuide, parametersDictionary);
            await DataService.SetDeviceGuideAsync(deviceGuide);
        }

        if (passwordsRemoved)
        {
            // The info alert is added only when the file actually held password parameters that
            // were removed.
            updateParametersResult.Value.AddAlert(new(AlertType.Info, "PasswordsOmitted",
                Resources.ConfigurationFilePasswordsOmitted, Resources.ConfigurationFilePasswordsOmittedDescription, true));
        }

        return updateParametersResult;
    }

    /// <summary>
    /// Runs the same parsing and family check as LoadParametersFromPath without applying anything,
    /// then reports exact version differences as warnings.
    /// </summary>
    public async Task<Result> CheckConfigFileCompatibilityAsync(int configurationId, Stream stream, string fileName)
    {
        EnsureArg.IsGt(configurationId, 0, nameof(configurationId));
        EnsureArg.IsNotNull(stream, nameof(stream));
        EnsureArg.IsNotNullOrEmpty(fileName, nameof(fileName));

        Result<DeviceConfigurationParams> configurationFromFileResult = _openConfiguration.GetConfiguration(stream, fileName);
        if (configurationFromFileResult.IsFailure)
        {
            return Result.Fail(configurationFromFileResult);
        }

        Layout deviceLayout = await DataService.GetLayoutAsync(configurationId);

        if (deviceLayout == null)
        {
            return Result.Fail(Resources.UnableToGetParametersFromDatabase);
        }

        Result compatibilityResult = _configurationFileValidator.CanApplyParametersFromFile(configurationFromFileResult.Value.HwVersion, deviceLayout.DeviceFamily);
        if (compatibilityResult.IsFailure)
        {
            return Result.Fail(compatibilityResult);
        }

        // A hardware mismatch is reported first, so a file differing in both versions yields only
        // the hardware warning.
        if (deviceLayout.HwVersion != configurationFromFileResult.Value.HwVersion)
        {
            return Result.Fail(Resources.ConfigFileHwVersionMismatch, ErrorType.Warning);
        }
        if (deviceLayout.Version != configurationFromFileResult.Value.ConfigurationVersion)
        {
            return Result.Fail(Resources.ConfigFileSwVersionMismatch, ErrorType.Warning);
        }

        return Result.Ok();
    }

    public async Task<Result<DtResponse>> UpdatePasswordAsync(Layout layout, ConfigurationKeyType passwordType,
        string password, CancellationToken cancellationToken)
    {
        EnsureArg.IsNotNull(layout, nameof(layout));

        // Maps the key type to the layout's password parameter id; any other enum value throws
        // instead of returning a failed Result.
        var parameterId = passwordType switch
        {
            ConfigurationKeyType.Primary => layout.Keyword,
            ConfigurationKeyType.Recovery => layout.RecoveryKeyword,
            _ => throw new NotSupportedException($"Password of type {passwordType} is not supported"),
        };

        // The new password goes through the base class's normal single-parameter update path, so
        // ValidatePasswordAsync and HandleModifiedPasswords take part.
        return await UpdateParameterAsync(layout.ConfigurationId, parameterId, password, false, false, cancellationToken);
    }

    public async Task<Result<IoItemValues>> GetIoValuesAsync(int configurationId, int avlId,
        TriggerType triggerType, CancellationToken ct)
    {
        EnsureArg.IsGt(configurationId, 0, nameof(configurationId));
        EnsureArg.IsGt(avlId, 0, nameof(avlId));

        Layout deviceLayout = await DataService.GetLayoutAsync(configurationId);

        if (deviceLayout == null)
        {
            return Result.Fail<IoItemValues>(Resources.GetLayoutFail);
        }

        // Only the first IO item with the requested AVL id is used.
        IoItemBase ioItemBase = deviceLayout.FindAllElements<IoItemBase>(io => io.AvlId == avlId)
            .FirstOrDefault();

        if (ioItemBase == null)
        {
            return Result.Fail<IoItemValues>(string.Format(Resources.ParameterDoesNotExistsFmt, avlId));
        }

        // One value entry is built per Component child, with an empty value for now; the stored
        // value is filled in below.
        var ioItems = ioItemBase.ChildElements.OfType<Component>()
            .Select(item => new IoItemValue(item.ParameterId, item.IoType, string.Empty, item.Max,
                item.Min, item.Validate, item.ValidationMessage)).ToList();

        Dictionary<int, ParameterContext> parametersDict = await DataService.GetParameterContextsWithDependenciesAsync(configurationId, ioItems.Select(item => item.ParameterId));

        IoItemValue operandValue = null;
        List<IoItemValue> result = [];

        foreach (var ioItemValue in ioItems)
        {
            // The indexer assumes the data service returned a context for every requested id; a
            // missing id throws KeyNotFoundException.
            string actualValue = parametersDict[ioItemValue.ParameterId].ParameterProperties.ParameterValue;

            var ioItemValueWithValue = ioItemValue with { Value = actualValue };

            // The entry whose Name equals the operand's IoType is kept apart so that it can go
            // through GetOperandOverride and be appended last.
            if (ioItemValue.Name == ioItemBase.Operand?.IoType)
            {
                operandValue = ioItemValueWithValue;
            }
            else
            {
                result.Add(ioItemValueWithValue);
            }
        }

        // Check if Operand has different Collection Configuration value then it is in IoItems. Return override for UI
        var operandOverride = GetOperandOverride(ioItemBase, ref operandValue, triggerType);

        if (operandValue != null)
        {
            result.Add(operandValue);
        }

        return Result.Ok(new IoItemValues(result, operandOverride));
    }

    /// <summary>
    /// Picks the operand's collection configuration for the trigger type, or null for any other
    /// trigger type or when there is no operand. If the operand's current value is not among that
    /// collection's items, operandValue is replaced, through the ref parameter, by a copy holding
    /// the first item's value. For example, a value "5" against items "0" and "1" becomes "0". The
    /// chosen configuration is returned even when no replacement happened.
    /// </summary>
    private static CollectionConfiguration GetOperandOverride(IoItemBase ioItem, ref IoItemValue operandValue, TriggerType triggerType)
    {
        CollectionConfiguration collectionConfiguration = triggerType switch
        {
            TriggerType.Activation => ioItem.Operand?.CustomScenarioCollectionConfig,
            TriggerType.Deactivation => ioItem.Operand?.CustomScenarioDeactivationCollectionConfig,
            _ => null
        };

        string actualValue = operandValue?.Value;

        // A null value or a null collection configuration leaves the operand value unchanged.
        if (actualValue != null && collectionConfiguration != null && collectionConfiguration.CollectionItems.All(collItem => collItem.Value != actualValue))
        {
            operandValue = operandValue with { Value = collectionConfiguration.CollectionItems.First().Value };
        }

        return collectionConfiguration;
    }

    protected override async Task<Dictionary<int, ParameterContext>> GetModifiedParametersAsync()
    {
        return await DataService.GetModifiedParametersAsync();
    }

    /// <summary>
    /// Uses the fixed ConfigurationConstants.ConfigurationId, as do the other context accessors
    /// below.
    /// </summary>
    protected override async Task<ParameterContext> GetParameterContextAsync(int parameterId)
        => await DataService.GetParameterContextAsync(ConfigurationConstants.ConfigurationId, parameterId);

    protected override async Task<Dictionary<int, ParameterContext>> GetParameterContextsWithDependenciesAsync(
        IEnumerable<int> parameterIds)
        => await DataService.GetParameterContextsWithDependenciesAsync(ConfigurationConstants.ConfigurationId,
            parameterIds);

    protected override async Task<Dictionary<int, ParameterContext>> GetParameterContextWithDependenciesAsync(
        int parameterId)
        => await DataService.GetParameterContextWithDependenciesAsync(ConfigurationConstants.ConfigurationId, parameterId);

    protected override bool IsPassword(int parameterId, Layout layout)
    {
        // Both the primary and the recovery password count, since both are keyword parameters of
        // the layout.
        return parameterId == layout.Keyword || parameterId == layout.RecoveryKeyword;
    }

    protected override async Task SetParameterContextsAsync(
        IDictionary<int, ParameterContext> parameterContexts)
        => await DataService.SetParameterContextsAsync(parameterContexts);

    protected override async Task<Result> ValidatePasswordAsync(ParameterContext parameter, Layout layout, string password, CancellationToken cancellationToken)
    {
        // Format is checked first, by device family, so a badly formed password fails without
        // contacting the device.
        Result formatValidation = PasswordFormatValidator.Validate(password, layout.DeviceFamily);
        if (formatValidation.IsFailure)
        {
            return formatValidation;
        }

        // An unmodified password on a connected device is checked against the device's own value.
        // Otherwise it is compared with the stored, possibly locally changed, value.
        if (CurrentDevice.Connected && !parameter.Modified)
        {
            // Any id other than the primary keyword is treated as the recovery password.
            ConfigurationKeyType passwordType = parameter.ParameterProperties.ParameterId == layout.Keyword
                ? ConfigurationKeyType.Primary : ConfigurationKeyType.Recovery;

            return await _onlinePasswordValueValidator.ValidateAsync(passwordType, password, cancellationToken);
        }

        return parameter.ParameterProperties.ParameterValue == password
            ? Result.Ok()
            : Result.Fail(Resources.IncorrectPassword);
    }

    protected override List<ParameterContext> HandleOnlineModifiedParameters(List<ParameterContext> modifiedParameters)
        => ParametersHelper.RemoveParametersNotReportedByDevice(CurrentDevice, modifiedParameters).ToList();

    /// <summary>
    /// Removes every primary or recovery password parameter from the file list in place and returns
    /// true if at least one was found.
    /// </summary>
    private static bool RemoveConfigurationPasswords(List<RawDeviceParameter> parameterObjects, Layout layout)
    {
        var configurationPasswords = parameterObjects.FindAll(po => po.Id == layout.Keyword || po.Id == layout.RecoveryKeyword);
        foreach (var passwordParameter in configurationPasswords) parameterObjects.Remove(passwordParameter);
        return configurationPasswords.Count > 0;
    }

    /// <summary>
    /// Removes in place only those password parameters whose value is null, empty or whitespace;
    /// non-blank passwords stay in the list.
    /// </summary>
    internal static void RemoveEmptyConfigurationPasswords(List<RawDeviceParameter> parameterObjects, Layout layout)
    {
        parameterObjects.RemoveAll(po =>
            (po.Id == layout.Keyword || po.Id == layout.RecoveryKeyword) && string.IsNullOrWhiteSpace(po.Value));
    }

    private static ParameterContext FindModifiedPassword(List<ParameterContext> modifiedParameters, int passwordId)
    {
        // Only the first matching context is taken. When none matches, Remove is called with null,
        // which leaves the list unchanged, and null is returned.
        ParameterContext passwordParameter = modifiedParameters.Find(parameter => parameter.ParameterProperties.ParameterId == passwordId);
        modifiedParameters.Remove(passwordParameter);
        return passwordParameter;
    }

    /// <summary>
    /// Decides what a changed password means for the connected device. It returns NoChange for a
    /// null parameter, for an offline device, or when the value equals the device's current keyword
    /// for that id. Otherwise it returns Add only when the device's keyword is empty or "*", the
    /// device has no recovery keyword and the parameter is id 11; every other change is Remove. For
    /// example, id 11 with device recovery keyword "" and HasRecoveryKeyword false gives Add, while
    /// a changed id 10 always gives Remove.
    /// </summary>
    private ConfigurationPasswordState HandleModifiedPassword(ParameterContext passwordParameter)
    {
        if (passwordParameter == null) return ConfigurationPasswordState.NoChange;

        int parameterId = passwordParameter.ParameterProperties.ParameterId;
        //We do not need to send the new password to the device now
        passwordParameter.ParameterProperties.ParameterId = 0;

        // The id was saved before being zeroed, so the switch still sees the real id; only 10 and
        // 11 are accepted, and any other id throws.
        var currentDeviceKeyword = parameterId switch
        {
            10 => CurrentDevice.Keyword,
            11 => CurrentDevice.RecoveryKeyword,
            _ => throw new NotImplementedException(nameof(parameterId)),
        };

        if (!CurrentDevice.Connected || passwordParameter.ParameterProperties.ParameterValue == currentDeviceKeyword)
        {
            return ConfigurationPasswordState.NoChange;
        }

        return (string.IsNullOrEmpty(currentDeviceKeyword) || currentDeviceKeyword == "*") &&
            (!CurrentDevice.HasRecoveryKeyword
             && parameterId == 11)
            ? ConfigurationPasswordState.Add
            : ConfigurationPasswordState.Remove;
    }
}
