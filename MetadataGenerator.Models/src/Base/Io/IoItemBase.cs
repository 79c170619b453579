/*
 * Base for I/O table rows, holding the ID, template and text attributes plus the priority and
 * operand children. Derived items extend pruning and ID resolution by calling these methods first,
 * and fall back to this lookup for names they don't handle. IoId is the shared state:
 * ResolveParameterIds may derive it from AvlId, and every child ID is an offset from it.
 */
using System.Xml.Serialization;
using MetadataGenerator.Models.Base.Table;
using MetadataGenerator.Models.Enum;

namespace MetadataGenerator.Models.Base.Io;

public class IoItemBase : Component
{
    protected const string CurrentValueColumnName = "CurrentValue";
    protected const string NameColumnName = "Name";

    [XmlIgnore]
    public virtual string Prefix => "Io";

    [XmlAttribute]
    public int IoId { get; set; }

    [XmlAttribute]
    public string SmsEventId { get; set; }

    [XmlAttribute("IOTemplate")]
    public string IoTemplate { get; set; }

    [XmlAttribute]
    public string DefaultText { get; set; }

    [XmlAttribute]
    public string? CustomIoItemName { get; set; }

    [XmlElement]
    public IoPriority Priority { get; set; }

    [XmlElement]
    public IoOperand Operand { get; set; }

    public override void RemoveEmptyComponents(ConfigurationContext context)
    {
        Priority?.RemoveEmptyComponents(() => Priority = null, context);
        Operand?.RemoveEmptyComponents(() => Operand = null, context);
    }

    public override bool CanRemove(ConfigurationContext context)
    {
        // Only the children decide removability; the attributes are ignored.
        return Priority == null && Operand == null;
    }

    /// <summary>
    /// Name and CurrentValue produce new components on each call. The label's switch ID is the
    /// priority's parameter ID, or 0 without a priority.
    /// </summary>
    public virtual bool TryGetComponent(string name, out Component? component)
    {
        component = name switch
        {
            NameColumnName => new TableLabel() { Label = Name, SwitchId = Priority?.ParameterId ?? 0 },
            CurrentValueColumnName => new Component() { ComponentType = ComponentType.ValueMonitor, AvlId = AvlId, ParameterId = 0 },
            nameof(Priority) when Priority != null => Priority,
            nameof(Operand) when Operand != null => Operand,
            _ => null
        };
        component?.CopyVisibilityFrom(this);

        return component != null;
    }

    public virtual void ResolveParameterIds()
    {
        // An explicit IoId is kept. AvlId 25 gives 25*100+1000000=1002500, so Priority=1002500 and
        // Operand=1002503.
        if (AvlId > 0 && IoId == 0)
            IoId = AvlId * 100 + 1000000;

        if (Priority != null)
            Priority.ParameterId = FtIoParameterIdsResolver.GetPriorityParameterId(IoId);
        if (Operand != null)
            Operand.ParameterId = FtIoParameterIdsResolver.GetOperandParameterId(IoId);
    }
}
