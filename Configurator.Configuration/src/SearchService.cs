/*
 * Searches one configuration's layout for components and for AVL ID elements. Each public method
 * checks the term's length and then calls a raw helper; exceptions from the helper are logged with
 * the inputs and returned as a failed Result carrying the exception message. Component hits from
 * the data service are translated, cut to a first sentence without HTML tags and ordered by layout
 * position; AVL search matches distinct non-zero IDs by digits or by translated name prefix.
 */
using Configurator.Data.Common.Interfaces;
using Configurator.Base;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Banners;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.Search;
using Configurator.Shared.Web;
using EnsureThat;
using Localization.Client;
using Microsoft.Extensions.Logging;
using Configurator.StaticResources;
using System.Text.RegularExpressions;
using Configurator.LayoutModels.Extensions;

namespace Configurator.Configuration;

public partial class SearchService
{
    private readonly ILogger _logger;
    private readonly IDataService _dataService;

    private readonly IConfigurationTranslatorFactory _configurationTranslatorFactory;

    public SearchService(IDataService dataService,
        IConfigurationTranslatorFactory configurationTranslatorFactory,
        ILoggerFactory loggerFactory)
    {
        _configurationTranslatorFactory = configurationTranslatorFactory.EnsureArgIsNotNull(nameof(configurationTranslatorFactory));
        _dataService = dataService.EnsureArgIsNotNull(nameof(dataService));
        _logger = loggerFactory.EnsureArgIsNotNull(nameof(loggerFactory)).GetLogger(this);
    }

    public async Task<Result<List<SearchResult>>> SearchAsync(int configurationId, string searchTerm)
    {
        // A null term or one shorter than three characters fails before the try block, so nothing
        // is logged; "ab" fails, "abc" is searched.
        if ((searchTerm?.Length ?? 0) < 3)
        {
            return Result.Fail<List<SearchResult>>(StaticResources.Resources.SearchTermTooShort);
        }
        try
        {
            var result = await SearchRaw(configurationId, searchTerm);
            return Result.Ok(result);
        }
        catch (Exception e)
        {
            _logger.LogError(e, $"Error with input: configurationId={configurationId}, searchTerm=`{searchTerm}`");
            return Result.Fail<List<SearchResult>>(e.Message);
        }
    }

    public async Task<Result<List<AvlSearchResult>>> SearchAvlIdsAsync(int configurationId, string searchTerm)
    {
        var searchTermLength = searchTerm?.Length ?? 0;
        // A null or empty term fails; an all-digit term passes at any length, so "5" is searched,
        // while any other term needs three characters, so "ab" fails.
        if (searchTermLength == 0 || (!searchTerm!.All(Char.IsDigit) && searchTermLength < 3))
        {
            return Result.Fail<List<AvlSearchResult>>(Resources.SearchTermTooShort);
        }
        try
        {
            var result = await SearchAvlIdsRaw(configurationId, searchTerm);
            return Result.Ok(result);
        }
        catch (Exception e)
        {
            _logger.LogError(e, $"Error with input: configurationId={configurationId}, searchTerm=`{searchTerm}`");
            return Result.Fail<List<AvlSearchResult>>(e.Message);
        }
    }

    private async Task<List<SearchResult>> SearchRaw(int configurationId, string searchTerm)
    {

        // With no matches the empty list returns at once, so the layout and translator are loaded
        // only when there is something to translate.
        var results = await _dataService.FindComponentsWithLocalizationAsync(searchTerm, configurationId);
        if (results.Count == 0)
        {
            return results;
        }

        var layout = await _dataService.GetLayoutAsync(configurationId);
        var translator = _configurationTranslatorFactory
            .GetConfigurationTranslator(layout.DeviceFamily, layout.SpecId);
        foreach (var searchResult in results)
        {
            searchResult.Translate(translator);
            if (!string.IsNullOrWhiteSpace(searchResult.Description))
            {
                // Keeps text up to the first period and appends one, e.g. "Sets the period. Range
                // 1-10" becomes "Sets the period."; Tooltip is used only when Description is
                // blank.
                searchResult.Description = searchResult.Description.Split('.').First().Trim() + ".";
            }
            else if (!string.IsNullOrWhiteSpace(searchResult.Tooltip))
            {
                searchResult.Description = searchResult.Tooltip.Split('.').First().Trim() + ".";
            }

            if (!string.IsNullOrEmpty(searchResult.Description))
            {
                // Strips tags after shortening, e.g. "<b>Sets</b> period." becomes "Sets period.".
                searchResult.Description = HtmlTagRegex().Replace(searchResult.Description, string.Empty);
            }
            searchResult.Tooltip = null;
        }

        // Sorts by menu item, then frame, then component position; a missing menu item or frame
        // gives a null key, which sorts before any index.
        return results
            .OrderBy(result => result.SearchPath.MenuItem?.Index)
            .ThenBy(result => result.SearchPath.Frame?.Index)
            .ThenBy(result => result.SearchPath.ComponentIndex)
            .ToList();
    }

    private async Task<List<AvlSearchResult>> SearchAvlIdsRaw(int configurationId, string searchTerm)
    {
        // A null layout throws here, and SearchAvlIdsAsync returns that as a failure.
        var layout = await _dataService.GetLayoutAsync(configurationId);
        if (layout is null)
        {
            throw new InvalidOperationException($"Layout is null for {nameof(configurationId)}={configurationId}");
        }
        // Elements with AVL ID 0 are dropped, and of several elements sharing an ID only the first
        // one found is kept.
        var allAvlElements = layout
            .FindAllElements<IWithAvlId>()
            .Where(avlEl => avlEl.AvlId != 0)
            .DistinctBy(avlEl => avlEl.AvlId)
            .ToList();
        // A digit term too large for int fails this parse and goes on to the name search. Digit
        // terms match as a substring of the ID, e.g. "24" matches 24, 124 and 240, and skip
        // translation.
        if (int.TryParse(searchTerm, out _))
        {
            // Search term is all numbers -> search only among AVL ID's
            return allAvlElements
                .Where(avlEl => MatchesAvlIdSearchFragment(avlEl, searchTerm))
                .Select(ToAvlSearchResult)
                .ToList();
        }

        // Search is not specifically an ID (may be ID) -> search name and opt. translated name
        var translator = _configurationTranslatorFactory
            .GetConfigurationTranslator(layout.DeviceFamily, layout.SpecId);
        // Names are translated in place before matching, so the prefix test below uses translated
        // names.
        TranslateAvlElements(allAvlElements, translator);
        var searchTermLowerCase = searchTerm.ToLowerInvariant();

        return allAvlElements
            .Where(avlEl => MatchesAvlNameSearchFragment(avlEl, searchTermLowerCase))
            .Select(ToAvlSearchResult)
            .DistinctBy(avlEl => avlEl.AvlId)
            .ToList();
    }

    /// <summary>
    /// Translates the name (and optionally description) fields in-place for all provided elements.
    /// </summary>
    private static void TranslateAvlElements(IEnumerable<IWithAvlId> avlElements, IConfigurationTranslator translator)
    {
        foreach (var element in avlElements)
        {
            // The first matching case wins, and elements matching none of the three types stay
            // untranslated.
            switch (element)
            {
                // Must be checked first, because Component also implements IWithAvlId (but with no translatable fields)
                case IoItem ioItem:
                    ioItem.TranslateWithChildren(translator);
                    break;
                case Component component:
                    component.TranslateWithChildren(translator);
                    break;
                case ISwitchable switchable:
                    switchable.TranslateSwitchable(translator);
                    (element as LayoutModels.Localization.Localized)?.Translate(translator);
                    break;
            }
        }
    }

    /// <summary>
    /// Compares against the decimal text of the ID, e.g. ID 240 matches "24" but not "42".
    /// </summary>
    private static bool MatchesAvlIdSearchFragment(IWithAvlId avlEl, string avlIdFragment) =>
        avlEl.AvlId.ToString().Contains(avlIdFragment);

    /// <summary>
    /// Prefix match ignoring case; a null name never matches, and "spe" matches "Speed" but not
    /// "Max speed".
    /// </summary>
    private static bool MatchesAvlNameSearchFragment(IWithAvlId avlEl, string nameFragmentLowerCase) =>
        avlEl.Name?.StartsWith(nameFragmentLowerCase, StringComparison.OrdinalIgnoreCase) is true;
    private static AvlSearchResult ToAvlSearchResult(IWithAvlId avlEl) => new() { AvlId = avlEl.AvlId, ParameterName = avlEl.Name };

    [GeneratedRegex("<.*?>")]
    private static partial Regex HtmlTagRegex();
}
