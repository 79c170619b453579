namespace Configurator.ParameterEditor.Parameters.Validators;

/// <summary>
/// Accepts 0 to 255 in steps of 1.
/// </summary>
internal class ByteParameterValidator : NumericParameterValidator
{
    private static readonly Margins ByteMargins = new(byte.MinValue, byte.MaxValue, 1);

    public override Margins DefaultMargins => ByteMargins;
}
