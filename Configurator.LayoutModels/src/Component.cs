/*
 * Configurable parameter element of the layout, serialized to JSON polymorphically, carrying its
 * value, range, text, list, collection, switch, visibility and validation settings. The geofence
 * parameter ID and the dependence name are derived lazily and cached on first read, so the IDs
 * they depend on must be set before they are read. Translate localizes nested configs, validation
 * and switch texts first, then the label, description, tooltip, placeholder and units.
 * TranslateWithChildren then also translates the translatable elements found beneath the
 * component.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Configurator.Base.Device;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.List;
using Configurator.LayoutModels.Localization;
using Configurator.LayoutModels.Messaging;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Extensions;
using Resources = Configurator.StaticResources.Resources;

namespace Configurator.LayoutModels;

/// <summary>
/// Serialized with a type discriminator, so each listed subclass is restored as its own type;
/// "base" marks a plain Component.
/// </summary>
[JsonDerivedType(typeof(TypedFileTransfer), "typedFileTransfer")]
[JsonDerivedType(typeof(FileTransfer), "fileTransfer")]
[JsonDerivedType(typeof(MirrorComponent), "mirror")]
[JsonDerivedType(typeof(InlineComponents), "inlineComponents")]
[JsonDerivedType(typeof(Component), "base")]
[DebuggerDisplay("DependenceName={DependenceName}")]
public class Component : Localized, ILayoutElement, Disablable.IDisablable, IDependable, IValidatable, IWithAvlId, ISwitchable
{
    /// <summary>
    /// Kept in step with the DefaultValue attributes below. Those attributes are metadata only and
    /// do not initialize the properties, which start at 0.
    /// </summary>
    private const int DefaultTextMaxLength = 160;
    private const int DefaultTextMinLength = 0;

    /// <summary>
    /// Shared by all instances. Each constructor takes the next value through Interlocked, so
    /// indexes start at 1 and stay distinct even when components are created on several threads.
    /// </summary>
    private static int _uniqueIndexSeed;

    /// <summary>
    /// GeofenceId + "-" + ContainerId
    /// </summary>
    private string? _geofenceParameterId;
    private string? _default;
    private string? _parameterValue;
    private ComponentType _componentType;
    private string? _dependenceName;

    public Component()
    {
        Index = Interlocked.Increment(ref _uniqueIndexSeed);
    }

    public int Index { get; set; }

    public int ParameterId { get; set; }

    public string? GeofenceId { get; set; }

    public string? ContainerId { get; set; }

    /// <summary>
    /// Built once from GeofenceId and ContainerId: "g1" and "3" give "g1-3", and a null ContainerId
    /// gives "g1". Later changes to either ID are not reflected.
    /// </summary>
    public string? GeofenceParameterId => _geofenceParameterId ??= this.GetParameterId<string>();

    public string Default
    {
        // Without an explicit default, string parameters fall back to empty text and all other
        // types fall back to "0".
        get => _default ?? (ParameterType == ParameterType.String ? string.Empty : "0");
        set => _default = value;
    }

    public string ParameterValue
    {
        // An unset value follows Default, including its type-based fallback.
        get => _parameterValue ?? Default;
        set => _parameterValue = value;
    }

    public ComponentType ComponentType
    {
        get
        {
            // A collection with a non-blank mask dictates the type. The stored value is kept but
            // ignored until the mask is cleared.
            if (!string.IsNullOrWhiteSpace(CollectionConfig?.Mask))
            {
                return CollectionConfig.ComponentType;
            }

            return _componentType;
        }

        set => _componentType = value;
    }

    public ParameterType ParameterType { get; set; }

    public int AvlId { get; set; }

    public string? Label { get; set; }
    public double? Min { get; set; }
    public double? Max { get; set; }
    public object? MinConverted { get; set; }

    public object? MaxConverted { get; set; }

    public int? MinId { get; set; }

    public int? MaxId { get; set; }

    public double? Increment { get; set; }

    public string? Units { get; set; }

    public string? Guid { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? VisibilityDependOnId { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? VisibilityDependOnValues { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public virtual string? DependenceName
    {
        get
        {
            // Resolved once and cached. A positive ParameterId wins as its decimal text, else
            // GeofenceId, else an empty string; for example, ParameterId 0 with GeofenceId "g7"
            // gives "g7". The empty result is cached too, so IDs set after the first read are
            // never picked up.
            if (_dependenceName != null)
            {
                return _dependenceName;
            }
            if (ParameterId > 0)
            {
                _dependenceName = ParameterId.ToString();
                return _dependenceName;
            }
            if (!string.IsNullOrEmpty(GeofenceId))
            {
                _dependenceName = GeofenceId;
                return _dependenceName;
            }
            _dependenceName = string.Empty;
            return _dependenceName;
        }
        // Assignments, including those from JSON, are discarded; the name is always derived.
        set { }
    }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? VisibilityDependOn { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? InvisibilityDependOnValues { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? VisibilityDependOnMask { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? VisibilityDependOnIdDelta { get; set; }

    public bool IsDisabled { get; set; }

    public string? Feature { get; set; }

    #region Validation

    /// <summary>
    /// Message ID (can contain delta parameters)
    /// <para>If not set and there are <see cref="ValidationMessageIds"/>, the ID from <see cref="ValidationMessageIds"/> will be used</para>
    /// </summary>
    public string? Validate { get; set; }

    public string? ValidationDependsOn { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public IEnumerable<string>? ValidationMessageIds { get; set; }
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public object[]? ValidationMessageParams { get; set; }

    public string? RenderType { get; set; }

    public Dictionary<string, ValidationData>? ValidationTable { get; set; }

    public string? ValidationMessage { get; set; }

    #endregion

    #region Text type
    public string? TextMask { get; set; }

    public string? TextWrap { get; set; }

    [DefaultValue(DefaultTextMinLength)]
    public int TextMinLength { get; set; }

    [DefaultValue(DefaultTextMaxLength)]
    public int TextMaxLength { get; set; }
    #endregion

    #region Collection type
    public CollectionConfiguration? CollectionConfig { get; set; }

    #endregion

    #region Dependent List properties
    public ListConfiguration? ListConfig { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? ListName { get; set; }

    public string? DependsOnList { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public List<ListValue>? NotEmptyDependentItems { get; set; }

    public string[]? DependsOnIdsStr { get; set; }

    public int[]? DependsOnIds { get; set; }

    public LogicNode? ExpressionTree { get; set; }
    #endregion

    #region Switchable properties

    /// <inheritdoc/>
    public int SwitchId { get; set; }

    /// <inheritdoc/>
    public string? SwitchValue { get; set; }

    /// <inheritdoc/>
    public string? SwitchDefaultValue { get; set; }

    /// <inheritdoc/>
    public string? SwitchOffValue { get; set; }

    /// <inheritdoc/>
    public string? SwitchOnValue { get; set; }
    public string? DynamicSwitchId { get; set; }

    public Component? SwitchComponent { get; set; }

    #endregion

    public DisabledTooltip? DisabledTooltip { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? GoToTooltip { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? EnableOnValues { get; set; }

    public string? Orientation { get; set; }

    /// <summary>
    /// Used to bind a single component to a list in case when there are multiple lists with the same DependsOnList
    /// </summary>
    public string? SourceBindToList { get; set; }

    public string? Placeholder { get; set; }

    public string? CollectionType { get; set; }

    public string? CollectionStyle { get; set; }

    public int ListItemNo { get; set; }

    public string? IoType { get; set; }

    public string? TableLocalizationKey { get; set; }

    public string? ColumnLocalizationKey { get; set; }

    public string? Condition { get; set; }

    public bool Switch { get; set; }

    public string? ValueConverter { get; set; }

    [JsonIgnore]
    public virtual IEnumerable<ILayoutElement> ChildElements
    {
        get
        {
            // Recomputed on each read: the switch component first, then the components ListConfig
            // builds for this component, then ListConfig itself. BuildComponents runs on every
            // read.
            IEnumerable<ILayoutElement> child = SwitchComponent != null
                ? [SwitchComponent]
                : ILayoutElement.NoChildren;

            if (ListConfig != null)
            {
                var listValueElements = ListConfig.BuildComponents(this);
                child = child.ConcatSafe(listValueElements).ConcatSafe(ListConfig);
            }

            return child;
        }
    }

    public IEnumerable<string>? DependentParameterIds { get; set; }

    public string? DisableOnValues { get; set; }

    public string ElementType => GetType().Name;

    public bool HiddenByDefault { get; set; }

    public List<TableLabelProps>? TableLabelProps { get; set; }

    public string? AliasId { get; set; }

    public bool IgnoreVisibility { get; set; }

    public bool AllowLeadingZeros { get; set; }

    public bool IsCheckable { get; set; }

    public bool IsSwitchedOnByDefault { get; set; }

    public bool DisableIfNoAccess { get; set; }

    public override void Translate(IConfigurationTranslator translator)
    {
        // Nested configs, validation messages and switch texts are translated even when this
        // component has no localization key of its own.
        CollectionConfig?.Translate(translator);
        ListConfig?.Translate(translator);
        DisabledTooltip?.Translate(translator);
        ((IValidatable)this).TranslateValidationMessage(translator);
        ((ISwitchable)this).TranslateSwitchable(translator);

        if (string.IsNullOrWhiteSpace(LocalizationKey))
        {
            return;
        }

        string label = translator.GetString(LocalizationKey)!;

        // A missing translation leaves the key itself as both label and name.
        if (string.IsNullOrEmpty(label))
        {
            label = LocalizationKey;
        }

        Label = label;
        Name = label;

        // Description takes the lookup result as is, with no fallback to the key.
        Description = translator.GetString(LocalizationKey + " (Description)");
        Tooltip = GetTooltip(translator);

        if (!string.IsNullOrWhiteSpace(Placeholder))
        {
            // The placeholder text is itself the lookup key and is passed again as the second
            // argument.
            Placeholder = translator.GetString(Placeholder, Placeholder)!;
        }

        if (!string.IsNullOrEmpty(Units))
        {
            // Units are looked up in the static resources, not the translator. A hit appends them
            // to both label and name, so "Speed" with the units text "km/h" becomes "Speed
            // (km/h)".
            var translatedUnits = Resources.ResourceManager.GetString(Units);

            if (!string.IsNullOrEmpty(translatedUnits))
            {
                Label += " (" + translatedUnits + ")";
                Name += " (" + translatedUnits + ")";
            }
        }
    }

    /// <summary>
    /// Translates this component first, then each ITranslatable element that FindAllElements
    /// returns for it.
    /// </summary>
    public void TranslateWithChildren(IConfigurationTranslator translator)
    {
        Translate(translator);

        foreach (var localizedElement in this.FindAllElements<Localization.ITranslatable>())
        {
            localizedElement.Translate(translator);
        }
    }

    /// <summary>
    /// Only int and string are supported, and the boxing cast through object lets the generic
    /// method return a concrete value. Any other type throws InvalidCastException.
    /// </summary>
    public T GetParameterId<T>()
    {
        if (typeof(T) == typeof(int))
        {
            return (T)(object)ParameterId;
        }

        if (typeof(T) == typeof(string))
        {
            // Gives "GeofenceId-ContainerId", or just GeofenceId when there is no container.
            return (T)(object)(ContainerId == null ? GeofenceId! : $"{GeofenceId}-{ContainerId}");
        }

        throw new InvalidCastException("Cannot cast parameter ID to type " + typeof(T).FullName);
    }

    private string? GetTooltip(IConfigurationTranslator translator)
    {
        // A parameter-specific key such as "Key[ParameterId:12] (Tooltip)" is tried first as
        // optional. The generic "Key (Tooltip)" comes next, and then the tooltip already set.
        var tooltip = translator.GetString($"{LocalizationKey}[ParameterId:{ParameterId}] (Tooltip)", string.Empty, TranslationRequirement.Optional);
        if (string.IsNullOrEmpty(tooltip))
        {
            tooltip = translator.GetString(LocalizationKey + " (Tooltip)");
        }
        tooltip ??= Tooltip;
        tooltip = FormatColumnTooltip(tooltip, translator);

        // Placeholders take the text lengths for string parameters and Min or Max otherwise. A
        // null Min or Max removes its placeholder, since Replace with null deletes matches. For
        // example, Min 1, Max 100 and Default "10" turn "{min}-{max}, default {default}" into
        // "1-100, default 10".
        return tooltip?
            .Replace("{min}", ParameterType == ParameterType.String ? TextMinLength.ToString() : Min?.ToString())
            .Replace("{max}", ParameterType == ParameterType.String ? TextMaxLength.ToString() : Max?.ToString())
            .Replace("{default}", Default);
    }

    [SuppressMessage("Style", "IDE0008:Use explicit type", Justification = "Would make this line too long")]
    private string? FormatColumnTooltip(string? mainTooltip, IConfigurationTranslator translator)
    {
        // Column descriptions are added only for Label components with at least one table column.
        if (ComponentType != ComponentType.Label || TableLabelProps == null || TableLabelProps.Count == 0)
        {
            return mainTooltip;
        }

        List<string> columnTooltips = [];

        foreach (var labelPropsKeys in TableLabelProps.Select(props => props.LocalizationKey))
        {
            // Missing column translations fall back to the key, or to the key with "
            // (Description)" appended.
            var columnLabel = translator.GetString(labelPropsKeys) ?? labelPropsKeys;
            var columnDescription = translator.GetString(labelPropsKeys + " (Description)") ?? labelPropsKeys + " (Description)";

            columnTooltips.Add($"<p><b>{columnLabel}</b> - {columnDescription}</p>");
        }

        var tooltips = string.Join("\r\n", columnTooltips);

        if (string.IsNullOrEmpty(mainTooltip))
        {
            return tooltips;
        }

        // For a wrapped tooltip such as "<div>Main</div>", the columns go just before "</div>". A
        // tooltip starting with <p> gets them appended after a line break, and plain text is
        // wrapped in <p> first.
        if (mainTooltip.StartsWith("<Fragment>") || mainTooltip.StartsWith("<div>"))
        {
            var lastOpeningIndex = mainTooltip.LastIndexOf('<');

            // Inserts the column descriptions just before the last tag. This assumes that tag is a
            // closing tag.
            return mainTooltip.Insert(lastOpeningIndex, tooltips);
        }

        if (mainTooltip.StartsWith("<p>"))
        {
            return mainTooltip + "\r\n" + tooltips;
        }

        return "<p>" + mainTooltip + "</p>\r\n" + tooltips;
    }
}
