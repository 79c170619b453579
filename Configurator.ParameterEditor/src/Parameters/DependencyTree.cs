/*
 * Keeps an in-memory tree of parameter contexts keyed by id, plus UI frames, and turns value
 * changes into a DtResponse that carries new values, visibility, validation and collection states.
 * Every value write goes through UpdateParameterInternal or ValidateAndSetParameterValue: the
 * value may be converted, it is skipped if unchanged, then validated (and possibly rewritten),
 * stored, and the dependents of that parameter are solved. SetDependencyTree adds a full recompute
 * over all parameters with dependencies, in a fixed order: visibility, validation, collections,
 * lists, then UI. Lookups use the shared _parameterContexts dictionary, so contexts must be loaded
 * or added before values are updated.
 */
using System.Text.Json;
using Configurator.Base;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Models.Response;
using Configurator.ParameterEditor.Parameters.Converters;
using Configurator.ParameterEditor.Parameters.Validators;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using Configurator.Shared.Web.JsonSerialization;
using Configurator.StaticResources;
using Microsoft.Extensions.Logging;

namespace Configurator.ParameterEditor.Parameters;

public class DependencyTree<T> : IDependencyTree<T>
{
    /// <summary>
    /// Static and shared by every T; used only to report solved dependables that are not
    /// parameters.
    /// </summary>
    private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();

    /// <summary>
    /// Keys are the ids returned by GetParameterId&lt;T&gt;. LoadParameterContexts replaces this
    /// dictionary as a whole and AddParameter extends it.
    /// </summary>
    private Dictionary<T, ParameterContext> _parameterContexts = [];
    /// <summary>
    /// UI frames that can be shown or hidden; they are solved against parameters but are never
    /// keyed by id.
    /// </summary>
    private List<IDependable> _uiContexts = [];

    /// <summary>
    /// The dictionary is stored as given, so the caller's instance and the tree share state, while
    /// the frames are copied into a new list.
    /// </summary>
    public void LoadParameterContexts(Dictionary<T, ParameterContext> parameterContexts, IEnumerable<IDependable> dependableFrames)
    {
        _parameterContexts = parameterContexts;
        _uiContexts = dependableFrames.ToList();
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so callers that add or remove entries change the
    /// tree.
    /// </summary>
    public Dictionary<T, ParameterContext> GetParameterContextDictionary()
    {
        return _parameterContexts;
    }

    /// <summary>
    /// Resets each parameter to its Default, except the ids in parametersToSkip. With options None,
    /// changes are tracked, and a parameter already equal to its default is only echoed back, not
    /// validated. Failures become warnings, so one bad default does not stop the rest.
    /// </summary>
    public DtResponse LoadDefaultValues(List<T> parametersToSkip)
    {
        DtResponse outputResponse = new();

        foreach (ParameterMetadata parameter in _parameterContexts.Values.Select(x => x.ParameterProperties))
        {
            if (parametersToSkip.Contains(parameter.GetParameterId<T>()))
            {
                continue;
            }

            Result<DtResponse> result = UpdateParameterInternal(
                parameter.GetParameterId<T>(),
                parameter.Default,
                ParameterUpdateOptions.None);

            if (result.IsSuccess)
            {
                outputResponse.MergeWith(result.Value);
            }
            else
            {
                outputResponse.AddWarning(result.Error);
            }
        }

        return outputResponse;
    }

    /// <summary>
    /// An id already present keeps its existing context and returns Ok untouched. A new context is
    /// added before validation, so it stays registered even when its initial value fails. That
    /// value is validated with TryToFixValue and stored with the DoNotTrackChanges flag.
    /// </summary>
    public Result AddParameter(ParameterMetadata parameter)
    {
        T paramId = parameter.GetParameterId<T>();
        if (_parameterContexts.ContainsKey(paramId))
        {
            return Result.Ok();
        }

        // The dependency node is named by the id's ToString text.
        Dependency dependencyProperties = new(paramId.ToString()!);
        ParameterContext paramContext = new()
        {
            DependencyProperties = dependencyProperties,
            ParameterProperties = parameter
        };

        _parameterContexts.Add(paramId, paramContext);

        return ValidateAndSetParameterValue(
            paramContext,
            parameter.ParameterValue,
            ParameterUpdateOptions.DoNotTrackChanges,
            ValidatorOptions.TryToFixValue);
    }

    /// <summary>
    /// forceDependencyUpdate validates, stores and solves dependents even when the value is
    /// unchanged. convertValue runs the parameter's converter on the input first. An unknown id
    /// fails the call.
    /// </summary>
    public Result<DtResponse> UpdateParameter(
        T paramId,
        string value,
        bool forceDependencyUpdate = false,
        bool convertValue = false)
    {
        ParameterUpdateOptions updateOptions = ParameterUpdateOptions.None;
        if (forceDependencyUpdate)
        {
            updateOptions |= ParameterUpdateOptions.SkipEqualityValidation;
        }

        if (convertValue)
        {
            updateOptions |= ParameterUpdateOptions.Convert;
        }

        return UpdateParameterInternal(paramId, value, updateOptions, ValidatorOptions.None);
    }

    /// <summary>
    /// Failure handling, traced: with skipErrors and includeAllFails both false, the first failure
    /// returns Fail at once. With includeAllFails, each failure is collected and the result is a
    /// Fail holding them as JSON, unless ignoreFailure is set. With only skipErrors, validators try
    /// to fix values and whatever still fails becomes a warning. Example: three items, the second
    /// invalid, includeAllFails true: items one and three are applied and the Fail holds a
    /// one-entry JSON array.
    /// </summary>
    public Result<DtResponse> UpdateParameters(
        IEnumerable<RawParameter<T>> parametersWithValues,
        bool skipNotExisting,
        bool skipErrors,
        bool includeAllFails = false,
        bool convertValues = false,
        bool ignoreFailure = false)
    {
        DtResponse response = new();
        List<ParamUpdateFailureReason<T>> errorList = [];

        ParameterUpdateOptions parameterUpdateMode = ParameterUpdateOptions.None;
        ValidatorOptions validatorOptions = ValidatorOptions.None;

        if (skipNotExisting)
        {
            parameterUpdateMode |= ParameterUpdateOptions.SkipNotExisting;
        }

        if (includeAllFails)
        {
            // Each collected failure is stored next to its id in ParamUpdateFailureReason; this
            // option is also handed to the validators.
            validatorOptions |= ValidatorOptions.DontUseParameterIdsInMessages;
        }

        if (convertValues)
        {
            parameterUpdateMode |= ParameterUpdateOptions.Convert;
        }

        if (skipErrors)
        {
            validatorOptions |= ValidatorOptions.TryToFixValue;
        }

        foreach (RawParameter<T> parameterValue in parametersWithValues)
        {
            Result<DtResponse> result = UpdateParameterInternal(
                parameterValue.Id,
                parameterValue.Value,
                parameterUpdateMode,
                validatorOptions);

            if (result.IsSuccess)
            {
                response.MergeWith(result.Value);
                continue;
            }

            // Nothing is rolled back: items before the failing one are already stored and their
            // dependents solved.
            if (!skipErrors && !includeAllFails)
            {
                return Result.Fail<DtResponse>(result.Error);
            }

            // When skipErrors and includeAllFails are both set, failures go to errorList, not to
            // warnings.
            if (includeAllFails)
            {
                AddError(errorList, parameterValue, result.Error);
            }
            else
            {
                response.AddWarning(result.Error);
            }
        }

        // errorList is filled only when includeAllFails is set, so ignoreFailure matters only
        // then; with it, the collected failures are dropped and Ok is returned.
        if (ignoreFailure || errorList.Count == 0)
        {
            return Result.Ok(response);
        }

        return Result.Fail<DtResponse>(JsonSerializer.Serialize(errorList, SerializerOptions.WebSerializerOptions));
    }

    /// <summary>
    /// With silent true, unknown ids and failures become warnings and the call succeeds. With
    /// silent false, the first unknown id or invalid value fails the call. includeAllFails stays
    /// false, so ignoreFailure has no effect here.
    /// </summary>
    public Result<DtResponse> UpdateParameters(IEnumerable<RawParameter<T>> parametersWithValues, bool silent)
    {
        return UpdateParameters(parametersWithValues, skipNotExisting: silent, skipErrors: silent, ignoreFailure: silent);
    }

    /// <summary>
    /// This is a lazy iterator: a context is reset only when the caller enumerates past it. If the
    /// result is enumerated only partly, or not at all, the remaining contexts keep their Modified
    /// state.
    /// </summary>
    public IEnumerable<ParameterContext> SaveDependencyTree()
    {
        foreach (ParameterContext parameter in _parameterContexts.Values.Where(p => p.Modified))
        {
            parameter.ResetModified();
            yield return parameter;
        }
    }

    /// <summary>
    /// On a miss, value is the empty string and false is returned. On a hit, the stored raw value
    /// is returned without conversion.
    /// </summary>
    public bool TryGetValue(T paramId, out string value)
    {
        value = string.Empty;

        if (!_parameterContexts.TryGetValue(paramId, out ParameterContext? parameterContext))
        {
            return false;
        }

        ParameterMetadata parameter = parameterContext.ParameterProperties;
        value = parameter.ParameterValue;

        return true;
    }

    /// <summary>
    /// Applies the given values first, then recomputes every dependency from the full state. A null
    /// list skips the first step, but the recompute still runs.
    /// </summary>
    public DtResponse SetDependencyTree(IEnumerable<RawParameter<T>>? parameterObjects)
    {
        DtResponse outputResponse = new();

        InitializeParameterValues(outputResponse, parameterObjects);
        UpdateAllParameterDependencies(outputResponse);

        return outputResponse;
    }

    /// <summary>
    /// Only validates: value is a local copy, so any rewrite by the validator is discarded and
    /// nothing is stored.
    /// </summary>
    public Result ValidateParameter(ParameterContext parameter, string value)
    {
        return ParameterValidatorsFacade.Validate(parameter.ParameterProperties, ref value, ValidatorOptions.None);
    }

    /// <summary>
    /// Values are stored untracked and skip the equality check, so each one is validated and its
    /// dependents solved even when it equals the stored value. Unknown ids and invalid values
    /// become warnings.
    /// </summary>
    private void InitializeParameterValues(DtResponse response, IEnumerable<RawParameter<T>>? parameterObjects)
    {
        if (parameterObjects == null)
        {
            return;
        }

        foreach (RawParameter<T> parameterValue in parameterObjects)
        {
            Result<DtResponse> result = UpdateParameterInternal(
                parameterValue.Id,
                parameterValue.Value,
                ParameterUpdateOptions.DoNotTrackChanges | ParameterUpdateOptions.SkipEqualityValidation);

            if (result.IsFailure)
            {
                response.AddWarning(result.Error);
                continue;
            }

            response.MergeWith(result.Value);
        }
    }

    /// <summary>
    /// The array is built once, so every pass sees the same set of parameters. The call order fixes
    /// which entries reach the response first.
    /// </summary>
    private void UpdateAllParameterDependencies(DtResponse response)
    {
        ParameterContext[] parametersWithDependencies =
            _parameterContexts.Values
                .Where(param =>
                    param.HasAnyDependencies())
                .ToArray();

        UpdateAllParameterDependencies(response, parametersWithDependencies);
        UpdateAllValidationDependencies(response, parametersWithDependencies);
        UpdateAllCollectionDependencies(response, parametersWithDependencies);
        UpdateAllListDependencies(response, parametersWithDependencies);
        UpdateAllUiDependencies(response);
    }

    /// <summary>
    /// Each parameter with visibility dependencies is solved against every existing parameter it
    /// depends on, and unknown ids are skipped. A parameter that depends on two ids is solved twice
    /// and can add two visibility entries.
    /// </summary>
    private void UpdateAllParameterDependencies(DtResponse response, IEnumerable<ParameterContext> dependentParameters)
    {
        foreach (ParameterContext dependable in dependentParameters.Where(param =>
                     param.ParameterProperties.IsDependent()))
        {
            foreach (ParameterContext parameter in dependable.ParameterProperties.GetDependentIds<T>()
                         .Where(_parameterContexts.ContainsKey)
                         .Select(id => _parameterContexts[id]))
            {
                IDependable solvedDependable = DependencySolver<T>.Solve(dependable.ParameterProperties, parameter);

                if (solvedDependable.IsDependent())
                {
                    CreateOrUpdateVisibilityInDtResponse(solvedDependable, response);
                }
            }
        }
    }

    /// <summary>
    /// Same walk as the visibility pass, but over validation dependencies. Only results that are
    /// IValidatable and validation-dependent produce an update.
    /// </summary>
    private void UpdateAllValidationDependencies(DtResponse response, IEnumerable<ParameterContext> dependentParameters)
    {
        foreach (ParameterContext dependable in dependentParameters.Where(param =>
                     param.ParameterProperties.IsValidationDependent()))
        {
            foreach (ParameterContext parameter in dependable.ParameterProperties.GetValidationDependentIds<T>()
                         .Where(_parameterContexts.ContainsKey)
                         .Select(id => _parameterContexts[id]))
            {
                IDependable solvedDependable = DependencySolver<T>.Solve(dependable.ParameterProperties, parameter);

                if (solvedDependable is IValidatable validatable && validatable.IsValidationDependent())
                {
                    CreateOrUpdateValidationInDtResponse(solvedDependable, response);
                }
            }
        }
    }

    /// <summary>
    /// Parameters with the same collection name share one configuration object. The first one
    /// solves it; later ones get the cached instance assigned and copy each item's IsDisabled into
    /// their own response entry.
    /// </summary>
    private void UpdateAllCollectionDependencies(DtResponse response, IEnumerable<ParameterContext> dependentParameters)
    {
        Dictionary<string, CollectionConfiguration> solvedCollections = new();
        foreach (ParameterContext dependable in dependentParameters.Where(param =>
                     param.ParameterProperties.CollectionConfig != null))
        {
            // Each collection on the screen is connected to only one parameter, but multiple parameters depend on it.
            if (solvedCollections.TryGetValue(dependable.ParameterProperties.CollectionConfig.Name, out CollectionConfiguration? solvedCollection))
            {
                // This parameter depends on a collection we already solved.
                dependable.ParameterProperties.CollectionConfig = solvedCollection;
                foreach (CollectionItem collectionItem in solvedCollection.CollectionItems)
                {
                    // Keyed by the item's DependenceName; an entry already present is overwritten.
                    response.CreateCollectionAndGetVisibility<T>(dependable.GetParameterId<T>()).Collection[collectionItem.DependenceName] =
                        collectionItem.IsDisabled;
                }

                continue;
            }

            // The parameter contains non-null CollectionConfig, we need to solve the collection.
            foreach (ParameterContext parameter in dependable.ParameterProperties.CollectionConfig
                         .CollectionItems.SelectMany(ci => ci.GetDependentIds<T>())
                         .Where(_parameterContexts.ContainsKey)
                         .Select(id => _parameterContexts[id]))
            {
                // Items are solved once for each parameter they depend on, so an item with several
                // dependencies is written several times and the last assignment stays in the
                // response.
                foreach (IDependable item in DependencySolver<T>.Solve(
                             dependable.ParameterProperties.CollectionConfig?.CollectionItems ?? [],
                             parameter))
                {
                    response.CreateCollectionAndGetVisibility<T>(dependable.GetParameterId<T>()).Collection[item.DependenceName] =
                        item.IsDisabled;
                }
            }

            // A name reaching this line is never in the cache, because a cache hit continues the
            // loop, so Add cannot throw on a duplicate key.
            solvedCollections.Add(dependable.ParameterProperties.CollectionConfig.Name, dependable.ParameterProperties.CollectionConfig);
        }
    }

    /// <summary>
    /// Each parameter that names a list is solved against every context whose ListName equals that
    /// name (ordinal string comparison), itself included if it matches. If no list matches, nothing
    /// is added.
    /// </summary>
    private void UpdateAllListDependencies(DtResponse response, IEnumerable<ParameterContext> dependentParameters)
    {
        foreach (ParameterContext dependable in dependentParameters.Where(param =>
                     param.ParameterProperties.DependsOnList != null))
        {
            foreach (ParameterContext parameter in _parameterContexts.Values.Where(param =>
                         param.ParameterProperties.ListName == dependable.ParameterProperties.DependsOnList))
            {
                IDependable solvedDependable = DependencySolver<T>.Solve(dependable.ParameterProperties, parameter);

                if (solvedDependable.IsDependent())
                {
                    CreateOrUpdateVisibilityInDtResponse(solvedDependable, response);
                }
            }
        }
    }

    /// <summary>
    /// Each UI frame is solved against every existing parameter it depends on. Unlike the parameter
    /// passes, every result is emitted without checking IsDependent.
    /// </summary>
    private void UpdateAllUiDependencies(DtResponse response)
    {
        foreach (IDependable parameterUIContextsControl in _uiContexts)
        {
            foreach (ParameterContext parameter in parameterUIContextsControl
                         .GetDependentIds<T>()
                         .Where(_parameterContexts.ContainsKey)
                         .Select(id => _parameterContexts[id]))
            {
                CreateOrUpdateUiVisibilityInDtResponse(
                    DependencySolver<T>.Solve(parameterUIContextsControl, parameter),
                    response);
            }
        }
    }

    /// <summary>
    /// An unknown id adds a warning and returns Fail unless SkipNotExisting is set. Otherwise the
    /// steps are: optional conversion, the equality shortcut, validation and storage, solving
    /// dependents, and echoing the stored value.
    /// </summary>
    private Result<DtResponse> UpdateParameterInternal(
        T paramId,
        string value,
        ParameterUpdateOptions updateOptions = ParameterUpdateOptions.None,
        ValidatorOptions validatorOptions = ValidatorOptions.None)
    {
        DtResponse response = new();

        if (!_parameterContexts.TryGetValue(paramId, out ParameterContext? parameter))
        {
            string errorMsg = string.Format(Resources.ParameterDoesNotExistsFmt, paramId);
            response.AddWarning(errorMsg);

            if (!updateOptions.HasFlag(ParameterUpdateOptions.SkipNotExisting))
            {
                return Result.Fail<DtResponse>(errorMsg);
            }

            return Result.Ok(response);
        }

        // Keeps the input from before conversion, so it can be echoed back unchanged when
        // conversion ran and the value is equal.
        string convertedValue = value;

        // Without a converter the Convert flag has no effect, and the input is compared as it is.
        if (updateOptions.HasFlag(ParameterUpdateOptions.Convert) && parameter.ParameterProperties.ValueConverter != null)
        {
            value = ValueConvertersFacade.ConvertTo(parameter.ParameterProperties.ValueConverter, value);
        }


        // An unchanged value is not validated or stored, and no dependents are solved; only the
        // value is echoed. Example: stored "5", input "5", no flags: the response gets the
        // ConvertFrom form of "5" and nothing else.
        if (ParametersDiff.IsValueEqual(parameter, value) && !updateOptions.HasFlag(ParameterUpdateOptions.SkipEqualityValidation))
        {
            response.AddParameter(paramId, updateOptions.HasFlag(ParameterUpdateOptions.Convert)
                ? convertedValue
                : ValueConvertersFacade.ConvertFrom(parameter.ParameterProperties.ValueConverter, value));
            return Result.Ok(response);
        }

        Result validationResult = ValidateAndSetParameterValue(parameter, value, updateOptions, validatorOptions);
        if (validationResult.IsFailure)
        {
            // The response built so far is dropped; only the validation error is returned.
            return Result.Fail<DtResponse>(validationResult.Error);
        }

        UpdateDependentParameters(parameter, response);

        // Echoes the stored value, which can differ from the input when a validator rewrote it.
        response.AddParameter(paramId, parameter.ParameterProperties.GetConvertedParameterValue());
        return Result.Ok(response);
    }

    /// <summary>
    /// The validator takes value by ref and may rewrite it, for example under TryToFixValue; the
    /// rewritten value is what gets stored. On failure nothing is stored.
    /// </summary>
    private static Result ValidateAndSetParameterValue(
        ParameterContext parameter,
        string value,
        ParameterUpdateOptions options,
        ValidatorOptions validatorOptions)
    {
        Result result = ParameterValidatorsFacade.Validate(parameter.ParameterProperties, ref value, validatorOptions);
        if (result.IsFailure)
        {
            return Result.Fail(result.Error);
        }

        parameter.UpdateParameterValue(value, options.HasFlag(ParameterUpdateOptions.DoNotTrackChanges));
        return Result.Ok();
    }

    /// <summary>
    /// Resolves the ids listed on this parameter's dependency node to metadata, dropping ids that
    /// are not in the tree.
    /// </summary>
    private List<ParameterMetadata> GetDependableParameters(ParameterContext parameter)
    {
        T[] dependables = parameter.DependencyProperties.GetDependentIds<T>().ToArray();
        if (dependables.Length == 0)
        {
            return [];
        }

        return dependables.Where(_parameterContexts.ContainsKey).Select(id => _parameterContexts[id].ParameterProperties).ToList();
    }

    /// <summary>
    /// Incremental version of the full pass, limited to the parameters listed on the changed one's
    /// node. Each solved result can give both a validation and a visibility update. Then the
    /// collections of those dependents are solved, then the UI frames that depend on the changed
    /// parameter's DependenceName.
    /// </summary>
    private void UpdateDependentParameters(ParameterContext parameter, DtResponse response)
    {
        List<ParameterMetadata> dependantParameters = GetDependableParameters(parameter);
        foreach (IDependable solvedDependable in DependencySolver<T>.Solve(dependantParameters, parameter))
        {
            if (solvedDependable is IValidatable validatable && validatable.IsValidationDependent())
            {
                CreateOrUpdateValidationInDtResponse(solvedDependable, response);
            }

            if (solvedDependable.IsDependent())
            {
                CreateOrUpdateVisibilityInDtResponse(solvedDependable, response);
            }
        }

        UpdateDependentCollections(parameter, dependantParameters, response);

        foreach (IDependable ui in DependencySolver<T>.Solve(_uiContexts.Where(ui => ui.IsDependent(parameter.ParameterProperties.DependenceName)), parameter))
        {
            CreateOrUpdateUiVisibilityInDtResponse(ui, response);
        }
    }

    /// <summary>
    /// Only ParameterMetadata results can become visibility entries, because the id comes from
    /// GetParameterId; anything else is logged and skipped.
    /// </summary>
    private static void CreateOrUpdateVisibilityInDtResponse(IDependable component, DtResponse response)
    {
        if (component is not ParameterMetadata parameter)
        {
            Logger.LogError("{DependencePropertyName} is not a component. Cannot set visibility", component.DependenceName);
            return;
        }

        response.AddVisibility(Visibility.Create<T>(parameter.GetParameterId<T>(), component.IsDisabled));
    }

    /// <summary>
    /// Takes any IDependable: DependenceName becomes UiName and IsDisabled becomes IsHidden.
    /// </summary>
    private static void CreateOrUpdateUiVisibilityInDtResponse(IDependable component, DtResponse response)
    {
        response.AddVisibility(new UiVisibility
        {
            UiName = component.DependenceName,
            IsHidden = component.IsDisabled
        });
    }

    /// <summary>
    /// Components that are not IValidatable are ignored without a log entry. A null DependenceName
    /// is sent as an empty string.
    /// </summary>
    private static void CreateOrUpdateValidationInDtResponse(IDependable component, DtResponse response)
    {
        if (component is not IValidatable validateComponent)
        {
            return;
        }

        response.AddValidation(new ValidationUpdate(
            component.DependenceName ?? string.Empty,
            validateComponent.RenderType,
            validateComponent.Validate,
            validateComponent.ValidationMessage));
    }

    /// <summary>
    /// Solves the collections of the given dependents against the changed parameter only, with no
    /// sharing across parameters as in the full pass.
    /// </summary>
    private static void UpdateDependentCollections(ParameterContext parameter, IEnumerable<ParameterMetadata> dependantParameters, DtResponse dtResponse)
    {
        foreach (ParameterMetadata dependable in dependantParameters.Where(x => x.CollectionConfig != null))
        {
            IEnumerable<IDependable>? collectionItems = dependable.CollectionConfig?.CollectionItems;
            foreach (IDependable item in DependencySolver<T>.Solve(collectionItems ?? [], parameter))
            {
                dtResponse.CreateCollectionAndGetVisibility<T>(dependable.GetParameterId<T>()).Collection[item.DependenceName] =
                    item.IsDisabled;
            }
        }
    }

    /// <summary>
    /// locKey stays null when the id is unknown, which is the case for failures caused by missing
    /// parameters.
    /// </summary>
    private void AddError(List<ParamUpdateFailureReason<T>> errorList, RawParameter<T> parameter, string errorMessage)
    {
        // Try to get localization key
        string? locKey = null;
        if (_parameterContexts.TryGetValue(parameter.Id, out ParameterContext? param))
        {
            locKey = param.ParameterProperties.LocalizationKey;
        }

        errorList.Add(new ParamUpdateFailureReason<T>(parameter.Id, errorMessage, parameter.Value, locKey));
    }

    /// <summary>
    /// Bit flags are combined with | and checked with HasFlag; a new member needs the next free
    /// power of two so it does not overlap.
    /// </summary>
    [Flags]
    private enum ParameterUpdateOptions
    {
        None = 0,
        SkipNotExisting = 1 << 0,
        Convert = 1 << 1,
        /// <summary>
        /// Its state is passed to UpdateParameterValue. AddParameter and SetDependencyTree set it,
        /// while UpdateParameter, UpdateParameters and LoadDefaultValues leave it off.
        /// </summary>
        DoNotTrackChanges = 1 << 2,
        /// <summary>
        /// Forces validation, storage and dependent solving even when the value equals the stored
        /// one.
        /// </summary>
        SkipEqualityValidation = 1 << 3,
    }
}
