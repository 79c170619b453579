/*
 * CAN ID child component whose component type is reported as TextBox.
 */
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base.Io;

public class IoCanId : Component
{
    public override ComponentType ComponentType => ComponentType.TextBox;
}
