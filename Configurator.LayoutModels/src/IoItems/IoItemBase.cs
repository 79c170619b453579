/*
 * Holds the fields shared by IO items, such as ids, texts, and the priority and operand
 * components. These are localized through Localized, and subclasses extend ChildElements.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Localization;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels.IoItems;

public class IoItemBase : Localized, IWithAvlId, IIoItemBase, ILayoutElement
{
    public int IoId { get; set; }

    public int SmsEventId { get; set; }

    public string? IoTemplate { get; set; }

    public string? DefaultText { get; set; }

    public string? Units { get; set; }

    public bool ExternalData { get; set; }

    public string? CommandMask { get; set; }

    public string? ValueConverter { get; set; }

    public IoPriority? Priority { get; set; }

    public IoOperand? Operand { get; set; }

    /// <summary>
    /// Yields Priority, then Operand, skipping any that is null; overrides append their own
    /// children after these.
    /// </summary>
    public virtual IEnumerable<ILayoutElement> ChildElements
    {
        get
        {
            if (Priority != null)
            {
                yield return Priority;
            }

            if (Operand != null)
            {
                yield return Operand;
            }
        }
    }

    public int AvlId { get; set; }

    /// <summary>
    /// Mirrors IoId. Because of WhenWritingDefault, it is left out of JSON output when IoId is 0.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public int ParameterId => IoId;

    /// <summary>
    /// After the base translation, an empty Description takes the translated Tooltip, so an item
    /// with only a tooltip text still carries a description.
    /// </summary>
    public override void Translate(IConfigurationTranslator translator)
    {
        base.Translate(translator);

        if (string.IsNullOrEmpty(Description))
        {
            Description = Tooltip;
        }
    }
}
