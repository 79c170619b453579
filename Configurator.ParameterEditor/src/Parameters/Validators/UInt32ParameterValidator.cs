/*
 * Supplies the numeric validator with default margins built from zero, uint.MaxValue and one.
 */
namespace Configurator.ParameterEditor.Parameters.Validators;

internal class UInt32ParameterValidator : NumericParameterValidator
{
    private static readonly Margins UInt32Margins = new(0, uint.MaxValue, 1); 

    public override Margins DefaultMargins => UInt32Margins;
}
