/*
 * Builds the text of a tooltip for a disabled element: Translate first settles on a localization
 * key, then reads the title, description and button text for that key. The key search tries each
 * inherited collection prefix in order, then the plain dependence key, then that key with the
 * container suffix removed, and last the geofence key. Each text lookup tries a key suffixed with
 * the GoTo number before the plain key, and an empty result counts as not found.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Localization;
using Configurator.LayoutModels.Search;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels.Disablable;

public class DisabledTooltip : ITranslatable
{
    public string DependenceName { get; set; } = string.Empty;

    /// <summary>
    /// GoTo is left out of the JSON output while it holds 0, its default value.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public int GoTo { get; set; }

    // The tooltip text and button, calculated and assigned at translation time.
    public string? Title { get; set; }
    public string? Description { get; set; }
    public string? BtnTitle { get; set; }

    public string? LocalizationKey { get; set; }
    public string[]? CollInheritanceOrder { get; set; }
    public string? GeofenceId { get; set; }
    public string? ContainerId { get; set; }
    public SearchPath? SearchPath { get; set; }

    public DisabledTooltip()
    {}

    public DisabledTooltip(string dependenceName, string[]? collInheritanceOrder, int goTo, string? geofenceId, string? containerId)
    {
        CollInheritanceOrder = collInheritanceOrder;
        DependenceName = dependenceName;
        GoTo = goTo;
        GeofenceId = geofenceId;
        ContainerId = containerId;
    }

    public void Translate(IConfigurationTranslator translator)
    {
        // The key must be settled first because all three lookups below read it;
        // FindLocalizationKey always leaves it non-null, since the plain dependence key is
        // assigned before any later check.
        FindLocalizationKey(translator);
        Title = GetTitle(LocalizationKey!, translator);
        Description = GetDescription(LocalizationKey!, translator);
        BtnTitle = GetButton(LocalizationKey!, translator);
    }

    private void FindLocalizationKey(IConfigurationTranslator translator)
    {
        // A key that is already set, whether by a caller or by an earlier Translate, is reused and
        // no search is made.
        if (LocalizationKey is not null)
            return;

        if (CollInheritanceOrder is { Length: > 0 })
        {
            foreach (string inherit in CollInheritanceOrder)
            {
                // E.g. inherit "A" with DependenceName "B" gives "DisabledTooltip A.B"; the first
                // prefix whose title resolves wins.
                string inheritedKey = $"DisabledTooltip {inherit}.{DependenceName}";
                if (!string.IsNullOrEmpty(GetTitle(inheritedKey, translator)))
                {
                    LocalizationKey = inheritedKey;
                    return;
                }
            }
        }

        // Check untailored
        LocalizationKey = "DisabledTooltip " + DependenceName;
        if (!string.IsNullOrEmpty(GetTitle(LocalizationKey, translator)))
            return;

        // Check if untailored does not have inheritance from the container
        if (ContainerId is not null)
        {
            // Removes "-" plus the container id anywhere in the key, e.g. ContainerId "c1" turns
            // "DisabledTooltip Speed-c1" into "DisabledTooltip Speed".
            LocalizationKey = LocalizationKey.Replace("-" + ContainerId, string.Empty);
            if (!string.IsNullOrEmpty(GetTitle(LocalizationKey, translator))) 
                return;
        }

        // Fall back to the geofence key
        if(GeofenceId is not null)
            LocalizationKey = "DisabledTooltip " + GeofenceId;
    }

    private string GetTitle(string localizationKey, IConfigurationTranslator translator)
    {
        // With GoTo 3 and key "K", "K_3" is tried first and then "K"; both lookups are optional,
        // so a missing entry just yields an empty result.
        string translation = translator.GetString($"{localizationKey}_{GoTo}", "", TranslationRequirement.Optional);
        if (string.IsNullOrEmpty(translation))
            translation = translator.GetString(localizationKey, "", TranslationRequirement.Optional);
        return translation;
    }

    private string GetDescription(string localizationKey, IConfigurationTranslator translator)
    {
        string translation = translator.GetString($"{localizationKey}_{GoTo} (Description)", "", TranslationRequirement.Optional);
        if (string.IsNullOrEmpty(translation))
            translation = translator.GetString(localizationKey + " (Description)", "", TranslationRequirement.Optional);
        return translation;
    }

    private string GetButton(string localizationKey, IConfigurationTranslator translator)
    {
        string translation = translator.GetString($"{localizationKey}_{GoTo} (Button)", "", TranslationRequirement.Optional);
        if (string.IsNullOrEmpty(translation))
            translation = translator.GetString(LocalizationKey + " (Button)", "", TranslationRequirement.Optional);
        return translation;
    }
}
