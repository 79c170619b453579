/*
 * Read-only mirror of a component with its own dependence name; hiding it toggles IsDisabled.
 */
using Configurator.LayoutModels.Disablable;

namespace Configurator.LayoutModels;

public class MirrorComponent : Component, IDisablableLayout
{
    private string? _dependenceName;

    public override string? DependenceName
    {
        get
        {
            if (_dependenceName != null)
            {
                return _dependenceName;
            }
            // Cached once, so ParameterId 101 with ContainerId "2" gives "mirror-101-2". The
            // setter discards values.
            _dependenceName = "mirror-" + base.DependenceName + (ContainerId == null ? string.Empty : "-" + ContainerId);
            return _dependenceName;
        }
        set { }
    }

    public bool IsHidden
    {
        get => IsDisabled;
        set => IsDisabled = value;
    }

    public bool IsReadonly => true;
}
