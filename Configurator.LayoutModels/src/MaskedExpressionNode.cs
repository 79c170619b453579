/*
 * Condition leaf that tests a changed parameter's integer value against a bit mask written as
 * parameterId:mask. A failing parse throws FormatException, and a definite outcome is cached in
 * IsTrue.
 */
using System.Numerics;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels;

public class MaskedExpressionNode : LogicNode
{
    public string Expression { get; set; } = string.Empty;

    public MaskedExpressionNode() { }

    public MaskedExpressionNode(string expression)
    {
        Expression = expression;
    }

    public override bool? Evaluate(IParameter changedParameter)
    {
        // The expression "0" is always true and leaves IsTrue untouched.
        if (Expression == "0")
        {
            return true;
        }

        var parts = Expression.Split(':');

        if (parts.Length != 2)
        {
            throw new FormatException($"Invalid condition format. Expected `parameterId:value` but got `{Expression}`");
        }

        // A different parameter changed, so the last cached result stands.
        if (changedParameter.ParameterId != parts[0])
        {
            return IsTrue;
        }

        if (!BitCalculator.TryParseMask(parts[1], out var maskValue))
        {
            throw new FormatException($"Value part (`{parts[1]}`) of expression `{Expression}` is not a valid mask");
        }

        if (!int.TryParse(changedParameter.ParameterValue, out var parameterValue))
        {
            throw new FormatException($"Changed parameter's (ID: `{changedParameter.ParameterId}`) value `{changedParameter.ParameterValue}` cannot be parsed to int. Cannot evaluate masked expression `{Expression}`");
        }

        // A zero mask matches any value; otherwise the test is delegated to
        // BitCalculator.IsMaskBitSet.
        IsTrue = (maskValue == BigInteger.Zero) || BitCalculator.IsMaskBitSet(maskValue, parameterValue);

        return IsTrue;
    }
}
