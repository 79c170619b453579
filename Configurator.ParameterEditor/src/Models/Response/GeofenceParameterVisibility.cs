/*
 * Visibility of a geofence parameter that is keyed by a string id and is visible while not
 * disabled.
 */
using System.Diagnostics;

namespace Configurator.ParameterEditor.Models.Response;

[DebuggerDisplay($"Visibility {nameof(GeofenceId)}={{{nameof(GeofenceId)}}} {nameof(IsDisabled)}={{{nameof(IsDisabled)}}} {nameof(Collection)}?={{({nameof(Collection)}?.Count ?? 0) > 0}}")]
public class GeofenceParameterVisibility : CollectionVisibility
{
  public bool IsDisabled { get; set; }
  public string GeofenceId { get; init; } = string.Empty;

  public override string GetName() => GeofenceId;
  public override bool IsVisible() => !IsDisabled;

  /// <summary>
  /// Takes the other side's disabled flag, then its collection items. Any other visibility type
  /// throws.
  /// </summary>
  public override void MergeWith(Visibility visibility)
  {
    if (visibility is not GeofenceParameterVisibility geofenceParameterVisibility)
      throw new NotSupportedException($"Cannot merge {GetType().Name} with {visibility.GetType().Name}");

    IsDisabled = geofenceParameterVisibility.IsDisabled;
    base.MergeWith(visibility);
  }

  /// <summary>
  /// Equality and the hash use only GeofenceId, so two instances with the same id but different
  /// flags count as equal, for example in a HashSet.
  /// </summary>
  public override bool Equals(object? obj)
  {
    if (ReferenceEquals(this, obj))
      return true;

    return obj is GeofenceParameterVisibility model
           && model.GeofenceId == GeofenceId;
  }

  public override int GetHashCode() => GeofenceId.GetHashCode();
}
