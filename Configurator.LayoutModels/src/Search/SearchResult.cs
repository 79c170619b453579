/*
 * Localized search hit with an optional item type and path; translation also covers the path when
 * one is present.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Localization;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels.Search;

public class SearchResult : Localized
{
    /// <summary>
    /// Left out of JSON output when null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? ItemType { get; set; }
    
    public SearchPath? SearchPath { get; set; }

    public override void Translate(IConfigurationTranslator translator)
    {
        base.Translate(translator);
        SearchPath?.Translate(translator);
    }
}
