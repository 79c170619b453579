using System.Xml.Serialization;

namespace MetadataGenerator.Models.Layout.ModelBases;

/// <summary>
/// Common attributes of menu items, frames, blocks and other named layout items.
/// </summary>
public class LayoutBase : Localized
{
    /// <summary>
    /// Position among the menu items after a spec layout is merged in.
    /// </summary>
    [XmlAttribute]
    public int SortIndex { get; set; }

    /// <summary>
    /// Evaluation items are removed when the configuration hides evaluation menus.
    /// </summary>
    [XmlAttribute]
    public bool Evaluation { get; set; }

    [XmlAttribute]
    public bool HiddenByDefault { get; set; }

    [XmlAttribute]
    public string InternalAlias { get; set; }

    /// <summary>
    /// Name of a dynamic feature flag (Configurator.Base.DynamicFeature) the item needs.
    /// </summary>
    [XmlAttribute]
    public string DynamicFeature { get; set; }

    /// <summary>
    /// Expression on the connected device's state that must hold for the item to stay.
    /// </summary>
    [XmlAttribute]
    public string VisibleWhen { get; set; }

    /// <summary>
    /// Set while the layout is cleaned: the item's dynamic feature flag is on.
    /// </summary>
    [XmlIgnore]
    public bool IsForDynamicFeature { get; set; }

    /// <summary>
    /// False when the item's dynamic feature flag is off or its VisibleWhen expression is false.
    /// </summary>
    protected bool IsVisible(ConfigurationContext context)
    {
        if (System.Enum.TryParse(DynamicFeature, out Configurator.Base.DynamicFeature feature))
        {
            IsForDynamicFeature = context.FeaturesChecker.HasFeatureFlag(feature);
            if (!IsForDynamicFeature)
                return false;
        }

        return string.IsNullOrWhiteSpace(VisibleWhen) || context.EvaluateVisibleWhen(VisibleWhen);
    }
}
