/*
 * Holds one parameter's name, value, optional numeric bounds and validation text.
 */
using System.Text.Json.Serialization;

namespace Configurator.ParameterEditor.Models.Response;

public record IoItemValue(
  int ParameterId,
  string Name,
  string Value,
  double? MaxValue,
  double? MinValue,
  string Validate,
  string ValidationMessage
)
{
  /// <summary>
  /// Replaces the positional property so System.Text.Json leaves the id out of JSON while code can
  /// still set it.
  /// </summary>
  [JsonIgnore]
  public int ParameterId { get; set; } = ParameterId;
}
