/*
 * Models a general IO item: the shared IO fields plus event-only priority, high and low levels,
 * averaging constant and custom options. These are exposed as child elements after the base
 * Priority and Operand.
 */
using System.Diagnostics;
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.Localization;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels.IoItems;

[DebuggerDisplay("IoItem {Name}, IoId={IoId}")]
public class IoItem : IoItemBase, IIoItem
{
    [JsonIgnore]
    public override IEnumerable<ILayoutElement> ChildElements =>
        base.ChildElements
            .ConcatSafe(EventOnly)
            .ConcatSafe(HighLevel)
            .ConcatSafe(LowLevel)
            .ConcatSafe(AveragingConstant)
            .ConcatSafe(CustomOptions);

    public IoPriority? EventOnly { get; set; }

    public IoLevel? HighLevel { get; set; }

    public IoLevel? LowLevel { get; set; }

    public IoLevel? AveragingConstant { get; set; }

    public List<IoCustom>? CustomOptions { get; set; }

    /// <summary>
    /// Translates the item itself first, where an empty Description falls back to Tooltip, then
    /// each translatable element that FindAllElements returns.
    /// </summary>
    public void TranslateWithChildren(IConfigurationTranslator translator)
    {
        Translate(translator);

        foreach (var translatable in this.FindAllElements<ITranslatable>())
        {
            translatable.Translate(translator);
        }
    }
}
