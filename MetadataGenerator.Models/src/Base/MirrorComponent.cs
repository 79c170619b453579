/*
 * Component that stands in for another component, recording a container id and whether to keep it
 * when it is the only one.
 */
using MetadataGenerator.Models.Base.Bluetooth;
using MetadataGenerator.Models.Base.Geofence;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Base.Table;

namespace MetadataGenerator.Models.Base;

public class MirrorComponent : Component
{
    public string ContainerId { get; set; }
    
    public bool KeepIfOnly { get; set; }

    /// <summary>
    /// Builds the mirror through MetadataCloner and then sets the container id and keep-if-only
    /// flag, both of which default to null and false.
    /// </summary>
    public static MirrorComponent FromComponent(Component component, string containerId = null, bool keepIfOnly = false)
    {
        var mirror = MetadataCloner.ToMirrorComponent(component);
        mirror.ContainerId = containerId;
        mirror.KeepIfOnly = keepIfOnly;
        return mirror;
    }
}
