namespace Configurator.ParameterEditor.Parameters.Validators;

/// <summary>
/// Accepts -2147483648 to 2147483647 in steps of 1.
/// </summary>
internal class Int32ParameterValidator : NumericParameterValidator
{
    private static readonly Margins Int32Margins = new(int.MinValue, int.MaxValue, 1);

    public override Margins DefaultMargins => Int32Margins;
}
