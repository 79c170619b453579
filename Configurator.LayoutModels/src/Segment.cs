using System.Text.Json.Serialization;
using Configurator.LayoutModels.Bluetooth;
using Configurator.LayoutModels.EcoCalculatorModels;
using Configurator.LayoutModels.Geofence;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.Lls;
using Configurator.LayoutModels.ScheduleModels;
using Configurator.LayoutModels.Search;
using Configurator.LayoutModels.Slider;
using Configurator.LayoutModels.Table;

namespace Configurator.LayoutModels;

/// <summary>
/// One row of a block. Usually one of its parts is set; the others stay null.
/// </summary>
public class Segment : ILayoutElement
{
    public int Index { get; set; }
    public bool IsRange { get; set; }
    public double RatioExponent { get; set; }
    public Component? Component { get; set; }
    public GroupBox? GroupBox { get; set; }
    public Modal? Modal { get; set; }
    public EcoCalculator? EcoCalculator { get; set; }
    public Schedule? Schedule { get; set; }
    public PasswordBox? PasswordBox { get; set; }
    public RangeSlider? RangeSlider { get; set; }
    public LlsCalibration? LlsCalibration { get; set; }
    public BluetoothView? BluetoothView { get; set; }
    public IoItem? IoItem { get; set; }
    public CanItem? CanItem { get; set; }
    public TableControl? Table { get; set; }
    public LinkBox? LinkBox { get; set; }
    public Label? Label { get; set; }
    public BaseManualGeofence? ManualGeofence { get; set; }
    public Button? Button { get; set; }
    public UIWidget? UIWidget { get; set; }
    public CustomScenario.CustomScenario? CustomScenario { get; set; }
    public GenericTable.GenericTable? GenericTable { get; set; }
    public Tabs? Tabs { get; set; }
    public InlineComponents? InlineComponents { get; set; }
    public List<Weekday>? Weekdays { get; set; }

    [JsonIgnore]
    public virtual IEnumerable<ILayoutElement> ChildElements
    {
        get
        {
            // Nulls are allowed here and removed by OfType below. A new part property must be
            // added to this list too, or traversal will skip it.
            ILayoutElement?[] parts =
            [
                Component, GroupBox, Modal, EcoCalculator, Schedule, PasswordBox, RangeSlider, LlsCalibration,
                BluetoothView, IoItem, CanItem, Table, LinkBox, Label, ManualGeofence, Button, UIWidget,
                CustomScenario, GenericTable, Tabs, InlineComponents
            ];
            // Weekdays always come after the other parts; a null list adds nothing.
            return parts.OfType<ILayoutElement>().Concat(Weekdays ?? []);
        }
    }

    /// <summary>
    /// Sorts the children that have a display order of their own.
    /// </summary>
    public void OrderComponents()
    {
        // Only GroupBox and Schedule are ordered; other parts keep their stored order.
        GroupBox?.OrderComponents();
        Schedule?.OrderComponents();
    }
}
