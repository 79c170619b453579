/*
 * Searches a layout tree of menu items, frames, group boxes, generic-table rows, IO items and
 * components for a case-insensitive term. Each hit becomes a SearchResult with a path for
 * navigating to it. SearchMenuItems visits each menu item and collects frames whose names match.
 * It then searches each direct frame for group boxes, IO items, table rows and loose components,
 * in that order. Table rows record the ids of every component they contain so the later component
 * pass can skip them. A final Distinct, keyed on menu index, frame index and localization key,
 * drops results that were reached by more than one route.
 */
using System.Diagnostics.CodeAnalysis;
using Configurator.Base;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.GenericTable;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.Localization;
using Configurator.LayoutModels.Search;
using Configurator.Shared.Web.Extensions;
using EnsureThat;
using Microsoft.Extensions.Logging;

namespace Configurator.LayoutServices.Helpers;

/// <summary>
/// Provides search functionality over layout trees built from MenuItem/Frame/GroupBox/Component/RowBase/IoItem.
/// Returns a distinct list of SearchResult ("hits") where the same component won't appear multiple times.
/// </summary>
public static class SearchHelper
{
    private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();
    
    /// <summary>
    /// Search the provided root configuration for matches to the supplied search term.
    /// Returns de-duplicated results.
    /// </summary>
    /// <param name="menuItems">Root menu items to search</param>
    /// <param name="searchTerm">Search term to use</param>
    /// <returns>IEnumerable of all unique matches</returns>
    public static IEnumerable<SearchResult> SearchMenuItems(List<MenuItem> menuItems, string searchTerm)
    {
        EnsureArg6.IsNotNull(menuItems, null, nameof(menuItems));

        // A null, empty or whitespace-only term returns an empty list before any tree is walked,
        // so callers never get a match-everything result.
        if (string.IsNullOrWhiteSpace(searchTerm))
        {
            return new List<SearchResult>();
        }

        List<SearchResult> results = [];

        // Execute actual search
        foreach (MenuItem menuItem in menuItems)
        {
            results.AddRange(SearchMenuItem(menuItem, searchTerm));
        }

        // Only perform the more expensive search if we find more than one match (if we only find one, we know there cannot be any duplicates)
        if (results.Count > 1)
        {
            // Use distinct to prevent any duplicates, distinct is performed on localization key which should always be unique and specific for the Component
            results = results.Distinct(SearchResultEqualityComparer.Instance).ToList();
        }

        return results;
    }

    private static List<SearchResult> SearchMenuItem(MenuItem menuItem, string searchTerm)
    {
        List<SearchResult> results = [];
        
        // Frame hits carry a path to the menu item and the matched frame with no component index;
        // a frame with a null Name never matches.
        results.AddRange(menuItem.FindAllElements<Frame>(frame => frame.Name?.Contains(searchTerm, StringComparison.OrdinalIgnoreCase) == true).Select(frame => new SearchResult
        {
            Description = frame.Description,
            ItemType = "Frame",
            LocalizationKey = frame.LocalizationKey,
            Name = frame.Name,
            Tooltip = frame.Tooltip,
            SearchPath = GenerateSearchPath(menuItem, frame)
        }));

        foreach (Frame frame in menuItem.Frames)
        {
            results.AddRange(SearchFrame(menuItem, frame, searchTerm));
        }

        return results;
    }

    private static List<SearchResult> SearchFrame(MenuItem menuItem, Frame frame, string searchTerm)
    {
        List<SearchResult> results = [];
        
        // Group boxes are added first and carry only the frame path, because a group box has no
        // component index of its own.
        AddFoundGroups(results, menuItem, frame, searchTerm);

        // The IO item array is materialised because it is used twice: once to build results and
        // once as a fallback exclusion set.
        IoItem[] ioItemsFound = frame.FindAllElements<IoItem>(ioItem => MatchesIoSearch(ioItem, searchTerm)).ToArray();
        AddFoundIoItems(results, ioItemsFound, menuItem, frame);

        // Row results must be gathered before the component pass, because their recorded ids
        // decide which components that pass skips.
        AddFoundBaseRows(results, menuItem, frame, searchTerm, out var itemIdsAdded);

        // Exclude components already added via base rows, otherwise those already added via found IO items
        HashSet<int> exceptParameterIds = itemIdsAdded.Count > 0
            ? itemIdsAdded
            : ioItemsFound.Select(ioItem => ioItem.ParameterId).ToHashSet();
        
        if (exceptParameterIds.Count > 0)
        {
            AddFoundComponentsExcept(results, menuItem, frame, searchTerm, exceptParameterIds);
        }
        else
        {
            AddMatchedComponents(results, menuItem, frame, searchTerm);
        }

        return results;
    }

    private static void AddFoundGroups(List<SearchResult> results, MenuItem menuItem, Frame frame, string searchTerm)
    {
        results.AddRange(frame.FindAllElements<GroupBox>(groupBox => groupBox.Name?.Contains(searchTerm, StringComparison.OrdinalIgnoreCase) ?? false).Select(groupbox => new SearchResult
        {
            Description = groupbox.Description,
            ItemType = "GroupBox",
            LocalizationKey = groupbox.LocalizationKey,
            Name = groupbox.Name,
            Tooltip = groupbox.Tooltip,
            SearchPath = GenerateSearchPath(menuItem, frame)
        }));
    }

    private static void AddFoundIoItems(List<SearchResult> results, IEnumerable<IoItem> ioItems, MenuItem menuItem, Frame frame)
    {
        results.AddRange(ioItems.Select(ioItem => new SearchResult
        {
            Description = string.IsNullOrEmpty(ioItem.Description) ? ioItem.Name : ioItem.Description,
            ItemType = "Parameter",
            LocalizationKey = ioItem.LocalizationKey,
            Name = string.IsNullOrEmpty(ioItem.Name) ? ioItem.Description : ioItem.Name,
            Tooltip = ioItem.Description,
            SearchPath = GenerateSearchPath(menuItem, frame, ioItem.IoId)
        }));
    }

    /// <summary>
    /// Adds found components located in base rows
    /// </summary>
    private static void AddFoundBaseRows(List<SearchResult> results, MenuItem menuItem, Frame frame, string searchTerm, out HashSet<int> itemIdsAdded)
    {
        // The out set is assigned first so callers get an empty set, never an unassigned one, on
        // the early-return paths.
        itemIdsAdded = [];
        
        // Only the first generic table found in the frame is searched; any further tables are not
        // searched on this path.
        GenericTable? genericTable = frame.FindAllElements<GenericTable>().FirstOrDefault();
        
        if (genericTable == null)
        {
            return;
        }
        
        // Rows are kept only when at least one of their components matches, so every row in the
        // loop below has at least one component.
        RowBase[] rowBases = genericTable.FindAllElements<RowBase>(row => row.Components.Any(component => MatchesSearch(component, searchTerm))).ToArray();

        if (rowBases.Length == 0)
        {
            return;
        }
        
        HashSet<int> loopIdsAdded = []; // Keeps track of all component ids for elements added in this loop
        List<SearchResult> loopResults = [];

        foreach (RowBase row in rowBases)
        {
            // Find the component with a LocalizationKey that is neither empty nor all digits as the "main" component for display as description for all results added, the taken description is the first description
            // If no such component exists, the first component of the row is used instead
            Component primaryComponent = row.Components.FirstOrDefault(c => !StringHelpers.IsAllDigitsOrEmpty(c.LocalizationKey)) ?? row.Components.First();
            
            // One result is built per matching component, but each result displays the row's
            // primary component. Only the tooltip comes from the component that matched.
            foreach (Component component in row.Components.Where(c => MatchesSearch(c, searchTerm)))
            {
                foreach (Component rowComponent in row.Components)
                {
                    // A positive SwitchId takes precedence over ParameterId. Every component of
                    // the row is recorded, not just the matching one, so the whole row is excluded
                    // from the later component pass.
                    var parameterId = rowComponent.SwitchId > 0 ? rowComponent.SwitchId : rowComponent.ParameterId;
                    loopIdsAdded.Add(parameterId);
                }

                SearchResult newSearchResult = new()
                {
                    Description = primaryComponent.Description,
                    ItemType = "Parameter",
                    LocalizationKey = primaryComponent.LocalizationKey,
                    Name = string.IsNullOrEmpty(primaryComponent.Name) ? primaryComponent.Label : primaryComponent.Name,
                    Tooltip = component.Tooltip,
                    SearchPath = GenerateSearchPath(menuItem, frame, primaryComponent.Index)
                };

                loopResults.Add(newSearchResult);
            }
        }
        
        // Results are de-duplicated by Name, keeping the first. For example, a row with two
        // matching components yields two results with the same primary Name; only the first is
        // kept, along with its tooltip. Different rows whose primary components share a Name also
        // collapse into one result.
        var uniqueLoopSearchResults = loopResults
            .GroupBy(r => r.Name)
            .Select(g => g.First())
            .ToArray();
        
        // The ids are published only after the loop; a frame whose table had no matching rows
        // reports an empty set.
        itemIdsAdded = loopIdsAdded;
        results.AddRange(uniqueLoopSearchResults);
    }

    /// <summary>
    /// Determine if an IoItem matches the search
    /// </summary>
    private static bool MatchesIoSearch(IoItem ioItem, string searchTerm)
    {
        return MatchesIoSearchTem(ioItem, searchTerm);
    }
    
    private static void AddFoundComponentsExcept(List<SearchResult> results, MenuItem menuItem, Frame frame, string searchTerm, HashSet<int> exceptParameterIds)
    {
        Component[] components = frame.FindAllElements<Component>(component =>
        {
            // Here ParameterId takes precedence and SwitchId is the fallback. Components with
            // neither id positive are never returned on this path, unlike in AddMatchedComponents.
            int parameterId = component.ParameterId > 0 ? component.ParameterId : component.SwitchId;
            return parameterId > 0 && !exceptParameterIds.Contains(parameterId) && MatchesSearch(component, searchTerm);
        }).ToArray();

        if (components.Length == 0)
        {
            return;
        }
        
        results.AddRange(components.Select(component => new SearchResult
        {
            Description = component.Description,
            ItemType = "Parameter",
            LocalizationKey = component.LocalizationKey,
            Name = string.IsNullOrEmpty(component.Name) ? component.Label : component.Name,
            Tooltip = component.Tooltip,
            SearchPath = GenerateSearchPath(menuItem, frame, component.Index)
        }));
    }

    private static void AddMatchedComponents(List<SearchResult> results, MenuItem menuItem, Frame frame, string searchTerm)
    {
        // Used when nothing is to be excluded, so every matching component in the frame is
        // returned, including those without positive ids.
        Component[] components = frame.FindAllElements<Component>(component => MatchesSearch(component, searchTerm)).ToArray();

        if (components.Length == 0)
        {
            return;
        }
        
        results.AddRange(components.Select(component => new SearchResult
        {
            Description = component.Description,
            ItemType = "Parameter",
            LocalizationKey = component.LocalizationKey,
            Name = string.IsNullOrEmpty(component.Name) ? component.Label : component.Name,
            Tooltip = component.Tooltip,
            SearchPath = GenerateSearchPath(menuItem, frame, component.Index)
        }));
    }
    
    private static bool MatchesIoSearchTem(IoItem ioItem, string searchTerm)
    {
        // An IO item matches on a case-insensitive substring of Name or Description; null fields
        // count as no match.
        if (ioItem.Name?.Contains(searchTerm, StringComparison.OrdinalIgnoreCase) ?? false)
        {
            return true;
        }

        if (ioItem.Description?.Contains(searchTerm, StringComparison.OrdinalIgnoreCase) ?? false)
        {
            return true;
        }

        // The id check needs the whole term to equal the number's text. For example, "42" matches
        // ParameterId 42, but "4" does not.
        if (searchTerm.Equals(ioItem.ParameterId.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return false;
    }
    
    private static bool MatchesSearch(Component component, string searchTerm)
    {
        return MatchesSearchTem(component, searchTerm);
    }
    
    private static bool MatchesSearchTem(Component component, string searchTerm)
    {
        // A component matches on a substring of Label or Tooltip; Name and Description are not
        // searched as text.
        if (component.Label?.Contains(searchTerm, StringComparison.OrdinalIgnoreCase) ?? false)
        {
            return true;
        }

        if (component.Tooltip?.Contains(searchTerm, StringComparison.OrdinalIgnoreCase) ?? false)
        {
            return true;
        }

        // An exact ParameterId match counts only if the component has a Name, Description, Tooltip
        // or ListName. Otherwise a warning is logged and the component is treated as a non-match.
        if (searchTerm.Equals(component.ParameterId.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            bool hasIdentifyingInformation = component.Name !=  null || component.Description != null || component.Tooltip != null || component.ListName != null;

            if (!hasIdentifyingInformation)
            {
                Log.LogWarning("Skipping component with ParameterId {ParameterId} due invalid identifying information (name and other identifiers not specified).", component.ParameterId);
            }
        
            return hasIdentifyingInformation;
        }

        return false;
    }
    
    /// <summary>
    /// The path is marked nested when the frame has an accordion or IO container name.
    /// componentIndex stays null for frame and group-box hits and is set for parameter hits.
    /// </summary>
    private static SearchPath GenerateSearchPath(MenuItem menuItem, Frame frame, int? componentIndex = null)
    {
        return new SearchPath
        {
            MenuItem = new PathItem
            {
                Index = menuItem.Index,
                Name = menuItem.Name,
                LocalizationKey = menuItem.LocalizationKey
            },
            Frame = new PathItem
            {
                Index = frame.Index,
                Name = frame.Name,
                LocalizationKey = frame.LocalizationKey
            },
            IsNested = frame.AccordionName != null || frame.IoContainerName != null,
            ComponentIndex = componentIndex
        };
    }
}

/// <summary>
/// Equality comparer to ensure the same component is not seen twice in the result
/// </summary>
class SearchResultEqualityComparer : IEqualityComparer<SearchResult>
{
    public static readonly SearchResultEqualityComparer Instance = new();
    
    public bool Equals(SearchResult? searchResult1, SearchResult? searchResult2)
    {
        // Results with null paths or keys compare equal when the other result has the same nulls;
        // two frame-level hits in one frame with the same localization key count as one.
        return searchResult1?.SearchPath?.MenuItem?.Index == searchResult2?.SearchPath?.MenuItem?.Index
               && searchResult1?.SearchPath?.Frame?.Index == searchResult2?.SearchPath?.Frame?.Index
               && searchResult1?.LocalizationKey == searchResult2?.LocalizationKey;
    }

    public int GetHashCode([DisallowNull] SearchResult searchResult)
    {
        // The hash uses the same three fields as Equals, so equal results always land in the same
        // bucket.
        return HashCode.Combine(searchResult?.SearchPath?.MenuItem?.Index, searchResult?.SearchPath?.Frame?.Index, searchResult?.LocalizationKey);
    }
}
