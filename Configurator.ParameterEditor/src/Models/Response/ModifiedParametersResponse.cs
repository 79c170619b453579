namespace Configurator.ParameterEditor.Models.Response;

/// <summary>
/// Contains parameters changed by a save operation.
/// </summary>
public class ModifiedParametersResponse
{
    /// <summary>
    /// Gets or sets changed device parameters.
    /// </summary>
    public List<ModifiedParameter> Parameters { get; set; } = new();

    /// <summary>
    /// Gets or sets changed geofence parameters.
    /// </summary>
    public List<ModifiedParameter> GeofenceParameters { get; set; } = new();

    /// <summary>
    /// Gets or sets the configuration password state.
    /// </summary>
    public ConfigurationPasswordState ConfigurationPasswordState { get; set; }

    /// <summary>
    /// Gets or sets the recovery configuration password state.
    /// </summary>
    public ConfigurationPasswordState RecoveryConfigurationPasswordState { get; set; }
}
