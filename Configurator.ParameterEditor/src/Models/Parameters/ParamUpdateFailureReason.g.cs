#pragma warning disable

namespace Configurator.ParameterEditor.Models.Parameters;

public record ParamUpdateFailureReason<T>(T Id, string FailReason, string Value, string? LocalizationKey = null);
