using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.List;

namespace Configurator.ParameterEditor.Models.Parameters;

/// <summary>
/// The data half of the parameter metadata. The names follow the layout Component, whose members the
/// configuration's mapper copies here by name.
/// </summary>
public partial class ParameterMetadata
{
    private string? _parameterValue;
    private string? _dependenceName;

    public int ParameterId { get; set; }
    public string? GeofenceId { get; set; }
    public string? ContainerId { get; set; }

    public string Default { get; set; }
    public string? OldParameterValue { get; set; }
    public ParameterType ParameterType { get; set; }

    public string? Label { get; set; }
    public string? Title { get; set; }
    public string? LocalizationKey { get; set; }
    public int ListItemNo { get; set; }
    public string? IoType { get; set; }
    public string? TableLocalizationKey { get; set; }
    public string? ColumnLocalizationKey { get; set; }

    public string? ValueConverter { get; set; }
    public string? SwitchOffValue { get; set; }
    public double? Min { get; set; }
    public double? Max { get; set; }
    public int TextMinLength { get; set; }
    public int TextMaxLength { get; set; }
    /// <summary>
    /// CollectionParameterValidator reads CollectionConfig without a null check whenever it tests
    /// membership, so a collection parameter validated without AllowValuesNotInCollection or
    /// ValidateValueWithoutMask needs it set.
    /// </summary>
    public CollectionConfiguration? CollectionConfig { get; set; }
    public string? ListName { get; set; }

    #region IDependable

    /// <summary>
    /// Without a name of its own, the parameter is known by its id.
    /// </summary>
    public string? DependenceName
    {
        // The fallback is worked out on each read and never stored, so assigning null brings it
        // back.
        get => _dependenceName ?? GetParameterId();
        set => _dependenceName = value;
    }

    public string? VisibilityDependOn { get; set; }
    public string? VisibilityDependOnId { get; set; }
    public string? VisibilityDependOnValues { get; set; }
    public string? VisibilityDependOnMask { get; set; }
    public string? InvisibilityDependOnValues { get; set; }
    public string? DisableOnValues { get; set; }
    public string? VisibilityDependOnIdDelta { get; set; }
    public bool IsDisabled { get; set; }
    public string? DependsOnList { get; set; }
    public List<ListValue>? NotEmptyDependentItems { get; set; }
    public string[]? DependsOnIdsStr { get; set; }
    public int[]? DependsOnIds { get; set; }
    public LogicNode? ExpressionTree { get; set; }

    #endregion

    #region IValidatable

    public string? Validate { get; set; }
    public string? ValidationDependsOn { get; set; }
    public IEnumerable<string>? ValidationMessageIds { get; set; }
    public object[]? ValidationMessageParams { get; set; }
    public string? ValidationMessage { get; set; }
    public string? RenderType { get; set; }
    public Dictionary<string, ValidationData>? ValidationTable { get; set; }

    #endregion
}
