/*
 * Priority child component with no members beyond its base.
 */
namespace MetadataGenerator.Models.Base.Io;

public class IoPriority : Component
{
}
