using EnsureThat;
using MetadataGenerator.Models.Base.Io;

namespace MetadataGenerator.Models.Filtering;

/// <summary>
/// Filter of IO and CAN items; it overrides only the inherited Label and Default.
/// </summary>
public class IOItemFilter : Filter
{
    public static IOItemFilter CreateWithAttributes(IOItem ioItem) => Create(ioItem);

    public static IOItemFilter CreateWithAttributes(CanItem canItem) => Create(canItem);

    private static IOItemFilter Create(IoItemBase item)
    {
        EnsureArg6.IsNotNull(item, null, nameof(item));

        var filter = new IOItemFilter();
        filter.CopyOverridesFrom(item);
        return filter;
    }
}
