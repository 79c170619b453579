using System.Collections;

namespace Configurator.Shared.Enums;

/// <summary>
/// A fixed list of enum values, kept in the order given.
/// </summary>
public class ContinuousList<T> : IEnumerable<T>
{
    private readonly T[] _items;

    public ContinuousList(params T[] items) => _items = items;

    public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)_items).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
