using System.Resources;

namespace ResourcesLibrary;

/// <summary>
/// The translations of one device family, embedded from
/// Configurations/&lt;family&gt;/localization/Localizations[.&lt;culture&gt;].resx.
/// </summary>
public class Localizations
{
    public Localizations(string familyName)
    {
        ResourceManager = new ResourceManager(
            $"{nameof(ResourcesLibrary)}.Configurations.{familyName}.localization.{nameof(Localizations)}",
            typeof(Localizations).Assembly);
    }

    public ResourceManager ResourceManager { get; }
}
