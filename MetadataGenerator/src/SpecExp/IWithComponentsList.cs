/*
 * Contract for models exposing a settable, nullable list of components.
 */
using MetadataGenerator.Models.Base;

namespace MetadataGenerator.SpecExp;

public interface IWithComponentsList
{
    List<Component>? Components { get; set; }
}
