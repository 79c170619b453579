using System.Diagnostics;
using System.Numerics;
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.List;
using Configurator.LayoutModels.Localization;
using Configurator.Shared.Web;
using Configurator.StaticResources;

namespace Configurator.LayoutModels.Collection;

/// <summary>
/// Represents the configuration for a collection of items, including its type, mask, and items.
/// </summary>
[DebuggerDisplay("{GetType().Name} {Name} CollectionType={CollectionType}")]
public class CollectionConfiguration : ITranslatable
{
    /// <summary>
    /// Clarifies collection name, cannot be empty
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Set once dependency names are given, so later calls keep the names from the first run.
    /// </summary>
    private bool _areDependencyNamesGiven;

    /// <summary>
    /// Indicates the type of multi collection.
    /// </summary>
    public ComponentType ComponentType => !IsRequired && Mask != "0" ? ComponentType.Collection : ComponentType.MultiCollection;

    /// <summary>
    /// Indicates the type of collection, string or integer.
    /// </summary>
    public ParameterType CollectionType { get; set; }

    /// <summary>
    /// Number of items in a row on LCD
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public int ButtonsInRow { get; set; }

    /// <summary>
    /// Parameter mask; 'F' characters ending with an 'E' mark it as required
    /// </summary>
    public string? Mask { get; set; }

    /// <summary>
    /// True for masks like "FFFE" or "E": every character before the last is 'F' and the last is
    /// 'E'; null or empty gives false.
    /// </summary>
    public bool IsRequired =>
        Mask?.SkipLast(1).All(x => x == 'F') == true && Mask.LastOrDefault() == 'E';

    /// <summary>
    /// Defines collections of items used within device parameters.
    /// </summary>
    public List<CollectionItem> CollectionItems { get; set; } = new();

    /// <summary>
    /// Sorting
    /// </summary>
    public SortRule SortBy { get; set; }

    public string[] InheritanceOrder { get; set; } = [];

    public void Translate(IConfigurationTranslator translator)
    {
        foreach (var collectionItem in CollectionItems)
            collectionItem.Translate(translator);
    }

    /// <summary>
    /// Uses each item's Value as its dependence name; runs only once per instance.
    /// </summary>
    public void GiveCollectionItemsDependencyNames()
    {
        if (_areDependencyNamesGiven)
            return;

        foreach (var collectionItem in CollectionItems)
            collectionItem.DependenceName = collectionItem.Value;

        _areDependencyNamesGiven = true;
    }

    /// <summary>
    /// Replaces CollectionItems with one item per mask value whose set bits select existing items;
    /// skipped for empty, "0", required or unparsable masks.
    /// </summary>
    public void CalculateValidCombinations()
    {
        if (string.IsNullOrWhiteSpace(Mask) || Mask == "0" || IsRequired)
            return;

        if (!BitCalculator.TryParseMask(Mask, out var mask))
            return;

        // A zero mask has no bits to combine, so the list is left as it is.
        if (mask == 0)
            return;

        var bitLength = BitCalculator.GetBitLength(mask);

        // Every number below the mask's bit length that the mask allows becomes a candidate
        // combination.
        var candidates = Enumerable.Range(0, bitLength)
            .Where(x => BitCalculator.IsMaskBitSet(mask, x))
            .Select(number =>
            {
                // Items are matched by their Value read as a bit index, so every Value must parse
                // as an int or int.Parse throws here.
                var featurePresentItems = CollectionItems
                    .Where(x => BitCalculator.IsMaskBitSet(number, int.Parse(x.Value)))
                    .OrderByDescending(x => BitCalculator.GetValueOccurrenceByMask(mask, int.Parse(x.Value)))
                    .ToList();

                // The combination's Value is the number itself and its Text joins the matched item
                // texts, e.g. items 0 "A" and 1 "B" under number 3 give "A, B" with Value "3".
                return new CollectionItem
                {
                    Text = string.Join(", ", featurePresentItems.Select(x => x.Text)),
                    Value = number.ToString(),
                    ValueComponents = featurePresentItems.Select(x => x.Value).ToList(),
                    TextComponents = featurePresentItems.Select(x => x.Text ?? string.Empty).ToList(),
                    ContainingCollInheritanceOrder = InheritanceOrder,
                };
            })
            .Where(item => item.ValueComponents.Count != 0);

        // Numbers with the same joined text collapse to the one with the lowest Value.
        CollectionItems = candidates
            .GroupBy(item => item.Text)
            .Select(group => group.OrderBy(b => int.Parse(b.Value)).First())
            .ToList();
    }
}

/// <summary>
/// Represents an individual item within a collection (either single or multi element).
/// </summary>
[DebuggerDisplay("{GetType().Name} {Text} Value={Value}")]
public class CollectionItem : IDisablable, IDependable, ITranslatable
{
    /// <summary>
    /// Translatable item key
    /// </summary>
    public string? LocalizationKey { get; set; }

    /// <summary>
    /// Translatable item name
    /// </summary>
    public string? Text { get; set; }

    /// <summary>
    /// Indicates whether the item is invisible, but data is still stored internally in the device 
    /// </summary>
    public bool IsInvisible { get; set; }

    /// <summary>
    /// Unique value to distinguish the item. Cannot be empty.
    /// </summary>
    public string Value { get; set; } = string.Empty;

    /// <summary>
    /// Values of the items combined into this item
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public List<string>? ValueComponents { get; set; }

    /// <summary>
    /// Texts of the items combined into this item
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public List<string>? TextComponents { get; set; }

    public bool IsGenerated { get; set; }

    [JsonIgnore]
    public int ParameterId => 0;

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public List<ListValue>? NotEmptyDependentItems { get; set; }

    public string[]? DependsOnIdsStr { get; set; }

    public int[]? DependsOnIds { get; set; }

    public LogicNode? ExpressionTree { get; set; }

    public string? DependenceName { get; set; }

    public string? VisibilityDependOn { get; set; }

    public string? VisibilityDependOnId { get; set; }

    public string? VisibilityDependOnValues { get; set; }

    public string? DisableOnValues { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? VisibilityDependOnMask { get; set; }

    public string? InvisibilityDependOnValues { get; set; }

    public string? VisibilityDependOnIdDelta { get; set; }
    public bool IsDisabled { get; set; }
    public bool IsHidden { get; set; }
    public string? DependsOnList { get; set; }
    public DisabledTooltip? DisabledTooltip { get; set; }
    public string? Description { get; set; } = string.Empty;
    public string? GoToTooltip { get; set; }
    public string[]? ContainingCollInheritanceOrder { get; set; } = [];

    public void Translate(IConfigurationTranslator translator)
    {
        // Items not built by combination translate their own key as a single component.
        TextComponents ??= [LocalizationKey ?? string.Empty];

        // First non-empty optional description found along the inheritance order wins; otherwise
        // it becomes empty.
        Description = ContainingCollInheritanceOrder
            .Select(collectionName => translator.GetString($"{collectionName}[{LocalizationKey ?? Text}] (Description)", "", TranslationRequirement.Optional))
            .FirstOrDefault(result => !string.IsNullOrEmpty(result)) ?? "";

        var itemsName = new List<string>();
        foreach (var key in TextComponents)
        {
            string? name = null;
            foreach (var collectionName in ContainingCollInheritanceOrder)
            {
                // Each collection in the inheritance order is tried until one gives a name for
                // this key.
                name = translator.GetString($"{collectionName}[{key}]");
                if (name is not null)
                    break;
            }
            
            if (!string.IsNullOrEmpty(name))
                itemsName.Add(name);
        }

        // Text keeps its previous value when no component name was found.
        if (itemsName.Count > 0)
            Text = string.Join(", ", itemsName);

        TranslateDisabledTooltip(translator);
    }

    private void TranslateDisabledTooltip(IConfigurationTranslator translator)
    {
        if (DisabledTooltip is null)
            return;

        // Generated combinations have no own tooltip keys, so a generic title is built from the
        // item text.
        if (IsGenerated)
        {
            DisabledTooltip.Title = string.Format(Resources.DisabledTooltipGenericTitleFmt_0, Text);
            DisabledTooltip.BtnTitle = Resources.DisabledTooltipGenericButtonTitle;
        }
        else
            DisabledTooltip.Translate(translator);
    }
}
