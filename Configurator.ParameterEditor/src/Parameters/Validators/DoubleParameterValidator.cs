namespace Configurator.ParameterEditor.Parameters.Validators;

/// <summary>
/// Accepts any number within the decimal range, fractions included.
/// </summary>
internal class DoubleParameterValidator : NumericParameterValidator
{
    private static readonly Margins DoubleMargins = new(decimal.MinValue, decimal.MaxValue, 0);

    public override Margins DefaultMargins => DoubleMargins;
}
