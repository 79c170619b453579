/*
 * Modal switchable pin configuration whose pins are its child elements. Translation runs the
 * inherited step, then translates each pin's component.
 */
using Configurator.Shared.Web;
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels;

public class DevicePinConfiguration : SwitchableModal, ILayoutElement
{
    public string Configuration { get; set; } = string.Empty;

    public DevicePin[] Pins { get; set; } = [];

    [System.Text.Json.Serialization.JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => ILayoutElement.NoChildren.ConcatSafe(Pins.AsEnumerable());

    public override void Translate(IConfigurationTranslator translator)
    {
        base.Translate(translator);

        // Every pin must carry a Component here; the array itself defaults to empty.
        foreach (var pin in Pins)
        {
            pin.Component.Translate(translator);
        }
    }
}
