using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base;

/// <summary>
/// Identifies a configurable parameter by its component type.
/// Components representing data parameters should implement this.
/// </summary>
public interface IParameterIdentity
{
    /// <summary>
    /// The component type that identifies this data parameter.
    /// </summary>
    ComponentType ComponentType { get; }
}
