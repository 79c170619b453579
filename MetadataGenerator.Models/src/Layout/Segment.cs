using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Base.Table;
using MetadataGenerator.Models.Layout.Bluetooth;
using MetadataGenerator.Models.Layout.EcoCalculatorModels;
using MetadataGenerator.Models.Layout.Geofence;
using MetadataGenerator.Models.Layout.ScheduleModels;
using MetadataGenerator.Models.Layout.SliderModels;

namespace MetadataGenerator.Models.Layout;

/// <summary>
/// One place of a block. It shows the parameter it references (ParameterId, else MirrorId, Guid or
/// GeofenceId), a table parameter in Table, or one of the items written inside it.
/// </summary>
public class Segment : ILayoutElement
{
    /// <summary>
    /// An absent attribute reads as 0 here and in MirrorId, and as null in Guid and GeofenceId.
    /// </summary>
    [XmlAttribute]
    public int ParameterId { get; set; }

    [XmlAttribute]
    public int MirrorId { get; set; }

    [XmlAttribute]
    public string Guid { get; set; }

    [XmlAttribute]
    public string GeofenceId { get; set; }

    /// <summary>
    /// The referenced parameter, resolved by Fill.
    /// </summary>
    [XmlIgnore]
    public Component Component { get; set; }

    /// <summary>
    /// Element names follow the property names, so the GroupPanel is written as GroupBox and the
    /// ModalPanel as Modal.
    /// </summary>
    public GroupPanel GroupBox { get; set; }

    public ModalPanel Modal { get; set; }

    public EcoCalculator EcoCalculator { get; set; }

    public Schedule Schedule { get; set; }

    public PasswordBox PasswordBox { get; set; }

    public RangeSlider RangeSlider { get; set; }

    public LlsCalibration LlsCalibration { get; set; }

    public BluetoothView BluetoothView { get; set; }

    /// <summary>
    /// An IO item, given by its AvlId (or IoId) and resolved by Fill.
    /// </summary>
    public IOItem IOItem { get; set; }

    public CanItem CanItem { get; set; }

    public TableControl Table { get; set; }

    public LinkBox LinkBox { get; set; }

    public Label Label { get; set; }

    /// <summary>
    /// The element name chooses which of the two geofence types is created.
    /// </summary>
    [XmlElement("ManualGeofence", typeof(ManualGeofence))]
    [XmlElement("BaseManualGeofence", typeof(BaseManualGeofence))]
    public BaseManualGeofence ManualGeofence { get; set; }

    public CommandButton Button { get; set; }

    public UIWidget UIWidget { get; set; }

    public CustomScenario.CustomScenario CustomScenario { get; set; }

    public GenericTable.GenericTable GenericTable { get; set; }

    public Tabs Tabs { get; set; }

    /// <summary>
    /// Weekday elements sit directly in the segment with no wrapping element; a null list counts as
    /// empty in CanRemove.
    /// </summary>
    [XmlElement("Weekday")]
    public List<Weekday> Weekdays { get; set; }

    [XmlElement("Inline")]
    public InlineComponents InlineComponents { get; set; }

    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        var parser = layoutContext.UiItemsParser;
        // One lookup serves the segment: a table parameter goes to Table and anything else to
        // Component, never both.
        if (parser.TryGetParameter(new ParameterRequest(this, containerContext.GeozoneId, containerContext.MarkToKeep), out var component))
        {
            if (component is TableControl table)
                Table = table;
            else
                Component = component;
        }

        // AvlId is tried first and IoId only when that finds nothing; with no match the written
        // item is kept as deserialized, unresolved.
        if (IOItem != null && (parser.GetIoItemByAvlId(IOItem.AvlId) ?? parser.GetIoItemById(IOItem.IoId)) is { } ioItem)
        {
            ioItem.ResolveParameterIds();
            IOItem = ioItem;
        }

        // CAN items use the same lookup order as IO items.
        if (CanItem != null && (parser.GetCanItemByAvlId(CanItem.AvlId) ?? parser.GetCanItemById(CanItem.IoId)) is { } canItem)
        {
            canItem.ResolveParameterIds();
            CanItem = canItem;
        }

        // Schedule, RangeSlider, LinkBox, UIWidget, Weekdays, Table and the resolved Component are
        // not filled here; null entries are skipped.
        ILayoutElement[] children = [GroupBox, Modal, EcoCalculator, PasswordBox, LlsCalibration, BluetoothView, Label, ManualGeofence, Button, CustomScenario, GenericTable, Tabs, InlineComponents];
        foreach (var child in children)
        {
            child?.Fill(layoutContext, containerContext);
        }
    }

    /// <summary>
    /// Each callback clears only its own property once that part ends up empty. Schedule,
    /// RangeSlider, LinkBox, UIWidget and Weekdays are not cleared here, so a segment holding one
    /// of them keeps CanRemove false.
    /// </summary>
    public void RemoveEmptyComponents(ConfigurationContext context)
    {
        Component?.RemoveEmptyComponents(() => Component = null, context);
        GroupBox?.RemoveEmptyComponents(() => GroupBox = null, context);
        Modal?.RemoveEmptyComponents(() => Modal = null, context);
        EcoCalculator?.RemoveEmptyComponents(() => EcoCalculator = null, context);
        PasswordBox?.RemoveEmptyComponents(() => PasswordBox = null, context);
        LlsCalibration?.RemoveEmptyComponents(() => LlsCalibration = null, context);
        BluetoothView?.RemoveEmptyComponents(() => BluetoothView = null, context);
        IOItem?.RemoveEmptyComponents(() => IOItem = null, context);
        CanItem?.RemoveEmptyComponents(() => CanItem = null, context);
        Table?.RemoveEmptyComponents(() => Table = null, context);
        Label?.RemoveEmptyComponents(() => Label = null, context);
        ManualGeofence?.RemoveEmptyComponents(() => ManualGeofence = null, context);
        Button?.RemoveEmptyComponents(() => Button = null, context);
        CustomScenario?.RemoveEmptyComponents(() => CustomScenario = null, context);
        GenericTable?.RemoveEmptyComponents(() => GenericTable = null, context);
        Tabs?.RemoveEmptyComponents(() => Tabs = null, context);
        InlineComponents?.RemoveEmptyComponents(() => InlineComponents = null, context);
    }

    /// <summary>
    /// A segment is removable once nothing is left to show in it.
    /// </summary>
    public bool CanRemove(ConfigurationContext context) =>
        Component == null && GroupBox == null && Modal == null && EcoCalculator == null && Schedule == null
        && PasswordBox == null && RangeSlider == null && LlsCalibration == null && BluetoothView == null && IOItem == null && CanItem == null
        && Table == null && LinkBox == null && Label == null && ManualGeofence == null && Button == null
        && UIWidget == null && CustomScenario == null && GenericTable == null && Tabs == null
        && (Weekdays?.Count ?? 0) == 0 && InlineComponents == null;
}

/// <summary>
/// Segments shown as a list of SMS events.
/// </summary>
public class SmsEventList : ILayoutElement
{
    [XmlElement("Segment")]
    public List<Segment> Segments { get; set; } = [];

    public void RemoveEmptyComponents(ConfigurationContext context) => Segments?.RemoveEmptyComponents(context);

    /// <summary>
    /// A null list counts as empty.
    /// </summary>
    public bool CanRemove(ConfigurationContext context) => (Segments?.Count ?? 0) == 0;

    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        foreach (var segment in Segments ?? [])
        {
            segment.Fill(layoutContext, containerContext);
        }
    }
}

/// <summary>
/// A tab of a Tabs item; it holds what a segment holds.
/// </summary>
public class Tab : Segment, IDependable
{
    [XmlAttribute]
    public string Name { get; set; }

    /// <summary>
    /// Not serialized. The tab's Name is also its localization key, so renaming a tab changes its
    /// key.
    /// </summary>
    [XmlIgnore]
    public string LocalizationKey => Name;

    /// <summary>
    /// These dependency attributes are kept as the strings written; nothing in this class reads
    /// them.
    /// </summary>
    [XmlAttribute]
    public string VisibilityDependOn { get; set; }

    [XmlAttribute]
    public string VisibilityDependOnId { get; set; }

    [XmlAttribute]
    public string VisibilityDependOnValues { get; set; }

    [XmlAttribute]
    public string VisibilityDependOnMask { get; set; }

    [XmlAttribute]
    public string InvisibilityDependOnValues { get; set; }

    [XmlAttribute]
    public string DisableOnValues { get; set; }

    [XmlAttribute]
    public string VisibilityDependOnIdDelta { get; set; }

    [XmlAttribute]
    public string DependsOnList { get; set; }

    [XmlAttribute]
    public string GoToTooltip { get; set; }
}

public class Tabs : ILayoutElement
{
    [XmlElement("Tab")]
    public List<Tab> TabItems { get; set; } = [];

    public void RemoveEmptyComponents(ConfigurationContext context) => TabItems?.RemoveEmptyComponents(context);

    public bool CanRemove(ConfigurationContext context) => (TabItems?.Count ?? 0) == 0;

    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        foreach (var tab in TabItems ?? [])
        {
            tab.Fill(layoutContext, containerContext);
        }
    }
}
