/*
 * Supplies the numeric validator with default margins built from zero, ushort.MaxValue and one.
 */
namespace Configurator.ParameterEditor.Parameters.Validators;

internal class UInt16ParameterValidator : NumericParameterValidator
{
    private static readonly Margins UInt16Margins = new(0, ushort.MaxValue, 1); 

    public override Margins DefaultMargins => UInt16Margins;
}
