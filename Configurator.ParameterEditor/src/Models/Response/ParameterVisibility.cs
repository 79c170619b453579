/*
 * Visibility of a device parameter that is keyed by an int id and is visible while not disabled.
 */
using System.Diagnostics;

namespace Configurator.ParameterEditor.Models.Response;

[DebuggerDisplay($"Visibility ParamId={{{nameof(ParameterId)}}} IsDisabled={{{nameof(IsDisabled)}}} Collection?={{({nameof(Collection)}?.Count ?? 0) > 0}}")]
public class ParameterVisibility : CollectionVisibility
{
  public bool IsDisabled { get; set; }
  public int ParameterId { get; init; }

  /// <summary>
  /// The name is the id as text, so 42 gives "42".
  /// </summary>
  public override string GetName() => $"{ParameterId}";
  public override bool IsVisible() => !IsDisabled;

  /// <summary>
  /// Takes the other side's disabled flag, then its collection items. Any other visibility type
  /// throws.
  /// </summary>
  public override void MergeWith(Visibility visibility)
  {
    if (visibility is not ParameterVisibility parameterVisibility)
      throw new NotSupportedException($"Cannot merge {GetType().Name} with {visibility.GetType().Name}");

    IsDisabled = parameterVisibility.IsDisabled;
    base.MergeWith(visibility);
  }

  /// <summary>
  /// Equality and the hash use only ParameterId, so differing flags or items don't break equality.
  /// </summary>
  public override bool Equals(object? obj)
  {
    if (ReferenceEquals(this, obj))
      return true;

    return obj is ParameterVisibility model
           && model.ParameterId == ParameterId;
  }

  public override int GetHashCode() => ParameterId.GetHashCode();
}
