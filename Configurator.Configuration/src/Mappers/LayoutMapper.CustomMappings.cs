/*
 * Declares, as bodiless partial methods, the conversions from the metadata generator's models to
 * the layout models, and Mapperly's source generator writes their bodies. They cover Bluetooth
 * items, eco-calculator parameters, sliders, schedules, tables, collections, I/O items, pins,
 * triggers and geofences. Methods marked UserMapping with Default = true become the mapping for
 * their type pair whenever several exist, so generated code for nested members of those types goes
 * through them. A few MapProperty attributes name source and target members explicitly. The class
 * is partial, so these declarations join the rest of LayoutMapper as one type.
 */
using System.CodeDom.Compiler;
using Configurator.Base;
using Configurator.Configuration.Extensions;
using Configurator.Configuration.Helpers;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Bluetooth;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.CustomScenario;
using Configurator.LayoutModels.EcoCalculatorModels;
using Configurator.LayoutModels.Geofence;
using Configurator.LayoutModels.Geofence.Table;
using Configurator.LayoutModels.GenericTable;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.Localization;
using Configurator.LayoutModels.Slider;
using Configurator.LayoutModels.Table;
using Riok.Mapperly.Abstractions;

namespace Configurator.Configuration.Mappers;

public partial class LayoutMapper : ILayoutMapper
{
  /// <summary>
  /// Readonly and set once per instance, so it cannot be replaced after construction.
  /// </summary>
  private readonly Microsoft.Extensions.Logging.ILogger _logger = LoggingFacade.GetCurrentClassLogger();

  /// <summary>
  /// Unlike the logger this field is not readonly, so FtIoParameterIdsResolver is only its starting
  /// value.
  /// </summary>
  private IIoParameterIdsResolver _ioParameterIdsResolver = new FtIoParameterIdsResolver();

#region Custom Mapping Methods

#region BtItem

  /// <summary>
  /// Default = true makes this the mapping reused for any metadata BtItem collection that must
  /// become a layout BtItem list.
  /// </summary>
  [UserMapping(Default = true)]
  private partial List<LayoutModels.Bluetooth.BtItem> MapToListOfBtItem(IReadOnlyCollection<MetadataGenerator.Models.Base.Io.BtItem> source);

  /// <summary>
  /// Source and target use the same metadata BtDevice element type, so no layout model is produced
  /// here.
  /// </summary>
  private partial List<MetadataGenerator.Models.Base.Io.BtDevice> MapToListOfBtDevice(List<MetadataGenerator.Models.Base.Io.BtDevice> source);

  /// <summary>
  /// Same-type list mapping, as with BtDevice above.
  /// </summary>
  private partial List<MetadataGenerator.Models.Base.Io.ScenarioIo> MapToListOfScenarioIo(List<MetadataGenerator.Models.Base.Io.ScenarioIo> source);

  private partial List<MetadataGenerator.Models.Base.Io.BtScenarioElement> MapToListOfBtScenarioElement(List<MetadataGenerator.Models.Base.Io.BtScenarioElement> source);

  private partial OutputParameters MapToOutputParameters(MetadataGenerator.Models.Layout.EcoCalculatorModels.OutputParameters source);

  private partial InputParameters MapToInputParameters(MetadataGenerator.Models.Layout.EcoCalculatorModels.InputParameters source);

  /// <summary>
  /// nameof yields only the member name, so each pair resolves to equal strings such as Default to
  /// Default. These four members are thus tied explicitly and not left to name matching.
  /// </summary>
  [MapProperty(
  nameof(LayoutModels.EcoCalculatorModels.WeightParameters.Default),
  nameof(MetadataGenerator.Models.Layout.EcoCalculatorModels.WeightParameters.Default))]
  [MapProperty(
  nameof(LayoutModels.EcoCalculatorModels.WeightParameters.Min),
  nameof(MetadataGenerator.Models.Layout.EcoCalculatorModels.WeightParameters.Min))]
  [MapProperty(
  nameof(LayoutModels.EcoCalculatorModels.WeightParameters.Max),
  nameof(MetadataGenerator.Models.Layout.EcoCalculatorModels.WeightParameters.Max))]
  [MapProperty(
  nameof(LayoutModels.EcoCalculatorModels.WeightParameters.Increment),
  nameof(MetadataGenerator.Models.Layout.EcoCalculatorModels.WeightParameters.Increment))]
  [UserMapping(Default = true)]
  private partial WeightParameters MapToWeightParameters(MetadataGenerator.Models.Layout.EcoCalculatorModels.WeightParameters source);

  /// <summary>
  /// Maps a plural-named PowerParameters source to a singular PowerParameter target, and it is the
  /// default for that pair.
  /// </summary>
  [UserMapping(Default = true)]
  private partial LayoutModels.EcoCalculatorModels.PowerParameter MapToPowerParameter(MetadataGenerator.Models.Layout.EcoCalculatorModels.PowerParameters source);

  #region Component

  [UserMapping(Default = true)]
  private partial List<LayoutModels.Component> MapToListOfComponent1(IReadOnlyCollection<MetadataGenerator.Models.Base.Component> source);

  #endregion

  #region Thumb

  /// <summary>
  /// Slider thumbs and intervals are returned as arrays, not lists.
  /// </summary>
  [UserMapping(Default = true)]
  private partial LayoutModels.Slider.Thumb[] MapToThumbArray(IReadOnlyCollection<MetadataGenerator.Models.Layout.SliderModels.Thumb> source);

  [UserMapping(Default = true)]
  private partial LayoutModels.Slider.Interval[] MapToIntervalArray(IReadOnlyCollection<MetadataGenerator.Models.Layout.SliderModels.Interval> source);
  #endregion

  #region Weekday

  [UserMapping(Default = true)]
  private partial List<LayoutModels.ScheduleModels.Weekday> MapToListOfWeekday1(IReadOnlyCollection<MetadataGenerator.Models.Layout.ScheduleModels.Weekday> source);

  #endregion

  #region Table

  [UserMapping(Default = true)]
  private partial List<LayoutModels.Table.Column> MapToListOfColumn(IReadOnlyCollection<MetadataGenerator.Models.Base.Table.Column> source);

  #endregion

  #region Collections

  [UserMapping(Default = true)]
  private partial List<LayoutModels.Collection.CollectionItem> MapToListOfCollectionItem(IReadOnlyCollection<MetadataGenerator.Models.Collections.CollectionItem> source);

  #endregion

  #region FileDataType

  /// <summary>
  /// Marked as the default single-item mapping, so the list mapping below can use it for each
  /// element.
  /// </summary>
  [UserMapping(Default = true)]
  private partial LayoutModels.FileDataType MapToFileDataType(MetadataGenerator.Models.Base.FileDataType source);

  [UserMapping(Default = true)]
  private partial List<LayoutModels.FileDataType> MapToListOfFileDataType(IReadOnlyCollection<MetadataGenerator.Models.Base.FileDataType> source);

  #endregion

  #region IoItem

  /// <summary>
  /// Keys stay strings while int values become strings, so {"a": 3} becomes {"a": "3"}.
  /// </summary>
  private partial Dictionary<string, string> MapToDictionaryOfStringAndString(IReadOnlyDictionary<string, int> source);

  #region IoCustom

  private partial List<LayoutModels.IoItems.IoCustom> MapToListOfIoCustom(IReadOnlyCollection<MetadataGenerator.Models.Base.Io.IoCustom> source);

  #endregion

  /// <summary>
  /// Converts a plain string into a UIWidgetType enum member.
  /// </summary>
  private partial UIWidgetType MapToUIWidgetType(string source);

  #endregion

  #region GenericTable.RowBase

  private partial List<LayoutModels.GenericTable.RowBase> MapToListOfRowBase(IReadOnlyCollection<MetadataGenerator.Models.Layout.GenericTable.RowBase> source);

  #endregion

  /// <summary>
  /// Both element types are the same Configurator.Base.Device type.
  /// </summary>
  private partial List<Configurator.Base.Device.TableLabelProps> MapToListOfTableLabelProps(IReadOnlyCollection<Configurator.Base.Device.TableLabelProps> source);

  private partial List<Configurator.LayoutModels.Tab> MapToListOfTab(IReadOnlyCollection<MetadataGenerator.Models.Layout.Tab> source);

  private partial LayoutModels.DevicePin MapToDevicePin(MetadataGenerator.Models.PinConfiguration.DevicePin source);

  /// <summary>
  /// The array form is the default, so pin arrays nested in other models map through it.
  /// </summary>
  [UserMapping(Default = true)]
  private partial LayoutModels.DevicePin[] MapToDevicePinArray(MetadataGenerator.Models.PinConfiguration.DevicePin[] source);

  private partial Trigger[] MapToTriggerArray(MetadataGenerator.Models.Layout.CustomScenario.Trigger[] source);


  /// <summary>
  /// The source type is CoordinateIds and the target is Coordinate. The attributes tie Longitude to
  /// Longitude and Latitude to Latitude.
  /// </summary>
  [MapProperty(
  nameof(MetadataGenerator.Models.Layout.Geofence.CoordinateIds.Longitude),
  nameof(global::Configurator.LayoutModels.Geofence.Coordinate.Longitude))]
  [MapProperty(
  nameof(MetadataGenerator.Models.Layout.Geofence.CoordinateIds.Latitude),
  nameof(global::Configurator.LayoutModels.Geofence.Coordinate.Latitude))]
  [UserMapping(Default = true)]
  private partial Coordinate MapToCoordinate(MetadataGenerator.Models.Layout.Geofence.CoordinateIds source);

  /// <summary>
  /// Array form of the coordinate mapping above.
  /// </summary>
  private partial Coordinate[] MapToCoordinateArray(MetadataGenerator.Models.Layout.Geofence.CoordinateIds[] source);

  private partial List<GeofenceRow> MapToListOfGeofenceRow(IReadOnlyCollection<MetadataGenerator.Models.Layout.Geofence.GeofenceRow> source);

  /// <summary>
  /// The source is nullable and the result type is not, so the mapper's null-handling settings
  /// decide what a null input gives.
  /// </summary>
  [UserMapping(Default = true)]
  private partial LayoutModels.Geofence.FileTable MapToFileTable(MetadataGenerator.Models.Base.Geofence.FileTable? source);

  /// <summary>
  /// List form of the FileTable mapping above.
  /// </summary>
  private partial List<LayoutModels.Geofence.FileTable> MapToListOfFileTable(IReadOnlyCollection<MetadataGenerator.Models.Base.Geofence.FileTable> source);

#endregion

#endregion
}
