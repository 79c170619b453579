namespace MetadataGenerator.Models.Base.CustomScenario;

/// <summary>
/// The parameter selecting the source of a custom scenario trigger.
/// </summary>
public class TriggerSource : Component
{
}
