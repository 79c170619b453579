namespace Configurator.ParameterEditor.Models.Response;

/// <summary>
/// Represents a parameter value that changed.
/// </summary>
public class ModifiedParameter
{
    /// <summary>
    /// Gets or sets the parameter ID.
    /// </summary>
    public int ParameterId { get; set; }

    /// <summary>
    /// Gets or sets the geofence ID.
    /// </summary>
    public string? GeofenceId { get; set; }

    /// <summary>
    /// Gets or sets the original parameter value.
    /// </summary>
    public string OldParameterValue { get; set; } = null!;

    /// <summary>
    /// Gets or sets the new parameter value.
    /// </summary>
    public string NewParameterValue { get; set; } = null!;

    /// <summary>
    /// Gets or sets the parameter label.
    /// </summary>
    public string Label { get; set; } = null!;

    /// <summary>
    /// Gets or sets the parameter AVL ID.
    /// </summary>
    public int AvlId { get; set; }
}
