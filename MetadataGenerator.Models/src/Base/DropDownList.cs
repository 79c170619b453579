/*
 * Component whose type starts as DropDownList but, having a setter, can be reassigned.
 */
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base;

public class DropDownList : Component
{
    public override ComponentType ComponentType { get; set; } = ComponentType.DropDownList;
}
