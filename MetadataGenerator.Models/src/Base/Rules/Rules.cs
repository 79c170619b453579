namespace MetadataGenerator.Models.Base.Rules;

/// <summary>
/// Neither class adds members; both hold only what Component has.
/// </summary>
public class Rule : Component
{
}

public class Rules : Component
{
}
