/*
 * Fills the optional header and then loads the Bluetooth slots and device kinds from the parser.
 * Pruning touches only the header, and removal depends on the loaded slots, so CanRemove is only
 * meaningful after Fill.
 */
using System.Xml.Serialization;
using MetadataGenerator.Models.Base.Io;

namespace MetadataGenerator.Models.Layout.Bluetooth;

/// <summary>
/// The Bluetooth slots and pairable device kinds of the configuration, under an optional header.
/// </summary>
public class BluetoothView : ILayoutElement
{
    [XmlAttribute]
    public string IoBlockName { get; set; }

    public GroupPanel Header { get; set; }

    public LinkBox LinkBox { get; set; }

    /// <summary>
    /// Not read from XML; Fill sets it from the parser.
    /// </summary>
    [XmlIgnore]
    public List<BtItem> BtItems { get; set; } = [];

    [XmlIgnore]
    public List<BtDevice> BtDevices { get; set; } = [];

    public void RemoveEmptyComponents(ConfigurationContext context)
    {
        Header?.RemoveEmptyComponents(() => Header = null, context);
    }

    /// <summary>
    /// A view with devices or a header but no slots is still removable.
    /// </summary>
    public bool CanRemove(ConfigurationContext context) => BtItems.Count == 0;

    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        Header?.Fill(layoutContext, containerContext);
        // Each Fill replaces both lists rather than appending to them.
        BtItems = layoutContext.UiItemsParser.GetBtItems();
        BtDevices = layoutContext.UiItemsParser.GetBtDevices();
    }
}
