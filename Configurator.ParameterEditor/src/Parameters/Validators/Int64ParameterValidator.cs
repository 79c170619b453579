namespace Configurator.ParameterEditor.Parameters.Validators;

/// <summary>
/// Accepts -9223372036854775808 to 9223372036854775807 in steps of 1.
/// </summary>
internal class Int64ParameterValidator : NumericParameterValidator
{
    private static readonly Margins Int64Margins = new(long.MinValue, long.MaxValue, 1);

    public override Margins DefaultMargins => Int64Margins;
}
