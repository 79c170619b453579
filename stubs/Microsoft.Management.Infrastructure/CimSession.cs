// Stand-in for the Microsoft.Management.Infrastructure package (WMI/CIM) on non-Windows builds: a
// session on the local machine whose Win32_PnPEntity class holds the entities published to
// PnPEntityRegistry.
namespace Microsoft.Management.Infrastructure;

public sealed class CimSession : IDisposable
{
    private const string PnPEntityClass = "Win32_PnPEntity";

    private CimSession()
    {
    }

    /// <summary>
    /// Only the local machine is known; <paramref name="computerName"/> is not used.
    /// </summary>
    public static CimSession Create(string? computerName) => new();

    /// <summary>
    /// Runs a WQL query of the form <c>SELECT * | p1, p2 FROM class [WHERE c1 AND c2 ...]</c>,
    /// each condition <c>property = 'text'</c> or <c>property LIKE 'pattern'</c>.
    /// </summary>
    public IEnumerable<CimInstance> QueryInstances(string namespaceName, string queryDialect, string queryExpression)
    {
        if (!string.Equals(namespaceName, @"root\cimv2", StringComparison.OrdinalIgnoreCase))
            throw new CimException(NativeErrorCode.InvalidNamespace, $"Namespace {namespaceName} is not known");
        if (!string.Equals(queryDialect, "WQL", StringComparison.OrdinalIgnoreCase))
            throw new CimException(NativeErrorCode.QueryLanguageNotSupported, $"Query dialect {queryDialect} is not supported");

        var query = WqlQuery.Parse(queryExpression);
        if (!string.Equals(query.ClassName, PnPEntityClass, StringComparison.OrdinalIgnoreCase))
            throw new CimException(NativeErrorCode.InvalidClass, $"Class {query.ClassName} is not known");

        return PnPEntityRegistry.Entities
            .Select(entity => new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase)
            {
                ["DeviceID"] = entity.DeviceId,
                ["Caption"] = entity.Caption,
                ["ClassGuid"] = entity.ClassGuid,
            })
            .Where(query.Matches)
            .Select(query.Select)
            .ToList();
    }

    public void Dispose()
    {
    }
}
