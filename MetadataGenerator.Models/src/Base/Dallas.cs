/*
 * Nested component subtype that adds no members of its own.
 */
namespace MetadataGenerator.Models.Base;

public class Dallas : NestedComponent
{
}
