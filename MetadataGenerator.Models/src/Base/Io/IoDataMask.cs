/*
 * Data mask child component whose component type is reported as DataMask.
 */
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base.Io;

public class IoDataMask : Component
{
    public override ComponentType ComponentType => ComponentType.DataMask;
}
