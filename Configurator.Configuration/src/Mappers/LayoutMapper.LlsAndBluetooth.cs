using System.Diagnostics.CodeAnalysis;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Bluetooth;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Lls;
using Configurator.LayoutModels.List;
using Riok.Mapperly.Abstractions;

namespace Configurator.Configuration.Mappers;

public partial class LayoutMapper : ILayoutMapper
{
    /// <summary>
    /// Map from MetadataGenerator.Models.Base.LlsCalibration To LayoutModels.Lls.LlsCalibration
    /// </summary>
    /// <param name="source">MetadataGenerator.Models.Base.LlsCalibration</param>
    /// <returns>LayoutModels.Lls.LlsCalibration</returns>
    [UnconditionalSuppressMessage("Trimming", "IL2026:The xmlPath param is passed through to XmlSerializer",
        Justification = "Map can't reach here, because of configured reflection settings")]
    [UnconditionalSuppressMessage("Trimming", "IL2091:The type parameter 'T' is passed through \"xmlPath\" param.",
        Justification = "Map can't reach here, because of configured reflection settings")]
    [MapProperty(nameof(LlsCalibration.Min), nameof(LlsCalibration.Min), Use = nameof(ParseStringToDoubleInvariant))]
    [MapProperty(nameof(LlsCalibration.Max), nameof(LlsCalibration.Max), Use = nameof(ParseStringToDoubleInvariant))]
    [MapProperty(nameof(LlsCalibration.Increment), nameof(LlsCalibration.Increment), Use = nameof(ParseStringToDoubleInvariant))]
    [MapPropertyFromSource(nameof(LlsCalibration.MinId), Use = nameof(ParseMinIdNullable))]
    [MapPropertyFromSource(nameof(LlsCalibration.MaxId), Use = nameof(ParseMaxIdNullable))]
    [MapProperty(nameof(LlsCalibration.TextMinLength), nameof(LlsCalibration.TextMinLength), Use = nameof(ParseStringToInt))]
    [MapProperty(nameof(LlsCalibration.TextMaxLength), nameof(LlsCalibration.TextMaxLength), Use = nameof(ParseStringToInt))]
    [MapProperty(nameof(LlsCalibration.CollectionConfig), nameof(LlsCalibration.CollectionConfig), Use = nameof(MapCollectionConfig))]
    [MapProperty(nameof(LlsCalibration.ListConfig), nameof(LlsCalibration.ListConfig), Use =nameof(MapListConfigToListConfiguration))]
    private partial LlsCalibration Map(MetadataGenerator.Models.Base.LlsCalibration source);

    /// <summary>
    /// Map from MetadataGenerator.Models.Layout.Bluetooth.BluetoothView To LayoutModels.Bluetooth.BluetoothView
    /// </summary>
    /// <param name="source">MetadataGenerator.Models.Layout.Bluetooth.BluetoothView</param>
    /// <returns>LayoutModels.Bluetooth.BluetoothView</returns>
    [UnconditionalSuppressMessage("Trimming", "IL2026:The xmlPath param is passed through to XmlSerializer",
        Justification = "Map can't reach here, because of configured reflection settings")]
    [UnconditionalSuppressMessage("Trimming", "IL2091:The type parameter 'T' is passed through \"xmlPath\" param.",
        Justification = "Map can't reach here, because of configured reflection settings")]
    [MapperIgnoreTarget(nameof(LayoutModels.Bluetooth.BluetoothView.IoBaseLayout))]
    [MapperIgnoreTarget(nameof(LayoutModels.Bluetooth.BluetoothView.Tooltip))]
    [MapPropertyFromSource(nameof(LayoutModels.Bluetooth.BluetoothView.BtItems), Use = nameof(MapToListOfBtItems))]
    [MapPropertyFromSource(nameof(LayoutModels.Bluetooth.BluetoothView.BtDevices), Use = nameof(MapToBtDevices))]
    private partial LayoutModels.Bluetooth.BluetoothView Map(MetadataGenerator.Models.Layout.Bluetooth.BluetoothView source);

    /// <summary>
    /// Map from Models.Base.Io.BtItem To LayoutModels.Bluetooth.BtItem
    /// </summary>
    /// <param name="source">Models.Base.Io.BtItem</param>
    /// <returns>LayoutModels.Bluetooth.BtItem</returns>
    [UnconditionalSuppressMessage("Trimming", "IL2026:The xmlPath param is passed through to XmlSerializer",
        Justification = "Map can't reach here, because of configured reflection settings")]
    [UnconditionalSuppressMessage("Trimming", "IL2091:The type parameter 'T' is passed through \"xmlPath\" param.",
        Justification = "Map can't reach here, because of configured reflection settings")]
    [MapPropertyFromSource(nameof(BtItem.BleName), Use = nameof(MapBtItemName))]
    [MapProperty(nameof(MetadataGenerator.Models.Base.Io.BtItem.Label), nameof(BtItem.LocalizationKey))]
    [MapperIgnoreTarget(nameof(LayoutModels.Component.DisableIfNoAccess))]
    private partial LayoutModels.Bluetooth.BtItem Map(MetadataGenerator.Models.Base.Io.BtItem source);
}
