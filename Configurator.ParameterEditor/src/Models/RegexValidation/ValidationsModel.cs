/*
 * Holds a list of regex validations, which is empty by default.
 */
namespace Configurator.ParameterEditor.Models.RegexValidation;

public class ValidationsModel
{
  public List<Validation> Validations { get; set; } = [];
}
