/*
 * Entry name paired with its localized name, both set only at initialization.
 */
namespace Configurator.LayoutModels.Bluetooth;

public class BleDeviceTypeEntry
{
    public string? EntryName { get; init; }
    public string? EntryLocalizedName { get; init; }
}
