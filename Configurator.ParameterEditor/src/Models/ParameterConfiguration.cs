/*
 * Pairs a configuration password id with a recovery password id that defaults to 0 when omitted.
 */
using System.Diagnostics.CodeAnalysis;

namespace Configurator.ParameterEditor.Models;

[ExcludeFromCodeCoverage]
public record ParameterConfiguration (
    int ConfigurationPasswordId,
    int RecoveryPasswordId = 0);
