/*
 * Builds printable help content, as trees of paragraphs, texts and lists, for a single parameter
 * or for a block of the configuration layout. Parameter help resolves the parameter context
 * through the data service, loads the layout for the fixed configuration id and finds the matching
 * component. It then appends the component's label, tooltip, limits, collection captions, item
 * descriptions and a multi-select example. Block help finds the block's table by localization key,
 * takes its last column, and translates the block's name and description and each component's name
 * and tooltip with a translator chosen by device family and spec id. Lookup failures return failed
 * results, while missing content returns an Ok result holding a "no information" paragraph.
 */
#nullable enable
using Configurator.Base;
using Configurator.Base.Configuration;
using Configurator.Data.Common.Interfaces;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.FELayout;
using Configurator.LayoutModels.Table;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.Shared.Web;
using Localization.Client;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;

namespace Configurator.Configuration;

public class HelpService
{
    private readonly IConfigurationTranslatorFactory _configurationTranslatorFactory;
    private readonly IDataService _dataService;
    private readonly ILogger _logger;

    public HelpService(IDataService dataService, IConfigurationTranslatorFactory configurationTranslatorFactory, ILoggerFactory loggerFactory)
    {
        _dataService = dataService;
        _configurationTranslatorFactory = configurationTranslatorFactory;
        _logger = loggerFactory.GetLogger<HelpService>(this);
    }

    /// <summary>
    /// Resolves the parameter by numeric id within the fixed configuration; an unknown id logs a
    /// warning and returns a NotFound failure before any layout is loaded.
    /// </summary>
    public async Task<Result<FEElement>> GetParameterHelpAsync(int parameterId)
    {
        var parameter = await _dataService.GetParameterContextAsync(ConfigurationConstants.ConfigurationId, parameterId);
        if (parameter == null)
        {
            _logger.LogWarning("Parameter {ParameterId} not found", parameterId);
            return Result.Fail<FEElement>(string.Format(Localized.ParameterNotFoundFmt0, parameterId), null, ErrorType.NotFound);
        }

        return await GetParameterHelpAsync<int>(parameter);
    }

    /// <summary>
    /// Same flow keyed by a geofence id string; here the context lookup is synchronous, and
    /// components are later matched by their string id.
    /// </summary>
    public async Task<Result<FEElement>> GetParameterHelpAsync(string geofenceId)
    {
        var parameter = _dataService.GetParameterContext(geofenceId);
        if (parameter == null)
        {
            _logger.LogWarning("Parameter {GeofenceId} not found", geofenceId);
            return Result.Fail<FEElement>(string.Format(Localized.ParameterNotFoundFmt0, geofenceId), null, ErrorType.NotFound);
        }

        return await GetParameterHelpAsync<string>(parameter);
    }

    public async Task<Result<FEElement>> GetBlockHelpAsync(string blockName)
    {
        var layout = await _dataService.GetLayoutAsync(ConfigurationConstants.ConfigurationId);
        if (layout == null)
        {
            return Result.Fail<FEElement>(Localized.GetLayoutFail);
        }

        // Null when no block's localization key matches or none of the matching block's segments
        // carries a table.
        var column = SelectTableColumnFromLayout(layout, blockName);
        if (column == null)
        {
            return Result.Ok<FEElement>(new FEParagraph(new FEText(Localized.No_information_is_available_for_this_block_name + $" ({blockName})") ));
        }

        var translator = _configurationTranslatorFactory.GetConfigurationTranslator(layout.DeviceFamily, layout.SpecId);
        // An empty translation counts as missing; the "loc:" tag in the message tells this case
        // apart from the missing-table case above.
        var name = translator.GetString(blockName, null, TranslationRequirement.None) ?? string.Empty;

        if(string.IsNullOrEmpty(name))
        {
            return Result.Ok<FEElement>(new FEParagraph(new FEText(Localized.No_information_is_available_for_this_block_name + $" (loc:{blockName})")));
        }

        // Uses an empty default and an Optional requirement, so a block without a translated
        // description still gets help.
        var description = translator.GetString(blockName + " (Description)", string.Empty, TranslationRequirement.Optional)!;

        var paragraph = new FEParagraph(
            new FEText(name, FETextStyle.H1),
            new FEText(description!, FETextStyle.Italic),
            new FEText(Localized.DetailedDescription, FETextStyle.Italic));

        var list = new FEList();
        foreach (var component in column.Components)
        {
            // A null LocalizationKey becomes an empty key for the name, while the tooltip key is
            // built by concatenation, so a null key yields just " (Tooltip)".
            var componentName = translator.GetString(component.LocalizationKey ?? string.Empty, null, TranslationRequirement.None) ?? string.Empty;
            var componentTooltip = translator.GetString(component.LocalizationKey + " (Tooltip)", null, TranslationRequirement.None) ?? string.Empty;

            // Components lacking either a translated name or a tooltip are skipped; the list is
            // still attached even if it ends up empty.
            if(!string.IsNullOrEmpty(componentName) && !string.IsNullOrEmpty(componentTooltip))
            {
                var componentParagraph = new FEParagraph(
                    new FEText(componentName, FETextStyle.Italic),
                    new FEText(componentTooltip!, FETextStyle.NoPageBreak)); // to prevent the next line being printed on the same page 

                AddParameterLimits(component, componentParagraph);

                list.Items.Add(componentParagraph);
            }

        }
        paragraph.Children.Add(list);

        return Result.Ok<FEElement>(paragraph);
    }

    /// <summary>
    /// T comes from the public overload and decides whether parameter ids are compared as ints or
    /// as strings.
    /// </summary>
    async Task<Result<FEElement>> GetParameterHelpAsync<T>(ParameterContext parameter)
    {
        var layout = await _dataService.GetLayoutAsync(ConfigurationConstants.ConfigurationId);
        if (layout == null)
        {
            return Result.Fail<FEElement>(Localized.GetLayoutFail);
        }

        // Takes the first component in the layout whose id of type T equals the parameter's id.
        var component = layout.FindFirstComponent(component => parameter.GetParameterId<T>().Equals(component.GetParameterId<T>()));
        if (component == null)
        {
            return Result.Fail<FEElement>(string.Format(Localized.ParameterNotFoundFmt0, parameter.GetParameterId<T>()), null, ErrorType.NotFound);
        }

        var label = component.Label;
        // A component without a label yields an Ok "no information" paragraph rather than a
        // failure.
        if(string.IsNullOrEmpty(label))
        {
            return Result.Ok<FEElement>(new FEParagraph(new FEText(Localized.No_information_is_available_for_this_parameter)) );
        }

        var tooltip = component.Tooltip ?? "";

        var paragraph = new FEParagraph(
            new FEText(label, FETextStyle.H1),
            new FEText(tooltip!, FETextStyle.Italic));
        
        AddParameterLimits(component, paragraph);

        // For MultiCollection components, item values are treated as bit positions, so each
        // displayed value is a power of two; other collection types show the parsed value
        // unchanged.
        var multiSelect = component.ComponentType == ComponentType.MultiCollection;
        AddCollectionCaptions(component, paragraph, multiSelect);
        AddCollectionDescriptions(component, paragraph, multiSelect);
        AddExample(component, paragraph, multiSelect);

        return Result.Ok<FEElement>(paragraph);
    }

    private static Column? SelectTableColumnFromLayout(Layout layout, string blockName)
    {
        // Searches menu items, then frames, then blocks in order and takes the first
        // case-insensitive key match; blocks with a null key never match.
        Block? block = layout.MenuItems
            .SelectMany(m => m.Frames)
            .SelectMany(f => f.Blocks)
            .FirstOrDefault(b => b.LocalizationKey?.Equals(blockName, StringComparison.OrdinalIgnoreCase) == true);

        // Only the first segment that has a table is used.
        var table = block?.Segments
            .Select(s => s.Table) 
            .FirstOrDefault(t => t != null);

        if (table == null)
        {
            return null;
        }

        // then select the last column, which contains the description

        return table.Columns[^1];
    }

    private static void AddParameterLimits(Component component, FEParagraph paragraph)
    {
        // key ranges and defaults are not applicable for collection items

        if (component.CollectionConfig != null)
        {
            return;
        }

        // Produces one line such as "Minimum = 1, Maximum = 10, Default = \"5\";" with localized
        // labels. Min and Max are shown whenever they are non-null, including zero, while text
        // lengths appear only when positive.
        List<string> limits = [];

        if (component.Min != null)
        {
            limits.Add($"{Localized.Minimum} = {component.Min}");
        }

        if(component.Max != null)
        {
            limits.Add($"{Localized.Maximum} = {component.Max}");
        }

        if (component.TextMinLength > 0)
        {
            limits.Add($"{Localized.MinTextLen} = {component.TextMinLength}");
        }

        if (component.TextMaxLength > 0)
        {
            limits.Add($"{Localized.MaxTextLen} = {component.TextMaxLength}");
        }

        if (!string.IsNullOrEmpty(component.Default))
        {
            limits.Add($"{Localized.Default} = \"{component.Default}\"");
        }

        if(limits.Count > 0)
        {
            paragraph.Children.Add(new FEText(string.Join(", ", limits) + ";", FETextStyle.NoPageBreak));
        }
    }

    /// <summary>
    /// Adds one caption line per item with its value as computed by GetCollectionValue; for
    /// example, item value "3" in a multi-select shows as 8.
    /// </summary>
    private void AddCollectionCaptions(Component component, FEParagraph paragraph, bool multiSelect)
    {
        if (component.CollectionConfig == null)
        {
            return;
        }

        var captionsParagraph = new FEParagraph();

        foreach (var item in component.CollectionConfig.CollectionItems)
        {
            var text = GetCollectionItemCaption(component, item);

            captionsParagraph.Children.Add(new FEText($"{text} ({Localized.SmsParameterValue} = {GetCollectionValue(item, multiSelect, component.CollectionConfig.CollectionType)});", FETextStyle.NoPageBreak));
        }

        paragraph.Children.Add(captionsParagraph);
    }

    private void AddCollectionDescriptions(Component component, FEParagraph paragraph, bool multiSelect)
    {
        if (component.CollectionConfig == null)
        {
            return;
        }

        paragraph.Children.Add(new FEText(multiSelect ? Localized.SelectMultiple : Localized.SelectSingle, FETextStyle.Italic));

        var list = new FEList();

        foreach (var item in component.CollectionConfig.CollectionItems)
        {
            // This writes to the item itself, so the placeholder below falls back to the caption
            // text when no key was set.
            if(string.IsNullOrEmpty(item.LocalizationKey))
            {
                item.LocalizationKey = item.Text;
            }

            // caption
            var text = GetCollectionItemCaption(component, item);

            // description
            var description = item.Description;

            if(string.IsNullOrEmpty(description))
            {
                // The placeholder names the collection and item key inside "!!!" markers, so a
                // missing description stands out in the output.
                description = $"!!!{component.CollectionConfig.Name}[{item.LocalizationKey}] (Description)!!!";
            }

            var itemParagraph = new FEParagraph(
                new FEText(text, FETextStyle.Italic),
                new FEText(description, FETextStyle.NoPageBreak)
                );

            list.Items.Add(itemParagraph);
        }

        paragraph.Children.Add(list);
    }

    private void AddExample(Component component, FEParagraph paragraph, bool multiSelect)
    {
        if (component.CollectionConfig == null)
        {
            return;
        }

        // An example is shown only for multi-select collections with at least two items, and it is
        // built from the first two items.
        if (!multiSelect || component.CollectionConfig.CollectionItems.Count <= 1)
        {
            return;
        }

        // example

        var example = GetCollectionItemAndValue(component, component.CollectionConfig.CollectionItems[0], multiSelect);
        example += " + " + GetCollectionItemAndValue(component, component.CollectionConfig.CollectionItems[1], multiSelect);

        // Uses the int overload, which parses the value without looking at the collection type;
        // unparseable values count as 0. For example, values "0" and "2" give 1 + 4 = 5, producing
        // "A (1) + B (4) = 5".
        var sum = GetCollectionValue(component.CollectionConfig.CollectionItems[0], multiSelect);
        sum += GetCollectionValue(component.CollectionConfig.CollectionItems[1], multiSelect);
        example += $" = {sum}";

        var exampleParagraph = new FEParagraph(new FEText(Localized.For_multiple_sources_set_up + " " + example));
        paragraph.Children.Add(exampleParagraph);
    }

    /// <summary>
    /// Falls back to an empty caption and logs an error naming the item value, parameter id and
    /// localization key when the item has no text.
    /// </summary>
    private string GetCollectionItemCaption(Component component, CollectionItem collectionItem)
    {
        if (!string.IsNullOrEmpty(collectionItem.Text))
        {
            return collectionItem.Text;
        }

        _logger?.LogError("Item.Text (Value:{CollectionItemValue}) on component (Id:{ParameterId}) not translated, localization key: {CollectionItemLocalizationKey}", collectionItem.Value, component.ParameterId, collectionItem.LocalizationKey);

        return string.Empty;
    }

    string GetCollectionItemAndValue(Component component, CollectionItem collectionItem, bool multiSelect)
    {
        // The null-forgiving operator relies on callers having already returned when
        // CollectionConfig is null, as AddExample does.
        var collectionValue = GetCollectionValue(collectionItem, multiSelect, component.CollectionConfig!.CollectionType);

        return GetCollectionItemCaption(component, collectionItem) + $" ({collectionValue})";
    }

    /// <summary>
    /// String collections return the raw value. Otherwise the value is parsed as an int, and "0" is
    /// returned if parsing fails. In multi-select, n becomes 2^n through Math.Pow cast to int, so
    /// "4" becomes "16".
    /// </summary>
    static string GetCollectionValue(CollectionItem collectionItem, bool multiSelect, ParameterType collectionType)
    {
        if (collectionType == ParameterType.String)
        {
            return collectionItem.Value;
        }

        if(!int.TryParse(collectionItem.Value, out var binarySource))
        {
            return "0";
        }

        if (multiSelect)
        {
            binarySource = (int)Math.Pow(2, binarySource);
        }

        return binarySource.ToString();
    }

    /// <summary>
    /// Numeric twin of the overload above, used to sum example values; it applies the same
    /// parse-and-shift rule but returns 0 on failure and never checks the collection type.
    /// </summary>
    static int GetCollectionValue(CollectionItem collectionItem, bool multiSelect)
    {
        if (!int.TryParse(collectionItem.Value, out var binarySource))
        {
            return 0;
        }

        if (multiSelect)
        {
            binarySource = (int)Math.Pow(2, binarySource);
        }

        return binarySource;
    }
}
