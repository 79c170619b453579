// Stand-in for the Microsoft.Management.Infrastructure package (WMI/CIM) on non-Windows builds: the
// error a query raises, with the reason as a code.
namespace Microsoft.Management.Infrastructure;

public enum NativeErrorCode
{
    InvalidNamespace,
    InvalidClass,
    InvalidQuery,
    QueryLanguageNotSupported,
}

public sealed class CimException(NativeErrorCode nativeErrorCode, string message) : Exception(message)
{
    public NativeErrorCode NativeErrorCode { get; } = nativeErrorCode;
}
