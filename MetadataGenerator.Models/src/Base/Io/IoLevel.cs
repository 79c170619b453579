using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base.Io;

/// <summary>
/// Level edited as a number.
/// </summary>
public class IoLevel : Component
{
    public override ComponentType ComponentType => ComponentType.NumberInput;
}
