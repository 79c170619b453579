namespace Configurator.LayoutModels;

/// <summary>
/// Lets callers holding a class (a collection item, parameter metadata) reach the IDependable
/// default methods without a cast.
/// </summary>
public static class IDependableExtensions
{
    public static bool IsDependent(this IDependable dependable) => dependable.IsDependent();

    public static IEnumerable<T> GetDependentIds<T>(this IDependable dependable) => dependable.GetDependentIds<T>();
}
