using System.Globalization;
using Riok.Mapperly.Abstractions;

namespace Configurator.Configuration.Mappers;

// The conversions that the mapping attributes of the other LayoutMapper parts name in Use = ...
public partial class LayoutMapper
{
    /// <summary>
    /// An id of 0 names no parameter, so it becomes null.
    /// </summary>
    private static int? ParseMinIdNullable(MetadataGenerator.Models.Base.LlsCalibration source) => source.MinId == 0 ? null : source.MinId;

    private static int? ParseMaxIdNullable(MetadataGenerator.Models.Base.LlsCalibration source) => source.MaxId == 0 ? null : source.MaxId;

    /// <summary>
    /// Empty text gives 0; other text must be a whole number in the invariant culture.
    /// </summary>
    private static int ParseStringToInt(string? value) => string.IsNullOrEmpty(value) ? 0 : int.Parse(value, CultureInfo.InvariantCulture);

    private Configurator.LayoutModels.List.ListConfiguration? MapListConfigToListConfiguration(MetadataGenerator.Models.Lists.ListConfiguration? source) => source == null ? null : Map(source);

    /// <summary>
    /// "true" (any case) and "1" are true; anything else, an empty value included, is false.
    /// </summary>
    private static bool MapStringToBool(string? value) => value == "1" || bool.TryParse(value, out var result) && result;

    private static string? MapWidgetDetails(MetadataGenerator.Models.Layout.Widget? source) => source?.Details;

    /// <summary>
    /// These elements carry no name of their own in the metadata, so they are named after their kind.
    /// </summary>
    private static string MapName(object source) => source.GetType().Name;

    /// <summary>
    /// The Bluetooth view's slots and device kinds, read from the whole view.
    /// </summary>
    private List<Configurator.LayoutModels.Bluetooth.BtItem> MapToListOfBtItems(MetadataGenerator.Models.Layout.Bluetooth.BluetoothView source) => MapToListOfBtItem(source.BtItems ?? []);

    private static List<Configurator.LayoutModels.Bluetooth.BtDevice> MapToBtDevices(MetadataGenerator.Models.Layout.Bluetooth.BluetoothView source) => MapToBtDevice(source.BtDevices ?? []);

    /// <summary>
    /// In the metadata a password box is the password component itself; the layout's password box
    /// holds that component, which the password handling looks for.
    /// </summary>
    [MapPropertyFromSource(nameof(Configurator.LayoutModels.PasswordBox.Component), Use = nameof(MapToComponent))]
    private partial Configurator.LayoutModels.PasswordBox Map(MetadataGenerator.Models.Base.PasswordBox source);
}
