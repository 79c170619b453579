/*
 * Records pair a validation name with a list of parameter-name and value pairs.
 */
using System.Collections.Generic;

namespace Configurator.LayoutModels
{
    public record DependencyExpression(string ParameterName, string Value);
    public record ValidationDependency(string ValidationName, List<DependencyExpression> Dependencies);
}
