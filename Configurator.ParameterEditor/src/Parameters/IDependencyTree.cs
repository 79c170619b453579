using System.Collections.Generic;
using Configurator.LayoutModels;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using Configurator.ParameterEditor.Models;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Models.Response;

namespace Configurator.ParameterEditor.Parameters;

/// <summary>
/// Holds parameter contexts keyed by T and keeps dependent parameters in step when values change.
/// </summary>
public interface IDependencyTree<T>
{
    void LoadParameterContexts(Dictionary<T, ParameterContext> parameterContexts, IEnumerable<IDependable> dependableFrames);

    Dictionary<T, ParameterContext> GetParameterContextDictionary();

    /// <summary>
    /// With forceDependencyUpdate, dependents are updated even when the value itself may be
    /// unchanged.
    /// </summary>
    Result<DtResponse> UpdateParameter(T paramId, string value, bool forceDependencyUpdate = false, bool convertValue = false);

    /// <param name="skipNotExisting">Whether to skip parameters not existing in device or to crash</param>
    /// <param name="includeAllFails">Eg. do not fail on first failed, but try to load all values</param>
    /// <param name="convertValues">Converts values using ValueConverter if set. ValueConverter needed if parameter value in devices is no same as from raw .ini descriptions</param>
    Result<DtResponse> UpdateParameters(
        IEnumerable<RawParameter<T>> parametersWithValues,
        bool skipNotExisting,
        bool skipErrors,
        bool includeAllFails = false,
        bool convertValues = false,
        bool ignoreFailure = false);

    /// <param name="silent">Unknown ids and invalid values become warnings; the update never fails.</param>
    Result<DtResponse> UpdateParameters(IEnumerable<RawParameter<T>> parametersWithValues, bool silent);

    /// <summary>
    /// Registers a parameter under its id; an id already present keeps its context.
    /// </summary>
    Result AddParameter(ParameterMetadata parameter);

    IEnumerable<ParameterContext> SaveDependencyTree();

    /// <summary>
    /// Reports false when the ID is unknown; the out value may be null.
    /// </summary>
    bool TryGetValue(T paramId, out string? value);

    DtResponse LoadDefaultValues(List<T> parametersToSkip);

    DtResponse SetDependencyTree(IEnumerable<RawParameter<T>> parameterObjects);

    Result ValidateParameter(ParameterContext parameter, string value);
}
