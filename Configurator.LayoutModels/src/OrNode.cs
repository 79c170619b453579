/*
 * Logical OR node of a visibility expression tree. It evaluates both children, skips a child that
 * returns null and caches a definite combined result in IsTrue.
 */
namespace Configurator.LayoutModels;

public class OrNode : LogicNode
{
    public LogicNode Left { get; set; } = null!;

    public LogicNode Right { get; set; } = null!;

    public OrNode() { }

    public OrNode(Stack<LogicNode> stack)
    {
        // Pops the top node as Left and the next one as Right, so the stack must hold at least two
        // nodes.
        Left = stack.Pop();
        Right = stack.Pop();
    }

    public override bool? Evaluate(IParameter changedParameter)
    {
        // Both children are always evaluated. For example, Left null and Right true returns true
        // without updating this node's IsTrue.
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

        IsTrue = firstResult.Value || secondResult.Value;
        return IsTrue;
    }
}
