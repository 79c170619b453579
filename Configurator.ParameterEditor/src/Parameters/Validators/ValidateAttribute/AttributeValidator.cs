/*
 * Base for the checkers that test a value against the text of one rule and return a Result.
 */
using Configurator.Shared.Web;

namespace Configurator.ParameterEditor.Parameters.Validators.ValidateAttribute;

internal abstract class AttributeValidator
{
    public abstract Result Validate(string attributeValue, string value);
}
