namespace Configurator.ParameterEditor.Parameters.Validators;

/// <summary>
/// Accepts any number within the decimal range, fractions included.
/// </summary>
internal class FloatParameterValidator : NumericParameterValidator
{
    private static readonly Margins FloatMargins = new(decimal.MinValue, decimal.MaxValue, 0);

    public override Margins DefaultMargins => FloatMargins;
}
