/*
 * Logical NOT node that inverts its single operand's result.
 */
namespace Configurator.LayoutModels;

public class NotNode : LogicNode
{
    public LogicNode Operand { get; set; } = null!;

    public NotNode() { }
    public NotNode(Stack<LogicNode> stack)
    {
        // Takes the operand from the top of the stack; an empty stack throws.
        Operand = stack.Pop();
    }

    public override bool? Evaluate(IParameter changedParameter)
    {
        var operandResult = Operand.Evaluate(changedParameter);

        // A null operand result passes through and leaves IsTrue unchanged.
        if (operandResult == null)
        {
            return operandResult;
        }

        IsTrue = operandResult switch
        {
            true => false,
            false => true,
            _ => null
        };

        return IsTrue;
    }
}
