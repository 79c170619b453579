using Riok.Mapperly.Abstractions;
using MG = MetadataGenerator.Models;

namespace Configurator.Configuration.Mappers;

// The metadata models (MetadataGenerator.Models) carry no nullable annotations, so Mapperly sees
// their list items and members as nullable (T?) and, finding no mapping from T? to the layout type,
// would generate a plain copy of its own that skips the post-processing of the mappings named here
// (subtypes, indices, localization keys, IO parameter ids). These hand each non-null item to them.
public partial class LayoutMapper
{
    private LayoutModels.MenuItem MapNullable(MG.Layout.MenuItem? src) => src == null ? null! : MapToMenuItem(src);

    private LayoutModels.Frame MapNullable(MG.Layout.Frame? src) => src == null ? null! : MapToFrame(src);

    private LayoutModels.Block MapNullable(MG.Layout.Block? src) => src == null ? null! : MapToBlock(src);

    private LayoutModels.Segment MapNullable(MG.Layout.Segment? src) => src == null ? null! : MapToSegment2(src);

    private LayoutModels.Component MapNullable(MG.Base.Component? src) => src == null ? null! : MapToComponent(src);

    private LayoutModels.Accordion MapNullable(MG.Layout.Accordion? src) => src == null ? null! : MapToAccordion(src);

    private LayoutModels.Banners.Banner MapNullable(MG.Layout.Banners.Banner? src) => src == null ? null! : MapToBanner(src);

    private LayoutModels.Search.LinkBox MapNullable(MG.Layout.LinkBox? src) => src == null ? null! : MapToLinkBox(src);

    private LayoutModels.Slider.Interval MapNullable(MG.Layout.SliderModels.Interval? src) => src == null ? null! : MapToInterval(src);

    private LayoutModels.ScheduleModels.Weekday MapNullable(MG.Layout.ScheduleModels.Weekday? src) => src == null ? null! : MapToWeekday(src);

    private LayoutModels.IoItems.IoCustom MapNullable(MG.Base.Io.IoCustom? src) => src == null ? null! : MapToIoCustom(src);

    [UserMapping(Default = true)]
    private LayoutModels.GenericTable.RowBase MapNullable(MG.Layout.GenericTable.RowBase? src) => src == null ? null! : MapToRowBase(src);

    private LayoutModels.Geofence.Table.GeofenceRow MapNullable(MG.Layout.Geofence.GeofenceRow? src) => src == null ? null! : MapToGeofenceRow(src);

    private LayoutModels.CustomScenario.Trigger MapNullable(MG.Layout.CustomScenario.Trigger? src) => src == null ? null! : MapToTrigger(src);

    private LayoutModels.Collection.CollectionConfiguration? MapCollectionConfig(MG.Collections.CollectionConfiguration? src) => src == null ? null : MapToCollectionConfiguration(src);

    private static int[] MapScenarioIoItems1(List<MG.Base.Io.ScenarioIo?>? sourceList) => sourceList == null ? [] : MapScenarioIoItems(sourceList!);

    private static Dictionary<LayoutModels.Bluetooth.BleScenarioType, LayoutModels.Bluetooth.BtScenarioElement> MapScenarioElements1(List<MG.Base.Io.BtScenarioElement?>? sourceList) =>
        sourceList == null ? [] : MapScenarioElements(sourceList!);
}
