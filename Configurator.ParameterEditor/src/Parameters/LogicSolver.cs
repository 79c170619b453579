using Configurator.LayoutModels;

namespace Configurator.ParameterEditor.Parameters;

/// <summary>
/// Decides whether a dependable is shown, from its dependency expression such as
/// "12:1,2 AND !(13:0 OR 14:1)". NOT binds tighter than AND, and AND tighter than OR.
/// </summary>
public static class LogicSolver
{
    private static readonly string[] Operators = [IDependable.AndOperator, IDependable.OrOperator, IDependable.NotOperator, "(", ")"];

    /// <summary>
    /// The tree is built once and kept in ExpressionTree, where each leaf remembers the last value of
    /// its parameter. While no leaf can decide, the dependable keeps its current state.
    /// </summary>
    public static bool Solve(IDependable dependable, IParameter changedParameter)
    {
        dependable.ExpressionTree ??= BuildTree(dependable.GetDependencyExpression(),
            dependable.IsMaskedDependency()
            && string.IsNullOrWhiteSpace(dependable.VisibilityDependOn)
            && string.IsNullOrWhiteSpace(dependable.VisibilityDependOnId));

        return dependable.ExpressionTree?.Evaluate(changedParameter) ?? !dependable.IsDisabled;
    }

    /// <summary>
    /// Shunting-yard: operands become leaves at once, operators wait on a stack until an operator of
    /// lower precedence, a closing bracket or the end lets them take their operands.
    /// </summary>
    private static LogicNode? BuildTree(string expression, bool masked)
    {
        Stack<LogicNode> nodes = new();
        Stack<string> operators = new();

        foreach (string token in Tokenize(expression))
        {
            switch (token)
            {
                case "(":
                case IDependable.NotOperator:
                    operators.Push(token);
                    break;
                case ")":
                    while (operators.Peek() != "(")
                    {
                        nodes.Push(CreateNode(operators.Pop(), nodes));
                    }

                    operators.Pop();
                    break;
                case IDependable.AndOperator:
                case IDependable.OrOperator:
                    while (operators.Count > 0 && operators.Peek() != "(" && Precedence(operators.Peek()) >= Precedence(token))
                    {
                        nodes.Push(CreateNode(operators.Pop(), nodes));
                    }

                    operators.Push(token);
                    break;
                default:
                    nodes.Push(masked ? new MaskedExpressionNode(token) : new ExpressionNode(token));
                    break;
            }
        }

        while (operators.Count > 0)
        {
            nodes.Push(CreateNode(operators.Pop(), nodes));
        }

        return nodes.Count > 0 ? nodes.Pop() : null;
    }

    private static LogicNode CreateNode(string operatorToken, Stack<LogicNode> nodes) => operatorToken switch
    {
        IDependable.AndOperator => new AndNode(nodes),
        IDependable.OrOperator => new OrNode(nodes),
        _ => new NotNode(nodes)
    };

    private static int Precedence(string operatorToken) => operatorToken switch
    {
        IDependable.NotOperator => 3,
        IDependable.AndOperator => 2,
        _ => 1
    };

    /// <summary>
    /// Splits on the operators wherever they stand, as IDependable does when it lists the dependent
    /// ids; an operand such as "12 : 1, 2" becomes "12:1, 2".
    /// </summary>
    private static IEnumerable<string> Tokenize(string expression)
    {
        int position = 0;
        while (position < expression.Length)
        {
            string? operatorToken = Operators.FirstOrDefault(op => string.CompareOrdinal(expression, position, op, 0, op.Length) == 0);
            if (operatorToken != null)
            {
                yield return operatorToken;
                position += operatorToken.Length;
                continue;
            }

            int end = position + 1;
            while (end < expression.Length
                   && !Operators.Any(op => string.CompareOrdinal(expression, end, op, 0, op.Length) == 0))
            {
                end++;
            }

            string operand = string.Join(":", expression[position..end].Split(':', StringSplitOptions.TrimEntries));
            if (operand.Length > 0)
            {
                yield return operand;
            }

            position = end;
        }
    }
}
