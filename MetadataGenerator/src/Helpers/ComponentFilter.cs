using Configurator.Base;
using EnsureThat;
using Microsoft.Extensions.Logging;
using MetadataGenerator.Extensions;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.BaseExtension;
using MetadataGenerator.Models.Extensions;
using MetadataGenerator.SpecExp;

namespace MetadataGenerator.Helpers;

/// <summary>
/// Provides filtering and hardware injection helpers for metadata software and component trees.
/// This is the central component-manipulation layer of the generation pipeline: it applies hardware
/// addenda to software lists (add/remove/replace), resolves "component for" overrides, evaluates
/// software/hardware filters, injects custom IO items and spec-driven data.
/// </summary>
public static class ComponentFilter
{
    /// <summary>
    /// Returns <c>true</c> when any of the given hardware addenda can be applied to the specified
    /// hardware version, accounting for expanded version lists.
    /// </summary>
    /// <param name="hardwares">The hardware addenda of a given software version.</param>
    /// <param name="hardwareVersion">The hardware (or hardware-family) version to check.</param>
    public static bool HardwareExistsInHardwareVersions(List<Hardware> hardwares, string hardwareVersion)
    {
        // EN: No hardware addenda means nothing extends this software version for this hardware.
        if (hardwares == null)
            return false;

        // EN: Consider a hardware addendum applicable when the target version appears in its (expanded) version list.
        foreach (Hardware hardware in hardwares)
        {
            List<string> expandedHardWareVersions = hardware.Version.ExpandHwVersions();

            if (expandedHardWareVersions.Contains(hardwareVersion))
                return true;
        }

        // EN: No addendum targets this hardware version.
        return false;
    }

    /// <summary>
    /// Resolves the full list of software entries that make up the document content up to a given
    /// software version, ordered from the earliest to the requested one.
    /// </summary>
    /// <param name="document">The parsed metadata document.</param>
    /// <param name="softwareVersion">The software version to resolve, or <c>null</c> for the latest entry.</param>
    /// <returns>The chain of software entries (root entry first) that contribute to the document.</returns>
    /// <exception cref="KeyNotFoundException">Thrown when the requested software version is not present in the document.</exception>
    public static List<Software> FilterSoftwares(BaseExtensions document, Version softwareVersion)
    {
        EnsureArg6.IsNotNull(document);

        // EN: Resolve the concrete software entry for the requested version (or the latest one when not specified).
        Software currentSoftware = GetCurrentSoftware(document, softwareVersion);
        if (currentSoftware == null)
        {
            Log.LogError("Software version {SoftwareVersion} not found", softwareVersion);

            throw new KeyNotFoundException($"Software version {softwareVersion} not found");
        }

        List<Software> result = new List<Software>();

        //EN: Wander from current to the earliest version of software (e.g. 1.1.0.0 <- 1.1.16.0) and add each entry to the result list.
        do
        {
            result.Add(currentSoftware);

            // Follows the DiffFor link back to the entry it is a diff of. The loop ends when no
            // entry has that version, so the root entry is the one whose DiffFor matches nothing.
            currentSoftware = document.Softwares.Find(entry =>
                entry.Version.Equals(currentSoftware.DiffFor ?? "", StringComparison.InvariantCulture));
        }
        while (currentSoftware != null);

        // EN: Reverse the resulting list so the root (earliest) software version comes first and the requested one last.
        result.Reverse();

        return result;
    }

    /// <summary>
    /// Extends the software-for-hardware addenda with hardware that the current hardware is built on,
    /// so the extending hardware also receives the software addenda designed for the base hardware.
    /// </summary>
    /// <param name="softwares">The list of software entries to update (mutated in place).</param>
    /// <param name="hardwareVersion">The hardware version the softwares are being filtered for.</param>
    public static void UpdateSoftwaresForExtendedHardware(List<Software> softwares, string hardwareVersion)
    {
        if (softwares == null)
            return;

        // EN: Normalize the hardware version, keeping a hierarchy of the current and increasingly base (extended) hardware versions.
        hardwareVersion = hardwareVersion.ToUpper();
        List<string> hardwareHierarchy = new List<string> { hardwareVersion };

        // Walks from the latest entry back to the earliest. A base hardware found through Extends
        // at entry i stays in the hierarchy for all earlier entries, so older addenda written for
        // the base also reach the requested hardware.
        for (int i = softwares.Count - 1; i >= 0; i--)
        {
            // The hierarchy is compared with the raw Version string, not its expanded list. The
            // Extends target must therefore match a Version exactly for the chain to continue.
            Hardware extendedHardware = softwares[i].Hardwares.FirstOrDefault(hardware =>
                hardwareHierarchy.Contains(hardware.Version) &&
                !string.IsNullOrWhiteSpace(hardware.Extends));

            if (extendedHardware != null)
            {
                hardwareHierarchy.Add(extendedHardware.Extends);
            }

            // Count of 1 means only the requested hardware is known so far, and its own addenda
            // already match it. Rewriting is only needed once a base hardware has joined the
            // hierarchy.
            if (hardwareHierarchy.Count != 1)
            {
                // EN: For each hardware tag of the current software, add the low-level hardware version when one of its (expanded) versions is part of the hierarchy.
                foreach (Hardware hardware in softwares[i].Hardwares)
                {
                    if (hardware.Version.ExpandHwVersions().Intersect(hardwareHierarchy).Any())
                    {
                        // Appends the requested (upper-cased) version as one more comma-separated
                        // entry. The later ExpandHwVersions().Contains checks in
                        // UpdateSoftwaresForHardware then select this base-hardware addendum too.
                        // This mutates the shared Hardware objects.
                        hardware.Version += $",{hardwareVersion}";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies software-for-hardware addenda (add/remove/replace items and spec overrides) to the
    /// software entries matched by the requested hardware version.
    /// </summary>
    /// <param name="softwares">The ordered list of software entries to apply addenda to.</param>
    /// <param name="hardwareVersion">The hardware version the softwares are being filtered for.</param>
    /// <param name="specDoc">The optional spec document used to inject spec-driven components.</param>
    public static void UpdateSoftwaresForHardware(List<Software> softwares, string hardwareVersion, Spec2 specDoc)
    {
        if (softwares == null)
            return;

        hardwareVersion = hardwareVersion.ToUpper();

        // EN: Apply the remove/add/modify addenda defined for the requested hardware (or its family) to every software entry.
        foreach (Software software in softwares)
        {
            // Addenda are applied in list order (remove, then add, then replace), and each
            // software entry only receives addenda that name the requested version.
            foreach (Hardware hardware in software.Hardwares.Where(h => h.Version.ExpandHwVersions().Contains(hardwareVersion)))
            {
                InsertRemoveItems(software, hardware.Remove);
                InsertAddItems(software, hardware.Add);
                InsertModifyItems(software, hardware.Replace);
            }

            // EN: Clear the hardware addenda once they have been consumed for this hardware version.
            software.Hardwares.Clear();
        }

        // EN: Inject spec-driven (remove/add) components into the latest software entry when a spec document is provided.
        if (specDoc != null)
        {
            // Spec changes go only into the last (requested) entry, after all hardware addenda, so
            // its removes and adds are layered on top.
            UpdateWithSpec(softwares.LastOrDefault(), hardwareVersion, specDoc);
        }
    }

    /// <summary>
    /// Materializes "Add items" placeholders: resolves the deferred add-items into concrete items,
    /// distributes them into the components tree (replacing placeholders inside view configurations
    /// and inside the added items) and removes the inserted add entries from the software entries.
    /// </summary>
    /// <param name="components">The root component list to patch placeholders in.</param>
    /// <param name="softwares">The ordered list of software entries containing the add-item placeholders.</param>
    public static void ReplaceSoftwarePlaceholdersWithItems(List<Component> components, List<Software> softwares)
    {
        if (softwares == null)
            return;

        // EN: Resolve the deferred add items, cancelling those removed by later software entries.
        List<Item> itemsForAdding = CalculateItemsForAdding(softwares);

        // EN: Materialize the add items into the placeholders nested in the view configurations.
        List<string> guidListToRemove = InsertItemsToViewConfigurationPlaceholders(components, itemsForAdding);

        // EN: For each software entry, materialize nested add items (hardware-level addenda) into their placeholders and remove them from the software add section.
        foreach (Software software in softwares)
        {
            // Hardwares and Add may be null here, and both are treated as empty.
            foreach (Hardware hardware in software.Hardwares ?? Enumerable.Empty<Hardware>())
            {
                foreach (Item item in hardware.Add?.Items ?? Enumerable.Empty<Item>())
                {
                    List<string> guids = InsertItemsToItsPlaceholders(item.Components, itemsForAdding);
                    guidListToRemove.AddRange(guids);
                }
            }

            foreach (Item item in software.Add?.Items ?? Enumerable.Empty<Item>())
            {
                List<string> guids = InsertItemsToItsPlaceholders(item.Components, itemsForAdding);
                guidListToRemove.AddRange(guids);
            }
        }

        // EN: Prevent duplicate insertion by removing the pushed add items (matched by their original guids) from the software add sections.
        foreach (AddItems software in softwares.Select(software => software.Add))
        {
            // Every item with a consumed guid is removed, including duplicates from earlier
            // entries. This keeps the same item from also being added at its original position.
            software?.Items.RemoveAll(i => guidListToRemove.Contains(i.Guid));
        }
    }

    /// <summary>
    /// Removes the IO items whose custom IO item name is not referenced by any CustomIoTable
    /// in the component tree.
    /// </summary>
    /// <param name="components">The root component list to clean up (mutated in place).</param>
    public static void RemoveNotMatchingCustomIoItems(List<Component> components)
    {
        List<string> customIoNames = GetCustomIoNames(components);
        Log.LogDebug("CustomIoNames count: {CustomIoNamesCount}", customIoNames.Count);
        Log.LogDebug("CustomIoNames: {CustomIoNames}", string.Join("; ", customIoNames));

        RemoveCustomIos(components, customIoNames);
    }

    private static Software GetCurrentSoftware(BaseExtensions document, Version softwareVersion)
    {
        EnsureArg6.IsNotNull(document);

        // EN: When no version was requested, use the latest software entry.
        if (softwareVersion == null)
        {
            return GetLastSoftware(document);
        }

        // EN: Prefer the exact request; otherwise fall back to the first software entry (descending) that is less than or equal to the requested version.
        Software current = document.Softwares.Find(s => s.Version.ToVersion() == softwareVersion);
        if (current == null)
        {
            current = document.Softwares.OrderByDescending(s => s.Version.ToVersion())
                .FirstOrDefault(s => s.Version.ToVersion() <= softwareVersion);

            // A null result makes FilterSoftwares log and throw KeyNotFoundException.
            if (current == null)
            {
                Log.LogWarning("Software {SoftwareVersion} not found, no matching last supported version found",
                    softwareVersion);
            }
            else
            {
                Log.LogWarning(
                    "Software {SoftwareVersion} not found, returning last supported version: {LatestSoftwareVersion}",
                    softwareVersion, current.Version);
            }
        }

        return current;
    }

    private static Software GetLastSoftware(BaseExtensions document)
    {
        IReadOnlyList<Software> softwares = document.Softwares;

        // The document order decides what "latest" means, not the version number. An empty
        // Softwares list throws here.
        return softwares[^1];
    }

    private static void UpdateWithSpec(Software software, string hardwareVersion, Spec2 spec)
    {
        // Version.Parse throws when either version string is not in a.b[.c[.d]] form.
        Version minSoftwareVersion = Version.Parse(spec.MinSoftwareVersion);
        Version currentSoftwareVersion = Version.Parse(software.Version);

        // EN: Skip spec-driven injection for software versions lower than the spec minimum.
        if (currentSoftwareVersion < minSoftwareVersion)
        {
            Log.LogInformation(
                "Current software version {SoftwareVersion} is less than minimum software version ({SpecMinSoftwareVersion}) for spec id: {SpecId}",
                currentSoftwareVersion, minSoftwareVersion, spec.Id);

            return;
        }

        // EN: Inject the removable items defined by the spec into the software remove section.
        if (spec.Remove?.RemovableItems?.Count > 0)
        {
            // The remove section is created lazily. Entries without one still accept spec
            // removals.
            software.Remove ??= new RemoveItems();
            software.Remove.Items ??= new List<Item>();

            software.Remove.Items.AddRange(spec.Remove.GetAs<Item>());
        }

        // EN: Inject the addable items defined by the spec, filtered by the software and hardware versions.
        AddSpecItems(software, spec.Add, currentSoftwareVersion, hardwareVersion);
    }

    private static void AddSpecItems(Software software, AddComponents addComponents, Version currentSoftwareVersion, string hwVersion)
    {
        // A null or empty add section leaves the software's Add untouched, so no empty AddItems is
        // created.
        if (addComponents?.Components == null || !addComponents.Components.Any())
            return;

        software.Add ??= new AddItems();
        software.Add.Items ??= new List<Item>();

        AddItems(software.Add, addComponents, currentSoftwareVersion, hwVersion);
    }

    private static void AddItems(RemoveItems baseItems, IWithComponentsList componentsToAdd, Version currentSoftwareVersion, string hwVersion)
    {
        foreach (var componentToAdd in componentsToAdd.Components)
        {
            if (!componentToAdd.SatisfiesFilter(currentSoftwareVersion, hwVersion))
                continue;

            // The copy is what gets overridden and stored. The entry in the spec's own component
            // list is not replaced.
            AddComponent(baseItems, componentToAdd.ShallowCopy(), currentSoftwareVersion, hwVersion);
        }
    }

    private static void AddComponent(RemoveItems baseItems, Component componentToAdd, Version currentSoftwareVersion, string hwVersion)
    {
        // The resolved override may be a different component. The new item therefore takes its
        // guid from the result, not from the spec component.
        componentToAdd = componentToAdd.ResolveComponentOverride(currentSoftwareVersion, hwVersion);

        baseItems.Items.Add(new Item
        {
            Guid = componentToAdd.Guid,
            Components = new List<Component> { componentToAdd }
        });
    }

    private static void InsertRemoveItems(Software software, RemoveItems removeItems)
    {
        if (removeItems == null) return;
        // A null or empty Items list is ignored, so no empty Remove section is created.
        if ((removeItems.Items?.Count ?? 0) == 0) return;

        software.Remove ??= new RemoveItems();
        software.Remove.Items ??= new List<Item>();

        software.Remove.Items.AddRange(removeItems.Items);
    }

    private static void InsertAddItems(Software software, AddItems addItems)
    {
        if (addItems == null) return;
        if ((addItems.Items?.Count ?? 0) == 0) return;

        software.Add ??= new AddItems();
        software.Add.Items ??= new List<Item>();

        software.Add.Items.AddRange(addItems.Items);
    }

    private static void InsertModifyItems(Software software, ReplaceItems replaceItems)
    {
        if (replaceItems == null) return;
        if ((replaceItems.Items?.Count ?? 0) == 0) return;

        // Unlike Remove and Add, Items is only initialized here together with a new ReplaceItems.
        software.Replace ??= new ReplaceItems { Items = new List<Item>() };

        software.Replace.Items.AddRange(replaceItems.Items);
    }

    private static List<string> InsertItemsToItsPlaceholders(List<Component> components, List<Item> itemsToInsert)
    {
        List<string> guidListToRemove = new List<string>();

        for (var i = 0; i < components.Count; i++)
        {
            // EN: Recursively materialize add items inside nested component containers first.
            if (components[i] is IComponentContainer container)
            {
                // Nested containers are handled before the current component is checked as a
                // placeholder, on a copy of their children that is then put back.
                List<Component> children = container.GetAllComponents().ToList();
                List<string> guidsToRemove = InsertItemsToItsPlaceholders(children, itemsToInsert);
                PutChildrenBack(container, children);
                guidListToRemove.AddRange(guidsToRemove);
            }

            // EN: Replace placeholders with the concrete item (placed in a NestedComponent wrapper) whose guid matches the placeholder guid.
            if (components[i] is Placeholder)
            {
                // LastOrDefault makes the latest software entry win when several adds share a
                // guid.
                var itemForAdding = itemsToInsert.LastOrDefault(x => x.Guid == components[i].Guid);
                if (itemForAdding != null)
                {
                    guidListToRemove.Add(itemForAdding.Guid);
                    // The placeholder is swapped in the list that was passed in. For containers,
                    // that list is a copy of GetAllComponents() that the caller puts back.
                    components[i] = new NestedComponent { Components = itemForAdding.Components };
                }
            }
        }

        return guidListToRemove;
    }

    private static List<string> InsertItemsToViewConfigurationPlaceholders(IEnumerable<Component> components, List<Item> itemsToInsert)
    {
        IEnumerable<ViewConfiguration> viewConfigurations = components.OfType<ViewConfiguration>();
        var guidListToRemove = new List<string>();

        foreach (var viewConfiguration in viewConfigurations)
        {
            foreach (Component component in viewConfiguration.GetAllComponents())
            {
                if (component is IComponentContainer container)
                {
                    // Only containers directly inside a view configuration are searched. Top-level
                    // components that are not view configurations are skipped here.
                    List<Component> children = container.GetAllComponents().ToList();
                    guidListToRemove.AddRange(InsertItemsToItsPlaceholders(children, itemsToInsert));
                    PutChildrenBack(container, children);
                }
            }
        }

        return guidListToRemove;
    }

    private static List<Item> CalculateItemsForAdding(List<Software> softwares)
    {
        List<Item> itemsForAdding = new List<Item>();

        foreach (Software software in softwares)
        {
            foreach (Item addItem in software.Add?.Items ?? Enumerable.Empty<Item>())
            {
                itemsForAdding.Add(addItem);
            }

            foreach (var removeItem in software.Remove?.Items ?? Enumerable.Empty<Item>())
            {
                // An earlier add with the same guid is cancelled. Because the entry's own adds are
                // collected before its removes, an add and a remove in the same entry cancel each
                // other. Only the first match is removed, so a guid added twice survives one
                // remove.
                Item itemToCancel = itemsForAdding.FirstOrDefault(x => x.Guid == removeItem.Guid);

                if (itemToCancel != null)
                    itemsForAdding.Remove(itemToCancel);
            }
        }

        return itemsForAdding;
    }

    private static void RemoveCustomIos(List<Component> components, List<string> IoNames)
    {
        // IO items with no custom name are always kept. Only named ones that no CustomIoTable
        // references are removed.
        components.RemoveAll(c => c is IOItem { CustomIoItemName: var name } && !string.IsNullOrEmpty(name) && !IoNames.Contains(name));

        foreach (Component component in components)
        {
            if (component is IComponentContainer container)
            {
                // Recursion runs on a copy of each container's children that is then put back.
                List<Component> children = container.GetAllComponents().ToList();
                RemoveCustomIos(children, IoNames);
                PutChildrenBack(container, children);
            }
        }
    }

    /// <summary>
    /// Puts a changed copy of a container's children in place of its children, in the copy's order,
    /// so that swaps and removals made in the copy reach the container.
    /// </summary>
    private static void PutChildrenBack(IComponentContainer container, List<Component> children)
    {
        container.RemoveComponents(_ => true);
        container.AddComponents(children);
    }

    private static List<string> GetCustomIoNames(List<Component> components)
    {
        List<string> customIoNames = new List<string>();

        foreach (Component component in components)
        {
            if (component is IComponentContainer container)
            {
                List<string> ioNames = GetCustomIoNames(container.GetAllComponents().ToList());
                customIoNames.AddRange(ioNames);
            }

            // Table names are collected across the whole tree. A table in any branch keeps
            // matching IO items in every other branch.
            if (component is CustomIoTable ct && !String.IsNullOrEmpty(ct.CustomIoItemName))
            {
                customIoNames.Add(ct.CustomIoItemName);
            }
        }

        return customIoNames;
    }

    private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();
}
