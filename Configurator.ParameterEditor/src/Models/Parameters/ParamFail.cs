/*
 * Records a failed update of a parameter keyed by an unsigned id.
 */
namespace Configurator.ParameterEditor.Models.Parameters;

public record ParamFail(ulong Id, string FailReason, string Value, string? LocalizationKey = null) : ParamUpdateFailureReason<ulong>(Id, FailReason, Value, LocalizationKey);
