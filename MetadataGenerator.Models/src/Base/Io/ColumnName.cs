/*
 * Describes one table column by its name, index, hidden flag and localization key, and gathers the
 * collection configurations its cells use. ToComponent merges those collections' items into label
 * entries for the column header component.
 */
using System.Data;
using System.Linq;
using MetadataGenerator.Models.Base.Table;
using Configurator.Base.Device;
using MetadataGenerator.Models.Collections;

namespace MetadataGenerator.Models.Base.Io;

public class ColumnName
{
    public string Name { get; set; }

    public int Index { get; set; }

    public bool HiddenByDefault { get; set; }

    public string? LocalizationKey { get; set; }

    public int NonEmptyComponentCount { get; set; } = 0;

    public Dictionary<string, CollectionConfiguration> DistinctCollections { get; set; } = [];

    public ColumnName(string name, int index, bool canColumn = false, bool hiddenByDefault = false, string? localizationKey = null)
    {
        Name = name;
        Index = index;
        HiddenByDefault = hiddenByDefault;
        // The name must be non-empty. Only a null key is replaced, so "LowLevel" becomes
        // "GenericIoColumn_lowLevel", or "GenericCanColumn_lowLevel" for CAN columns.
        LocalizationKey = localizationKey ?? $"{(canColumn ? "GenericCanColumn" : "GenericIoColumn")}_{char.ToLower(name[0])}{name[1..]}";
    }

    public Component ToComponent()
    {
        // Only the first item seen for each value is kept, and the rest are sorted. For example,
        // collection "A" holding value 1 with text "On" gives an entry keyed "A[On]".
        List<TableLabelProps> tableLabelProps = 
            DistinctCollections.Values
                .SelectMany(coll => coll.CollectionItems.Select(ci => (CollectionName: coll.Name, ci.Text, ci.Value)))  // Select all items with collection name
                .DistinctBy(item => item.Value)                                                                         // Filter by value uniqueness
                .OrderBy(item => item.Value)                                                                            // Order by value
                .ThenBy(item => item.CollectionName)                                                                    // If two collections have the same value, order by collection name
                .ThenBy(item => item.Text)                                                                              // Order lowest-to-highest
                .Select(item => new TableLabelProps($"{item.CollectionName}[{item.Text}]", item.Text, item.Value))    // Create TableLabelProps
                .ToList();

        // An empty or whitespace key, which can still be passed explicitly, yields an EmptyLabel
        // without a label or hidden flag.
        if (!string.IsNullOrWhiteSpace(LocalizationKey))
            return new TableLabel() { Index = Index, Label = LocalizationKey, HiddenByDefault = HiddenByDefault, TableLabelProps = tableLabelProps };
        else
            return new EmptyLabel() { Index = Index, TableLabelProps = tableLabelProps };
    }
}
