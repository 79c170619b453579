/*
 * Carries one parameter's id, its value as text, and a flag for whether it was modified.
 */
using System.Diagnostics.CodeAnalysis;

namespace Configurator.ParameterEditor.Models;

[ExcludeFromCodeCoverage]
public record ParameterToSave(
    int Id,
    string Value,
    bool IsModified);
