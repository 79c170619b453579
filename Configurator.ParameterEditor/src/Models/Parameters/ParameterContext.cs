/*
 * Wraps one parameter's properties with a modified flag and a dependency node, and forwards id,
 * value and state queries to ParameterProperties. UpdateParameterValue writes the value through
 * ParameterProperties. When creating, it also stores the value as the old value and leaves
 * Modified false; otherwise it marks the parameter modified. ResetModified clears the flag and
 * resets the old value.
 */
using System.Diagnostics;
using Configurator.LayoutModels;

namespace Configurator.ParameterEditor.Models.Parameters;

[DebuggerDisplay($"ParameterId={{{nameof(ParameterProperties)}?.{nameof(ParameterProperties.ParameterId)}}} Value=`{{{nameof(ParameterProperties)}?.{nameof(ParameterProperties.ParameterValue)}}}` Label={{{nameof(ParameterProperties)}?.{nameof(ParameterProperties.Label)}}} IoType={{{nameof(ParameterProperties)}?.{nameof(ParameterProperties.IoType)}}} IsModified={{{nameof(Modified)}}} ValueConverter={{{nameof(ParameterProperties)}?.{nameof(ParameterProperties.ValueConverter)}}}")]
public partial class ParameterContext : IParameter
{
  /// <summary>
  /// The dependency representation of the parameter. It contains information about dependent parameters,
  /// </summary>
  public Dependency? DependencyProperties { get; set; }

  public bool Modified { get; set; }

  string IParameter.ParameterId
  {
    // A zero numeric id falls back to the string id from ParameterProperties.
    get 
      { return ParameterId == 0 ? this.GetParameterId<string>() : ParameterId.ToString(); }
  }

  /// <summary>
  /// Gives zero when ParameterProperties is null.
  /// </summary>
  public int ParameterId => ParameterProperties?.ParameterId ?? 0;
  /// <summary>
  /// Returns the parameter value.
  /// </summary>
  public string ParameterValue => ParameterProperties?.ParameterValue ?? string.Empty;

  /// <summary>
  /// Converts and returns ParameterId as a given type.
  /// </summary>
  public T GetParameterId<T>()
  {
    return ParameterProperties.GetParameterId<T>();
  }

  public void UpdateParameterValue(string value, bool creating)
  {
    // Requires ParameterProperties to be set.
    ParameterProperties!.UpdateParameterValue(value);

    if (creating)
    {
      Modified = false;
      ParameterProperties.OldParameterValue = value;
    }
    else
    {
      Modified = true;
    }
  }

  public void ResetModified()
  {
    Modified = false;
    ParameterProperties!.ResetOldParameterValue();
  }

  /// <summary>
  /// True if the parameter or any collection item is dependent, if it has a depends-on list, or if
  /// it is validation dependent.
  /// </summary>
  public bool HasAnyDependencies() =>
    ParameterProperties.IsDependent()
    || ParameterProperties.CollectionConfig?.CollectionItems.Any(item => item.IsDependent()) == true
    || ParameterProperties.DependsOnList is not null
    || ParameterProperties.IsValidationDependent()
    || ParameterProperties.DependsOnList is not null;

  public bool IsParameterOn() =>
    ParameterProperties.IsParameterOn();
}
