using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base;

/// <summary>
/// Password input of the layout; removed only when the connected device does not support
/// passwords.
/// </summary>
public class PasswordBox : Component
{
    public override ComponentType ComponentType { get; set; } = ComponentType.PasswordBox;

    public override bool CanRemove(ConfigurationContext context) => !context.IsPasswordSupported(this);
}
