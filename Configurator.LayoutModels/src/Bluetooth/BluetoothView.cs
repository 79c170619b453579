/*
 * Describes a Bluetooth layout element: its items and optional link box are exposed lazily as
 * child elements, and BtDevice records which scenarios a BLE device type allows.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Search;

namespace Configurator.LayoutModels.Bluetooth;

public class BluetoothView : ILayoutElement
{
    public string? IoBlockName { get; set; }
    public GroupBox? Header { get; set; }
    public List<BtItem> BtItems { get; set; } = [];
    public List<BtDevice> BtDevices { get; set; } = [];
    public LinkBox? LinkBox { get; set; }
    public string? IoBaseLayout { get; set; }
    public string? Tooltip { get; set; }

    /// <summary>
    /// JsonIgnore keeps these derived children out of serialized output, so items are not written a
    /// second time.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<ILayoutElement>? ChildElements
    {
        // Only items and the link box are children; header and device list are not walked.
        get
        {
            foreach (var item in BtItems)
                yield return item;

            // A null link box is skipped, so with no items the sequence is empty rather than null.
            if (LinkBox is not null)
                yield return LinkBox;
        }
    }
}

public class BtDevice
{
    public BleDeviceType DeviceType { get; set; }
    public List<BleScenarioType> AllowedScenarios { get; set; } = [];
}
