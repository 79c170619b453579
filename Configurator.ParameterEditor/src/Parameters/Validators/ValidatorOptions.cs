using System;

namespace Configurator.ParameterEditor.Parameters.Validators;

/// <summary>
/// Flags enum; options combine bitwise, so each value must stay a distinct power of two.
/// </summary>
[Flags]
public enum ValidatorOptions
{
    None = 0,

    DontUseParameterIdsInMessages = 1 << 0,

    AllowValuesNotInCollection = 1 << 1,

    TryToFixValue = 1 << 2,

    /// <summary>
    /// Named by the CSV import of authorization lists; the length rules already run for every string.
    /// </summary>
    ValidateAuthListItemLength = 1 << 3,

    /// <summary>
    /// Checks the value by its type only, not against the collection's items or mask.
    /// </summary>
    ValidateValueWithoutMask = 1 << 4,
}
