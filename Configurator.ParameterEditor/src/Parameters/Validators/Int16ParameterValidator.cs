namespace Configurator.ParameterEditor.Parameters.Validators;

/// <summary>
/// Accepts -32768 to 32767 in steps of 1.
/// </summary>
internal class Int16ParameterValidator : NumericParameterValidator
{
    private static readonly Margins Int16Margins = new(short.MinValue, short.MaxValue, 1);

    public override Margins DefaultMargins => Int16Margins;
}
