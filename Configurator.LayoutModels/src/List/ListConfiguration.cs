/*
 * Describes a list parameter block: its naming, validation and display settings, plus the
 * parameter id ranges its entries occupy. Translate fills captions and the modal from keys derived
 * from Name. BuildComponents turns the configuration into one Component per entry, either from the
 * explicit Components list or generated from two id ranges. It reports no child elements, so
 * generic traversals do not descend into it.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Localization;
using Configurator.LayoutModels.Enums;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels.List;

[System.Diagnostics.DebuggerDisplay("ListConfiguration `{Name}` StartId={StartId}")]
public class ListConfiguration : IValidatable, ILayoutElement, ITranslatable
{
    public string Name { get; set; } = string.Empty;

    public string? Caption { get; set; }

    public string? Description { get; set; }

    /// <summary>
    /// First parameter id of the primary range; generated entries use StartId up to StartId +
    /// NumberOfItems - 1.
    /// </summary>
    public int StartId { get; set; }

    /// <summary>
    /// Start of a second id range, generated after the first and continuing its ListItemNo count; a
    /// NumberOfItemsSecond of 0 or less adds nothing.
    /// </summary>
    public int StartIdSecond { get; set; }

    public int NumberOfItems { get; set; }

    public int NumberOfItemsSecond { get; set; }

    public ParameterType ListType { get; set; }

    public string? ItemsInColumn { get; set; }

    public string? Mask { get; set; }

    public int TextMaxLength { get; set; }

    public string? Validate { get; set; }

    public string? ValidationDependsOn { get; set; }

    public string? ValueConverter { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public IEnumerable<string>? ValidationMessageIds { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public object[]? ValidationMessageParams { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? RenderType { get; set; }

    public List<ListValue> Items { get; set; } = [];

    public Dictionary<string, ValidationData>? ValidationTable { get; set; }

    public string? ValidationMessage { get; set; }

    public string? Default { get; set; }

    public string? Image { get; set; }

    public string? AddCaption { get; set; }

    public string? ManageCaption { get; set; }

    public bool IsBindable { get; set; }

    public ListModal? ListModal { get; set; }

    /// <summary>
    /// BuildComponents returns Components instead of generating entries only when this is true and
    /// Components is not null.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public bool IsComponentComposite { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public List<Component>? Components { get; set; }

    public IEnumerable<ILayoutElement> ChildElements => ILayoutElement.NoChildren;

    /// <summary>
    /// Caption uses Name itself as the key, and the other texts use suffixed keys. For Name
    /// "Contacts", the keys are "Contacts (Description)", "Contacts (AddCaption)" and "Contacts
    /// (ManageCaption)".
    /// </summary>
    public void Translate(IConfigurationTranslator translator)
    {
        ((IValidatable)this).TranslateValidationMessage(translator);
        Caption = translator.GetString(Name);
        Description = translator.GetString($"{Name} (Description)");
        AddCaption = translator.GetString($"{Name} (AddCaption)");
        ManageCaption = translator.GetString($"{Name} (ManageCaption)");

        // A modal keyed to this list's Name is created only when none exists; an existing modal
        // keeps its own ContainingListName.
        ListModal ??= new ListModal(Name);
        ListModal.Translate(translator);
    }

    /// <summary>
    /// Yields lazily, so properties are read on enumeration, not at the call. For example, StartId
    /// 100, NumberOfItems 3, StartIdSecond 200 and NumberOfItemsSecond 2 give parameter ids 100,
    /// 101, 102, 200 and 201, with ListItemNo 1 to 5.
    /// </summary>
    internal IEnumerable<Component> BuildComponents(Component containingComponent)
    {
        if (IsComponentComposite && Components != null)
        {
            foreach (var component in Components)
            {
                yield return component;
            }
        }
        else
        {
            var listItemNo = 0;

            for (var parameterId = StartId; parameterId < StartId + NumberOfItems; parameterId++)
            {
                // When Default is null, String lists default to an empty string and every other
                // type to "0".
                yield return new Component
                {
                    Default = Default ?? (ListType == ParameterType.String ? string.Empty : "0"),
                    ListName = Name,
                    ParameterId = parameterId,
                    ParameterType = ListType,
                    TextMaxLength = TextMaxLength,
                    Validate = Validate,
                    RenderType = RenderType,
                    LocalizationKey = Name,

                    ListItemNo = ++listItemNo,
                    ValueConverter = ValueConverter
                };
            }

            for (var parameterId = StartIdSecond; parameterId < StartIdSecond + NumberOfItemsSecond; parameterId++)
            {
                yield return new Component
                {
                    Default = Default ?? (ListType == ParameterType.String ? string.Empty : "0"),
                    ListName = Name,
                    ParameterId = parameterId,
                    ParameterType = ListType,
                    TextMaxLength = TextMaxLength,
                    Validate = Validate,
                    RenderType = RenderType,
                    LocalizationKey = Name,

                    ListItemNo = ++listItemNo,
                    ValueConverter = ValueConverter
                };
            }
        }
    }
}
