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
}
