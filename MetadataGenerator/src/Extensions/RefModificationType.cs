/*
 * Kind of change a visited element belongs to: added, modified, or removed.
 */
namespace MetadataGenerator.Extensions;

public enum RefModificationType
{
    Add = 0,
    Modify = 1,
    Remove = 2,
}
