using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.Localization;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels;

/// <summary>
/// Base of layout parts (blocks, group boxes, modals) that a switch parameter can turn on and off.
/// </summary>
public class Switchable : Localized, ISwitchable, IWithAvlId
{
    public int SwitchId { get; set; }
    public string? SwitchValue { get; set; }
    public string? SwitchDefaultValue { get; set; }
    public string? SwitchOffValue { get; set; }
    public string? SwitchOnValue { get; set; }
    public string? DynamicSwitchId { get; set; }
    public Component? SwitchComponent { get; set; }
    public DisabledTooltip? DisabledTooltip { get; set; }
    public bool DisableIfNoAccess { get; set; }
    public bool Hidden { get; set; }
    public int AvlId { get; set; }

    /// <summary>
    /// The switch parameter is the one this part depends on, as in ISwitchable.
    /// </summary>
    public int ParameterId => SwitchId;

    public override void Translate(IConfigurationTranslator translator)
    {
        ((ISwitchable)this).TranslateSwitchable(translator);
        base.Translate(translator);
    }
}
