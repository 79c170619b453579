using System.Text.RegularExpressions;

namespace Configurator.LayoutModels;

/// <summary>
/// Rewrites parameter names that are relative to a row or zone, such as "Priority:1,2", into the
/// ids of that row's parameters, such as "100:1,2". Subclasses know the container's rows and names.
/// </summary>
public abstract partial class RelativeParameterResolver
{
    public void Resolve(IRelativeParameterContainer container)
    {
        foreach (var (element, context) in FindAllComponents(container))
        {
            if (element is IDependable dependable)
            {
                dependable.VisibilityDependOn = ResolveNames(dependable.VisibilityDependOn, context);
                dependable.VisibilityDependOnMask = ResolveNames(dependable.VisibilityDependOnMask, context);
                dependable.VisibilityDependOnId = ResolveName(dependable.VisibilityDependOnId, context);
                // The cached ids were taken from the names, so they are read again on next use.
                dependable.DependsOnIdsStr = null;
                dependable.DependsOnIds = null;
            }

            if (element is IValidatable { ValidationTable: { } table } validatable)
            {
                var resolved = new Dictionary<string, ValidationData>();
                foreach (var (key, data) in table)
                    resolved[ResolveNames(key, context)!] = data;
                validatable.ValidationTable = resolved;
            }
        }
    }

    protected abstract bool TryResolve(string parameterName, out int parameterId, IRelativeParameterContext? parameterContext = null);

    protected abstract IEnumerable<LayoutElementWithContext> FindAllComponents(IRelativeParameterContainer container);

    /// <summary>
    /// Each parameter name in front of a ":" is resolved; ids, values and names that do not resolve
    /// stay as they are. "!Priority:0 AND 12:1" in row 1 becomes "!101:0 AND 12:1".
    /// </summary>
    private string? ResolveNames(string? expression, IRelativeParameterContext? context) =>
        string.IsNullOrWhiteSpace(expression)
            ? expression
            : TermName().Replace(expression, match => ResolveName(match.Value, context)!);

    private string? ResolveName(string? name, IRelativeParameterContext? context)
    {
        if (string.IsNullOrWhiteSpace(name) || int.TryParse(name, out _))
            return name;

        return TryResolve(name.Trim(), out var parameterId, context) ? parameterId.ToString() : name;
    }

    /// <summary>
    /// A name runs from the start, an AND/OR, "!" or "(" up to its ":" and may hold spaces, as in
    /// "Event type - Geozone:1".
    /// </summary>
    [GeneratedRegex(@"(?<=(?:^|\bAND\b|\bOR\b|[!(])\s*)[^\s:()!][^:()!]*?(?=\s*:)")]
    private static partial Regex TermName();
}
