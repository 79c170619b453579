/*
 * Logical AND node of a visibility expression tree. It evaluates both children against the changed
 * parameter and ignores a child that returns null. A definite combined result is cached in IsTrue.
 */
namespace Configurator.LayoutModels;

public class AndNode : LogicNode
{
    public LogicNode Left { get; set; } = null!;

    public LogicNode Right { get; set; } = null!;

    public AndNode() { }

    /// <summary>
    /// Pops the top node as Left and the next one as Right, so the stack must hold at least two
    /// nodes.
    /// </summary>
    public AndNode(Stack<LogicNode> stack)
    {
        Left = stack.Pop();
        Right = stack.Pop();
    }

    public override bool? Evaluate(IParameter changedParameter)
    {
        // Both children are always evaluated, so each refreshes its own IsTrue. For example, Left
        // null and Right false returns false without updating this node's IsTrue.
        var firstResult = Left.Evaluate(changedParameter);
        var secondResult = Right.Evaluate(changedParameter);

        if (firstResult == null && secondResult == null)
        {
            return null;
        }

        if (firstResult == null)
        {
            return secondResult;
        }

        if (secondResult == null)
        {
            return firstResult;
        }

        IsTrue = firstResult.Value && secondResult.Value;
        return IsTrue;
    }
}
