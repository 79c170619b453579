namespace MetadataGenerator.Models.Base.EcoCalculator;

/// <summary>
/// No members of its own. The "Calculator" element name selects this type.
/// </summary>
public class Calculator : Component
{
}
