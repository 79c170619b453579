/*
 * Pairs a named regex pattern with a validation message id.
 */
namespace Configurator.ParameterEditor.Models.RegexValidation;

public class Validation
{
  public string Name { get; set; } = string.Empty;

  public string Regex { get; set; } = string.Empty;

  public string ValidationMessageId { get; set; } = string.Empty;
}
