/*
 * Extends IDisablable with a read-only hidden flag; IDependable also comes in through IDisablable.
 */
namespace Configurator.LayoutModels.Disablable;

public interface IDisablableLayout : IDisablable, IDependable
{
    public bool IsHidden { get; }
}
