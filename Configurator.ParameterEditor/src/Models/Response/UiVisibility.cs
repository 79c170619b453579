/*
 * Visibility of a named UI element. It is shown unless hidden and has no item collection.
 */
using System.Diagnostics;

namespace Configurator.ParameterEditor.Models.Response;

[DebuggerDisplay($"Visibility {nameof(UiName)}={{{nameof(UiName)}}} {nameof(IsHidden)}={{{nameof(IsHidden)}}}")]
public class UiVisibility : Visibility
{
  public bool IsHidden { get; set; }
  public string UiName { get; init; } = string.Empty;

  public override string GetName() => UiName;
  public override bool IsVisible() => !IsHidden;

  /// <summary>
  /// Merging copies only IsHidden and throws for any other visibility type.
  /// </summary>
  public override void MergeWith(Visibility visibility)
  {
    if (visibility is not UiVisibility uiVisibility)
      throw new NotSupportedException($"Cannot merge {GetType().Name} with {visibility.GetType().Name}");

    IsHidden = uiVisibility.IsHidden;
  }

  /// <summary>
  /// Equality and the hash use only UiName, so instances that differ only in IsHidden are equal.
  /// </summary>
  public override bool Equals(object? obj)
  {
    if (obj == this)
      return true;

    return obj is UiVisibility model
           && model.UiName == UiName;
  }

  public override int GetHashCode() => UiName.GetHashCode();
}
