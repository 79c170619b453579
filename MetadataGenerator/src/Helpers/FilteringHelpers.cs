/*
 * Normalizes and merges the Filter lists attached to Components. MergeByComponentFilters squeezes
 * every filter, regroups the components so that equal parameter identities sit next to each other,
 * and folds each later duplicate into the first component of its run. The folded filters are
 * rewritten as overrides relative to the first component's own attributes. Each survivor's filters
 * are then sorted by software version and hardware list, and adjacent filters are merged once
 * more. Both the list and the components in it are changed in place.
 */
using System.Diagnostics.CodeAnalysis;
using Configurator.Shared.Web.Extensions;
using MetadataGenerator.Extensions;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Filtering;
using MetadataGenerator.Models.Hardware;

namespace MetadataGenerator.Helpers;

public static class FilteringHelpers
{
    public static Filter CreateFilterWithAttributes([NotNull] Component component)
    {
        ArgumentNullException.ThrowIfNull(component);

        // CanItem reuses the IOItem filter. Any component type without an arm throws instead of
        // returning a default filter.
        return component switch
        {
            Collection collection       => CollectionFilter.CreateWithAttributes(collection),
            List list                   => ListFilter.CreateWithAttributes(list),
            NumberInput numberInput     => NumberInputFilter.CreateWithAttributes(numberInput),
            TextBox textBox             => TextBoxFilter.CreateWithAttributes(textBox),
            IOItem ioItem               => IOItemFilter.CreateWithAttributes(ioItem),
            CanItem canItem             => IOItemFilter.CreateWithAttributes(canItem),
            _                           => throw new NotImplementedException("Filter is not implemented for " + component.GetType().Name + " component.")
        };
    }

    public static void MergeByComponentFilters([NotNull] List<Component> components)
    {
        ArgumentNullException.ThrowIfNull(components);

        if (components.Count == 0)
        {
            return;
        }

        // A single component has nothing to merge with, so only its own filter list is squeezed
        // and collapsed.
        if (components.Count == 1)
        {
            components[0] = MergeComponentFilters(components[0]);
            return;
        }

        components.ApplyForAll(SqueezeFilters);

        var sourceComponentsCount = components.Count;

        // GroupBy keeps groups in order of first appearance and keeps source order within each
        // group, so identities A, B, A become A, A, B. Components whose identity is null are
        // dropped here.
        var groupedComponents = GroupComponentsByIdentity(components).ToArray();

        // A shorter grouped sequence means some components had a null identity; the message names
        // their types rather than losing them silently.
        if (groupedComponents.Length != sourceComponentsCount)
        {
            var unhandledComponentTypesNames = string.Join(", ", components.Except(groupedComponents)
                .Select(component => component.GetType()).Distinct().Select(type => type.Name));
            var withAdditionalInformation    = $"Unhandled component types: {unhandledComponentTypesNames}.";
            throw new InvalidOperationException($"There were {sourceComponentsCount} components before grouping, {groupedComponents.Length} left after grouping. {withAdditionalInformation}");
        }

        components.Clear();
        components.AddRange(groupedComponents);

        // Because equal identities are now adjacent, one pass that compares with the previous
        // identity is enough. Identities A1, A2, B end up as [A1 carrying A2's filters, B].
        var mergedComponents = new List<Component> {components[0]};
        var identity         = components[0].GetParameterIdentity();

        for (var i = 1; i < components.Count; i++)
        {
            var currentComponent            = components[i];
            var currentComponentIdentity    = currentComponent.GetParameterIdentity();
            if (!currentComponentIdentity.Equals(identity))
            {
                mergedComponents.Add(currentComponent);
                identity = currentComponentIdentity;
                continue;
            }
            if (!MergeComponentFilters(mergedComponents[^1], currentComponent))
            {
                throw new InvalidOperationException("Parameters identities should be same here.");
            }
        }

        components.Clear();
        // Merging in the pairwise step only compares with the current last filter, and the list is
        // re-sorted afterwards. This last pass collapses neighbours that only became adjacent
        // after sorting.
        components.AddRange(mergedComponents.Select(MergeComponentFilters));
    }

    /// <summary>
    /// Folds each filter into the running result with MergeFilterToLast, so only consecutive
    /// compatible filters combine. The same instance is returned after its list is replaced.
    /// </summary>
    public static Component MergeComponentFilters([NotNull] Component component)
    {
        ArgumentNullException.ThrowIfNull(component);

        SqueezeFilters(component);

        if (component.Filters is {Count: > 1})
        {
            var mergedFilters =  new List<Filter> { component.Filters[0] };

            component.Filters.Skip(1).ApplyForAll(filter => MergeFilterToLast(mergedFilters, filter));

            component.Filters = mergedFilters;
        }

        return component;
    }

    /// <summary>
    /// Returns false when identities differ and leaves component1 unchanged. Otherwise component2's
    /// filters, rewritten as overrides, are appended to component1's list, and the list is
    /// re-sorted.
    /// </summary>
    internal static bool MergeComponentFilters([NotNull] Component component1, [NotNull] Component component2)
    {
        ArgumentNullException.ThrowIfNull(component1);
        ArgumentNullException.ThrowIfNull(component1.GetParameterIdentity());
        ArgumentNullException.ThrowIfNull(component2);
        ArgumentNullException.ThrowIfNull(component2.GetParameterIdentity());

        if (!component1.GetParameterIdentity().Equals(component2.GetParameterIdentity()))
        {
            return false;
        }

        component1.Filters ??= [];

        if (component2.Filters is {Count: > 0})
        {
            foreach (var overriddenFilter in GetFiltersWithOverrides(component1, component2))
            {
                MergeFilterToLast(component1.Filters, overriddenFilter);
            }
        }

        var filters = component1.Filters.ToArray();
        component1.Filters.Clear();
        // An empty MinSoftwareVersion sorts as version "1.0". The Version constructor throws on a
        // string it cannot parse. Ties are ordered by the raw HwVersions string.
        component1.Filters.AddRange(filters.OrderBy(filter => new Version(string.IsNullOrEmpty(filter.MinSoftwareVersion) ? "1.0" : filter.MinSoftwareVersion)).ThenBy(filter => filter.HwVersions));
        return true;
    }

    [return: NotNull]
    internal static IEnumerable<Filter> GetFiltersWithOverrides([NotNull] Component component1, [NotNull] Component component2)
    {
        ArgumentNullException.ThrowIfNull(component1);
        var component1ParameterIdentity = component1.GetParameterIdentity();
        ArgumentNullException.ThrowIfNull(component1ParameterIdentity);

        ArgumentNullException.ThrowIfNull(component2);
        var component2ParameterIdentity = component2.GetParameterIdentity();
        ArgumentNullException.ThrowIfNull(component2ParameterIdentity);

        if (!component1ParameterIdentity.Equals(component2ParameterIdentity))
        {
            throw new ArgumentException("Parameter identities of both components must be equal.", nameof(component2));
        }

        if (component2.Filters == null)
        {
            yield break;
        }
        if (component2.Filters.Count == 0)
        {
            yield break;
        }

        var existingComponentFilter         = CreateFilterWithAttributes(component1);
        var otherComponentFilter            = CreateFilterWithAttributes(component2);
        // The attribute difference between the two components is the base. Each of component2's
        // filters is then diffed against it, and each result keeps that filter's own software
        // version and hardware list.
        var existingToOtherComponentDiffs   = existingComponentFilter.GetOverridesDifference(otherComponentFilter);

        foreach (var filter in component2.Filters)
        {
            var component2FilterDiffs = existingToOtherComponentDiffs.GetOverridesDifference(filter);

            component2FilterDiffs.MinSoftwareVersion    = filter.MinSoftwareVersion;
            component2FilterDiffs.HwVersions            = filter.HwVersions;

            yield return component2FilterDiffs;
        }
    }

    /// <summary>
    /// Only the last filter is ever compared, so callers must add filters in sorted order for
    /// merging to find all matches. A filter equal to the last is dropped. One with the same
    /// version and the same overrides only widens the last filter's hardware list, and anything
    /// else is appended.
    /// </summary>
    internal static void MergeFilterToLast([NotNull] List<Filter> filters, [NotNull] Filter filter)
    {
        ArgumentNullException.ThrowIfNull(filters);
        ArgumentNullException.ThrowIfNull(filter);

        if (filters.Count > 0)
        {
            var lastFilter = filters[^1];

            if (lastFilter.MinSoftwareVersion == filter.MinSoftwareVersion)
            {
                if (lastFilter.Equals(filter))
                {
                    return;
                }
                if (lastFilter.AreOverridesEqual(filter))
                {
                    // An empty hardware list is unrestricted, so it covers the other list.
                    if (string.IsNullOrWhiteSpace(lastFilter.HwVersions))
                    {
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(filter.HwVersions))
                    {
                        // The incoming filter is unrestricted, so the last filter is widened to
                        // match it.
                        lastFilter.HwVersions = filter.HwVersions;
                        return;
                    }
                    HwVersionParser.TryParse(lastFilter.HwVersions, out var hwVersions1);
                    HwVersionParser.TryParse(filter.HwVersions, out var hwVersions2);

                    // The union of both parsed hardware lists replaces the last filter's list, so
                    // one filter covers both sets of hardware.
                    var hwVersionsMerged = HwVersionParser.Merge(hwVersions1.ConcatSafe(hwVersions2).ToArray());

                    lastFilter.HwVersions = hwVersionsMerged;
                    return;
                }
            }
        }

        filters.Add(filter);
    }

    internal static IEnumerable<Component> GroupComponentsByIdentity([NotNull] IEnumerable<Component> components)
    {
        // Components with a null identity are filtered out and missing from the result.
        return components.GroupBy(component => component.GetParameterIdentity()).Where(group => group.Key is not null).SelectMany(group => group);
    }

    private static void SqueezeFilters([NotNull] this Component component)
    {
        ArgumentNullException.ThrowIfNull(component);
        var filters = component.Filters;

        if (filters != null)
        {
            for (var filterIndex = 0; filterIndex < filters.Count; filterIndex++)
            {
                // Squeeze returns a filter that replaces the old one in the same list slot.
                filters[filterIndex] = filters[filterIndex].Squeeze();
            }
        }
    }
}
