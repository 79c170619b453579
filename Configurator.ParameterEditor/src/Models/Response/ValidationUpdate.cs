/*
 * Carries a parameter's render type, validation rule and translated message, keyed by a string id.
 */
namespace Configurator.ParameterEditor.Models.Response;

public record ValidationUpdate(
  string ParameterId,
  string RenderType,
  string Validate,
  string TranslatedValidationMessage
);
