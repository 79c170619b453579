/*
 * Models a CAN input item. On top of the shared IO fields it holds CAN type, source, data mask,
 * identifier and time interval components, and exposes all of them as child elements after the
 * base ones. It can translate itself and its children in one call.
 */
using System.Diagnostics;
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.Localization;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels.IoItems;

[DebuggerDisplay("CanItem {Name}, IoId={IoId}")]
public class CanItem : IoItemBase, ICanItem
{
    public IoOperand? CanType { get; set; }

    public IoText? DataMask { get; set; }

    public IoCanId? CanId { get; set; }

    public IoOperand? CanSrc { get; set; }

    public IoLevel? TimeInterval { get; set; }

    [JsonIgnore]
    public override IEnumerable<ILayoutElement> ChildElements =>
        base.ChildElements
            .ConcatSafe(CanType)
            .ConcatSafe(CanSrc)
            .ConcatSafe(DataMask)
            .ConcatSafe(CanId)
            .ConcatSafe(TimeInterval);

    /// <summary>
    /// Translates this item's own texts first, then each translatable element that FindAllElements
    /// returns for it.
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
