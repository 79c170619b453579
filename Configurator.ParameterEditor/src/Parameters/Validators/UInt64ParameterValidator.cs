/*
 * Supplies the numeric validator with default margins built from zero, ulong.MaxValue and one.
 */
namespace Configurator.ParameterEditor.Parameters.Validators;

internal class UInt64ParameterValidator : NumericParameterValidator
{
    private static readonly Margins UInt64Margins = new(0, ulong.MaxValue, 1); 

    public override Margins DefaultMargins => UInt64Margins;
}
