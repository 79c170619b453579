/*
 * Condition leaf that matches a changed parameter against allowed values written as
 * parameterId:v1,v2.
 */
namespace Configurator.LayoutModels;

public class ExpressionNode : LogicNode
{
    public string Expression { get; set; } = string.Empty;

    public ExpressionNode() { }

    public ExpressionNode(string expression)
    {
        Expression = expression;
    }

    public override bool? Evaluate(IParameter changedParameter)
    {
        var parts = Expression.Split(':');

        if (parts.Length != 2)
        {
            throw new FormatException($"Invalid condition format. Expected `parameterId:value` but got `{Expression}`");
        }

        // When another parameter changed, the cached IsTrue is returned unchanged.
        if (changedParameter.ParameterId != parts[0])
        {
            return IsTrue;
        }

        var validValues = parts[1].Split(",", StringSplitOptions.TrimEntries);

        // Values are trimmed and compared as exact strings: "5:1, 3" is true for value "3", but
        // "03" does not match.
        IsTrue = validValues.Any(val => val == changedParameter.ParameterValue);

        return IsTrue;
    }
}
