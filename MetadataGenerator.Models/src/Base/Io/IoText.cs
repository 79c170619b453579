/*
 * Text child component whose component type is reported as TextBox.
 */
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base.Io;

public class IoText : Component
{
    public override ComponentType ComponentType => ComponentType.TextBox;
}
