/*
 * An immutable record of settings and callback delegates, all set once through init-only
 * properties, that carries device family, menu and device flags plus caller-supplied checks for
 * visibility expressions, parameter acceptance and password support.
 */
using Configurator.Base;
using Configurator.Base.Device;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Layout;
using MetadataGenerator.Models.Layout.ModelBases;

namespace MetadataGenerator.Models;

public record ConfigurationContext
{
    /// <summary>Used for assigning <see cref="LayoutBase.IsForDynamicFeature"/>.</summary>
    public IDynamicFeaturesChecker FeaturesChecker { get; init; }

    public DeviceFamily DeviceFamily { get; init; }

    /// <summary>Remove evaluation menus to remove another not needed stuff</summary>
    public bool HideEvaluationMenus { get; init; }

    public bool IsAtDevice { get; init; }

    /// <summary>
    /// Takes one layout element and two sequences of layout elements; like the other delegates it
    /// stays null unless set at initialization, so it must be supplied or checked before being
    /// invoked.
    /// </summary>
    public Action<LayoutBase, IEnumerable<LayoutBase>, IEnumerable<LayoutBase>> LogRemovedComponents { get; init; }

    public Func<string, bool> EvaluateVisibleWhen { get; init; }

    public Func<Component, bool> DoesDeviceAcceptParameter { get; init; }

    public Func<PasswordBox, bool> IsPasswordSupported { get; init; }
}
