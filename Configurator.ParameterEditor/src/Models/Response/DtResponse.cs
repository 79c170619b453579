using System.Diagnostics.CodeAnalysis;
using Configurator.LayoutModels;

namespace Configurator.ParameterEditor.Models.Response;

/// <summary>
/// Collects the adaptations produced by DT for one parameter change.
/// </summary>
public class DtResponse
{
    /// <summary>
    /// Stores device parameter visibility changes, keyed by parameter ID.
    /// </summary>
    private readonly Dictionary<int, ParameterVisibility> _parameterVisibilities = new();

    /// <summary>
    /// Stores geofence visibility changes, keyed by geofence ID.
    /// </summary>
    private readonly Dictionary<string, GeofenceParameterVisibility> _geofenceVisibilities = new();

    /// <summary>
    /// Stores UI visibility changes, keyed by UI element name.
    /// </summary>
    private readonly Dictionary<string, UiVisibility> _uiVisibilities = new();

    /// <summary>
    /// Gets warnings that should be shown for this DT round.
    /// </summary>
    public List<string> Warnings { get; init; } = new();

    /// <summary>
    /// Gets alerts raised in this DT round.
    /// </summary>
    public List<Alert> Alerts { get; init; } = new();

    /// <summary>
    /// Gets validation updates produced in this DT round.
    /// </summary>
    public List<ValidationUpdate> Validations { get; init; } = new();

    /// <summary>
    /// Gets updated device parameter values, keyed by parameter ID.
    /// </summary>
    public Dictionary<int, string> UpdatedParameters { get; init; } = new();

    /// <summary>
    /// Gets updated geofence parameter values, keyed by geofence ID.
    /// </summary>
    public Dictionary<string, string> UpdatedGeofenceParameters { get; init; } = new();

    /// <summary>
    /// Gets the merged list of parameter, geofence parameter, and UI visibility updates.
    /// </summary>
    public List<Visibility> Visibilities => GetAllVisibilities();

    /// <summary>
    /// Create a collection in memory and return the visibility needed to update it.
    /// </summary>
    /// <param name="id">The parameter or geofence ID.</param>
    /// <typeparam name="T">The parameter ID type.</typeparam>
    public CollectionVisibility CreateCollectionAndGetVisibility<T>(T id)
    {
        // Only int and string IDs are supported; int selects device parameter visibility and
        // string selects geofence visibility. Any other type argument throws, even when the
        // runtime value could be converted.
        if (typeof(T) == typeof(int))
        {
            // Boxing through object is required because a generic T cannot be cast directly to
            // int. The ID is not null-checked here, so a null string ID reaches the dictionary
            // lookup and throws there.
            return CreateCollectionAndGetVisibility((int)(object)id!);
        }

        if (typeof(T) == typeof(string))
        {
            return CreateCollectionAndGetVisibility((string)(object)id!);
        }

        throw new InvalidCastException($"Cannot cast parameter ID to type {typeof(T).FullName}");
    }

    /// <summary>
    /// Adds visibility, merging updates for the same device parameter, geofence, or UI element.
    /// </summary>
    /// <param name="visibility">The visibility update to add.</param>
    public void AddVisibility(Visibility visibility)
    {
        // Each visibility kind is kept in its own dictionary keyed by its ID, so an update for the
        // same parameter, geofence or UI element is merged into the existing entry instead of
        // being added a second time.
        Visibility? matchingVisibility = GetMatchingVisibility(visibility);
        if (matchingVisibility is null)
        {
            // A visibility of any other subtype matches nothing and is dropped silently, because
            // no case handles it.
            switch (visibility)
            {
                case ParameterVisibility parameterVisibility:
                    _parameterVisibilities.Add(parameterVisibility.ParameterId, parameterVisibility);
                    break;
                case GeofenceParameterVisibility geofenceVisibility:
                    _geofenceVisibilities.Add(geofenceVisibility.GeofenceId, geofenceVisibility);
                    break;
                case UiVisibility uiVisibility:
                    _uiVisibilities.Add(uiVisibility.UiName, uiVisibility);
                    break;
            }
        }
        else
        {
            // The incoming object is not stored. Its data is folded into the entry that is already
            // held, so references handed out earlier, such as from
            // CreateCollectionAndGetVisibility, stay valid.
            matchingVisibility.MergeWith(visibility);
        }
    }

    /// <summary>
    /// Adds a validation, replacing an existing validation for the same parameter.
    /// </summary>
    /// <param name="validation">The validation update to add.</param>
    public void AddValidation(ValidationUpdate validation)
    {
        // For each parameter ID the latest validation wins. The replacement keeps the original
        // position in the list, so the order of validations stays stable.
        ValidationUpdate? existingValidation =
            Validations.Find(valid => valid.ParameterId == validation.ParameterId);

        if (existingValidation is null)
        {
            Validations.Add(validation);
            return;
        }

        Validations[Validations.IndexOf(existingValidation)] = validation;
    }

    /// <summary>
    /// Add a parameter update, dispatching to the device or geofence parameter list by ID type.
    /// </summary>
    /// <param name="id">The parameter or geofence ID.</param>
    /// <param name="value">The parameter value.</param>
    /// <typeparam name="T">The parameter ID type.</typeparam>
    public void AddParameter<T>(T id, string value)
    {
        // The null check comes first because a null string ID would otherwise be unboxed and then
        // used as a dictionary key, which throws anyway but with a less clear error.
        ArgumentNullException.ThrowIfNull(id);

        if (typeof(T) == typeof(int))
        {
            AddParameter((int)(object)id, value);
            return;
        }

        if (typeof(T) == typeof(string))
        {
            AddParameter((string)(object)id, value);
            return;
        }

        throw new InvalidCastException($"Cannot cast parameter ID to type {typeof(T).FullName}");
    }

    /// <summary>
    /// Add a notification to show. (Warning in UI)
    /// </summary>
    /// <param name="warning">The warning message.</param>
    public void AddWarning(string warning)
    {
        Warnings.Add(warning);
    }

    /// <summary>
    /// Adds an alert.
    /// </summary>
    /// <param name="alert">The alert to add.</param>
    public void AddAlert(Alert alert)
    {
        Alerts.Add(alert);
    }

    // ReSharper disable once CognitiveComplexity
    /// <summary>
    /// Merges another DT response into this one.
    /// </summary>
    /// <param name="other">The response to merge.</param>
    public void MergeWith(DtResponse? other)
    {
        if (other is null)
        {
            return;
        }

        // Warnings and alerts are appended without removing duplicates. Visibilities and parameter
        // values are keyed, so a later response overrides an earlier one.
        Warnings.AddRange(other.Warnings);
        AddVisibilities(other.Visibilities);
        Alerts.AddRange(other.Alerts);
        // These validations bypass AddValidation and are appended, so after a merge the same
        // parameter can have more than one validation.
        Validations.AddRange(other.Validations);
        AddParameters(other.UpdatedParameters);
        AddParameters(other.UpdatedGeofenceParameters);
    }

    /// <summary>
    /// Adds or replaces a device parameter update.
    /// </summary>
    /// <param name="id">The device parameter ID.</param>
    /// <param name="value">The parameter value.</param>
    private void AddParameter(int id, string value)
    {
        // The indexer overwrites, so the last value set for a parameter ID is the one kept.
        UpdatedParameters[id] = value;
    }

    /// <summary>
    /// Adds or replaces a geofence parameter update.
    /// </summary>
    /// <param name="id">The geofence ID.</param>
    /// <param name="value">The parameter value.</param>
    private void AddParameter(string id, string value)
    {
        UpdatedGeofenceParameters[id] = value;
    }

    /// <summary>
    /// Adds all visibility updates from a visibility collection.
    /// </summary>
    /// <param name="visibilities">The visibilities to add.</param>
    private void AddVisibilities(List<Visibility> visibilities)
    {
        foreach (Visibility visibility in visibilities)
        {
            AddVisibility(visibility);
        }
    }

    /// <summary>
    /// Adds or replaces all device parameter updates from another response.
    /// </summary>
    /// <param name="parameters">The parameters to add.</param>
    private void AddParameters(Dictionary<int, string> parameters)
    {
        foreach (KeyValuePair<int, string> parameter in parameters)
        {
            // Values from the merged response replace existing values with the same ID.
            UpdatedParameters[parameter.Key] = parameter.Value;
        }
    }

    /// <summary>
    /// Adds or replaces all geofence parameter updates from another response.
    /// </summary>
    /// <param name="parameters">The parameters to add.</param>
    private void AddParameters(Dictionary<string, string> parameters)
    {
        foreach (KeyValuePair<string, string> parameter in parameters)
        {
            UpdatedGeofenceParameters[parameter.Key] = parameter.Value;
        }
    }

    /// <summary>
    /// Gets the existing visibility that would be updated by the supplied visibility.
    /// </summary>
    /// <param name="visibility">The incoming visibility update.</param>
    /// <returns>The matching visibility, or null if none exists.</returns>
    private Visibility? GetMatchingVisibility(Visibility visibility)
    {
        return visibility switch
        {
            ParameterVisibility parameterVisibility => _parameterVisibilities.GetValueOrDefault(
                parameterVisibility.ParameterId),
            GeofenceParameterVisibility geofenceVisibility => _geofenceVisibilities.GetValueOrDefault(
                geofenceVisibility.GeofenceId),
            UiVisibility uiVisibility => _uiVisibilities.GetValueOrDefault(uiVisibility.UiName),
            _ => null
        };
    }

    /// <summary>
    /// Creates a flat visibility list from all current visibility dictionaries.
    /// </summary>
    /// <returns>All visibility updates.</returns>
    private List<Visibility> GetAllVisibilities()
    {
        // Union removes duplicates by equality, so if Visibility overrides Equals, entries
        // considered equal across the three dictionaries collapse into one. The result is rebuilt
        // on every access of Visibilities, so changes made to the returned list are not kept.
        return _parameterVisibilities.Values
            .Cast<Visibility>()
            .Union(_uiVisibilities.Values)
            .Union(_geofenceVisibilities.Values)
            .ToList();
    }

    /// <summary>
    /// Creates or returns device parameter visibility with an initialized collection.
    /// </summary>
    /// <param name="id">The device parameter ID.</param>
    /// <returns>The device parameter visibility.</returns>
    private ParameterVisibility CreateCollectionAndGetVisibility(int id)
    {
        if (!_parameterVisibilities.TryGetValue(id, out ParameterVisibility? visibility))
        {
            visibility = new ParameterVisibility { ParameterId = id };
            _parameterVisibilities.Add(id, visibility);
        }

        // An entry created through AddVisibility may have no collection yet. Initializing it here
        // guarantees that callers can always write into Collection.
        visibility.Collection ??= new Dictionary<string, bool>();

        return visibility;
    }

    /// <summary>
    /// Creates or returns geofence parameter visibility with an initialized collection.
    /// </summary>
    /// <param name="id">The geofence ID.</param>
    /// <returns>The geofence visibility.</returns>
    private GeofenceParameterVisibility CreateCollectionAndGetVisibility(string id)
    {
        if (!_geofenceVisibilities.TryGetValue(id, out GeofenceParameterVisibility? visibility))
        {
            visibility = new GeofenceParameterVisibility { GeofenceId = id };
            _geofenceVisibilities.Add(id, visibility);
        }

        visibility.Collection ??= new Dictionary<string, bool>();

        return visibility;
    }
}
