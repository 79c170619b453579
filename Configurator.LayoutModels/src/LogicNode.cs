/*
 * Base of the dependency expression tree; the JSON attributes tag each node kind so that
 * serialized trees come back as the right subclass.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels
{
    [JsonDerivedType(typeof(ExpressionNode), "expression")]
    [JsonDerivedType(typeof(MaskedExpressionNode), "maskedExpression")]
    [JsonDerivedType(typeof(OrNode), "or")]
    [JsonDerivedType(typeof(AndNode), "and")]
    [JsonDerivedType(typeof(NotNode), "not")]
    public abstract class LogicNode
    {
        public bool? IsTrue { get; set; }

        public abstract bool? Evaluate(IParameter changedParameter);
    }
}
