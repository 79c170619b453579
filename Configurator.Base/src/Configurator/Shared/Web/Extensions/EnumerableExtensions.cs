namespace Configurator.Shared.Web.Extensions;

public static class EnumerableExtensions
{
    /// <summary>
    /// Concatenates two sequences, either of which may be null.
    /// </summary>
    public static IEnumerable<T> ConcatSafe<T>(this IEnumerable<T>? first, IEnumerable<T>? second) =>
        (first ?? []).Concat(second ?? []);

    /// <summary>
    /// Appends one item unless it is null.
    /// </summary>
    public static IEnumerable<T> ConcatSafe<T>(this IEnumerable<T>? first, T? item) =>
        item is null ? first ?? [] : (first ?? []).Append(item);

    public static void ApplyForAll<T>(this IEnumerable<T> items, Action<T> action)
    {
        foreach (var item in items)
        {
            action(item);
        }
    }
}
