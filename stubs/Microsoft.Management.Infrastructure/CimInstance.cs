// Stand-in for the Microsoft.Management.Infrastructure package (WMI/CIM) on non-Windows builds: one
// object that a query returned, with its properties by name.
namespace Microsoft.Management.Infrastructure;

public sealed class CimInstance(IReadOnlyDictionary<string, CimProperty> properties)
{
    /// <summary>
    /// Property names compare without regard to case, as in WQL.
    /// </summary>
    public IReadOnlyDictionary<string, CimProperty> CimInstanceProperties { get; } = properties;
}

public sealed record CimProperty(string Name, object? Value);
