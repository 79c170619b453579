using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Lists;
using Riok.Mapperly.Abstractions;

namespace MetadataGenerator.Models.Base;

/// <summary>
/// Deep copies, so that a list configuration, template or mirrored component can be used in
/// several places and changed in each without touching the others.
/// </summary>
[Mapper(UseDeepCloning = true)]
public static partial class MetadataCloner
{
    [MapperIgnoreTarget(nameof(MirrorComponent.ContainerId))]
    [MapperIgnoreTarget(nameof(MirrorComponent.KeepIfOnly))]
    public static partial MirrorComponent ToMirrorComponent(Component source);

    public static partial ListConfiguration Clone(ListConfiguration source);

    public static partial IOItem Clone(IOItem source);

    public static partial CanItem Clone(CanItem source);
}
