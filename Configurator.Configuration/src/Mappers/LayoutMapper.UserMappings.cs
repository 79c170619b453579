/*
 * Supplies the hand-written Mapperly user mappings for a partial mapper that turns metadata models
 * into layout models. Each method marked as a default user mapping calls a Map overload first and
 * then fills in derived fields, such as localization keys, slug-based dependence names, disabled
 * flags on switchable items and resolved IO parameter ids. Component-like types all finish in
 * CreateAdditionalComponentProperties, which keeps collection, list and min/max data consistent.
 * The Bluetooth helpers parse names into enums without regard to case and drop entries that do not
 * parse.
 */
using System.Diagnostics.CodeAnalysis;
using Configurator.Configuration.Helpers;
using Configurator.Configuration.LayoutModifiers;
using Configurator.LayoutModels;
using Configurator.LayoutModels.CustomScenario;
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.Geofence;
using Configurator.LayoutModels.Geofence.Table;
using Configurator.LayoutModels.GenericTable;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.Localization;
using Configurator.ParameterEditor.ExtensionMethods;
using Configurator.Shared.Web.Helpers;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Base.Table;
using MetadataGenerator.Models.Layout;
using MetadataGenerator.Models.Layout.CustomScenario;
using MetadataGenerator.Models.Layout.ModelBases;
using Riok.Mapperly.Abstractions;
using CanItem = Configurator.LayoutModels.IoItems.CanItem;
using Component = Configurator.LayoutModels.Component;
using Geofence_BaseManualGeofence = MetadataGenerator.Models.Layout.Geofence.BaseManualGeofence;
using IoCanId = Configurator.LayoutModels.IoItems.IoCanId;
using IoCustom = Configurator.LayoutModels.IoItems.IoCustom;
using IoItems_IoLevel = MetadataGenerator.Models.Base.Io.IoLevel;
using IoItems_IoText = MetadataGenerator.Models.Base.Io.IoText;
using IoLevel = Configurator.LayoutModels.IoItems.IoLevel;
using IoOperand = Configurator.LayoutModels.IoItems.IoOperand;
using IoPriority = Configurator.LayoutModels.IoItems.IoPriority;
using IoText = Configurator.LayoutModels.IoItems.IoText;
using ISwitchable = Configurator.LayoutModels.ISwitchable;
using LayoutModels_Geofence_BaseManualGeofence = Configurator.LayoutModels.Geofence.BaseManualGeofence;
using LayoutModels_Geofence_ManualGeozone = Configurator.LayoutModels.Geofence.ManualGeozone;
using LayoutModels_Geofence_ShapeCoordinates = Configurator.LayoutModels.Geofence.ShapeCoordinates;
using LayoutModels_Search_LinkBox = Configurator.LayoutModels.Search.LinkBox;
using LayoutModels_UIWidget = Configurator.LayoutModels.UIWidget;
using LayoutModels_UIWidgetType = Configurator.LayoutModels.UIWidgetType;
using MetadataGenerator_Models_Base_Io_CanItem = MetadataGenerator.Models.Base.Io.CanItem;
using MetadataGenerator_Models_Base_Io_IOItem = MetadataGenerator.Models.Base.Io.IOItem;
using Models_Base_Certificates_CertificateComponent = MetadataGenerator.Models.Base.Certificates.CertificateComponent;
using Models_Base_Geofence_FileStructure = MetadataGenerator.Models.Base.Geofence.FileStructure;
using Models_Base_Io_BtDevice = MetadataGenerator.Models.Base.Io.BtDevice;
using Models_PinConfiguration_DevicePinConfiguration = MetadataGenerator.Models.PinConfiguration.DevicePinConfiguration;
using Tabs = Configurator.LayoutModels.Tabs;
using Trigger = Configurator.LayoutModels.CustomScenario.Trigger;

namespace Configurator.Configuration.Mappers
{
    public partial class LayoutMapper : ILayoutMapper
    {
        /// <summary>
        /// Picks a Map overload from the runtime type of src, then applies the shared component
        /// post-processing. The first matching arm wins, so more specific types must stay ahead of
        /// broader ones, with TypedFileTransfer before FileTransfer. Anything unmatched falls to
        /// the base Component overload.
        /// </summary>
        [UserMapping(Default = true)]
        private Component MapToComponent(MetadataGenerator.Models.Base.Component src)
        {
            var dest = src switch
            {
                TableLabel tl => Map(tl),
                MetadataGenerator.Models.Base.TypedFileTransfer tft => Map(tft),
                MetadataGenerator.Models.Base.FileTransfer ft => Map(ft),
                MetadataGenerator.Models.Base.MirrorComponent mc => Map(mc),
                TimePicker tp => Map(tp),
                MetadataGenerator.Models.Layout.InlineComponents ic => Map(ic),
                _ => Map(src),
            };

            // Runs for every branch of the switch, so each component subtype gets the same
            // localization key, collection and min/max handling.
            CreateAdditionalComponentProperties(src, dest);
            return dest;
        }

        /// <summary>
        /// Builds the row's dependence name from the source type name and its GeozoneId. For
        /// example, a row with GeozoneId 3 gets SlugGenerator.Generate("GeofenceRow", "3"). A null
        /// source throws before any mapping is done.
        /// </summary>
        [UserMapping(Default = true)]
        private GeofenceRow MapToGeofenceRow(MetadataGenerator.Models.Layout.Geofence.GeofenceRow src)
        {
            ArgumentNullException.ThrowIfNull(src);
            var dest = Map(src);
            dest.DependenceName = SlugGenerator.Generate(nameof(MetadataGenerator.Models.Layout.Geofence.GeofenceRow), $"{dest.GeozoneId}");
            return dest;
        }

        /// <summary>
        /// Has no UserMapping attribute and just forwards, so calls through it get the same
        /// post-processing as MapToIoItem.
        /// </summary>
        private IoItem MapToIoItem1(MetadataGenerator_Models_Base_Io_IOItem src) => MapToIoItem(src);

        /// <summary>
        /// Uses the item's Name as its localization key. It then resolves parameter ids through the
        /// shared resolver and finally copies the base key to child components. The copy is the
        /// last step, so it sees the key set just before it.
        /// </summary>
        [UserMapping(Default = true)]
        private IoItem MapToIoItem(MetadataGenerator_Models_Base_Io_IOItem src)
        {
            var ioItem = Map(src);
            ioItem.LocalizationKey = ioItem.Name;
            ComponentAfterMaps.ResolveIoItemParameterIds(ioItem, _ioParameterIdsResolver);
            ComponentAfterMaps.CopyIoItemBaseLocalizationKeyToChildComponents(ioItem, false);

            return ioItem;
        }

        /// <summary>
        /// Follows the same steps as MapToIoItem but uses the CAN-specific parameter id resolution.
        /// </summary>
        [UserMapping(Default = true)]
        private CanItem MapToCanItem(MetadataGenerator_Models_Base_Io_CanItem src)
        {
            var canItem = Map(src);
            canItem.LocalizationKey = canItem.Name;
            ComponentAfterMaps.ResolveCanItemParameterIds(canItem, _ioParameterIdsResolver);
            ComponentAfterMaps.CopyIoItemBaseLocalizationKeyToChildComponents(canItem, false);

            return canItem;
        }

        /// <summary>
        /// This and the next five IO mappings share one pattern: map directly, with no type
        /// dispatch, then apply the shared component post-processing.
        /// </summary>
        [UserMapping(Default = true)]
        private IoLevel MapToIoLevel(IoItems_IoLevel src)
        {
            var dest = Map(src);
            CreateAdditionalComponentProperties(src, dest);
            return dest;
        }

        [UserMapping(Default = true)]
        private IoText MapToIoText(IoItems_IoText src)
        {
            var dest = Map(src);
            CreateAdditionalComponentProperties(src, dest);
            return dest;
        }

        [UserMapping(Default = true)]
        private IoCanId MapToIoCanId(MetadataGenerator.Models.Base.Io.IoCanId src)
        {
            var dest = Map(src);
            CreateAdditionalComponentProperties(src, dest);
            return dest;
        }

        [UserMapping(Default = true)]
        private IoCustom MapToIoCustom(MetadataGenerator.Models.Base.Io.IoCustom src)
        {
            var dest = Map(src);
            CreateAdditionalComponentProperties(src, dest);
            return dest;
        }

        [UserMapping(Default = true)]
        private IoOperand MapToIoOperand(MetadataGenerator.Models.Base.Io.IoOperand src)
        {
            var dest = Map(src);
            CreateAdditionalComponentProperties(src, dest);
            return dest;
        }

        [UserMapping(Default = true)]
        private IoPriority MapToIoPriority(MetadataGenerator.Models.Base.Io.IoPriority src)
        {
            var dest = Map(src);
            CreateAdditionalComponentProperties(src, dest);
            return dest;
        }

        /// <summary>
        /// Takes the modal's localization key from the source Name rather than a label. Segments
        /// are numbered from zero in enumeration order, so three segments get indices 0, 1 and 2.
        /// The disabled marking runs after the numbering.
        /// </summary>
        [UserMapping(Default = true)]
        private Modal MapToModal(ModalPanel src)
        {
            var modal = Map(src);
            modal.LocalizationKey = src.Name;

            var index = 0;
            foreach (var segment in modal.Segments)
            {
                segment.Index = index;
                index++;
            }

            GenericAfterMaps.MarkFirstSwitchableItemAsDisabled(modal);

            return modal;
        }

        [UserMapping(Default = true)]
        private LayoutModels_UIWidget MapToUiWidget(MetadataGenerator.Models.Layout.UIWidget src)
        {
            var uiWidget = Map(src);
            // Matching is case-sensitive. A null or unknown type string falls back to Widget. A
            // numeric string parses to that number even when no enum member has it.
            uiWidget.Type = Enum.TryParse<LayoutModels_UIWidgetType>(src.Type, out var type) ? type : LayoutModels_UIWidgetType.Widget;

            return uiWidget;
        }

        /// <summary>
        /// The dependence name combines the trigger's Name and its mapped Index. For example, Name
        /// "T" with Index 2 gives SlugGenerator.Generate("T", "2"). This copy call passes true,
        /// while the IO item mappings pass false.
        /// </summary>
        [UserMapping(Default = true)]
        private Trigger MapToTrigger(MetadataGenerator.Models.Layout.CustomScenario.Trigger src)
        {
            ArgumentNullException.ThrowIfNull(src);
            var dest = Map(src);
            dest.LocalizationKey = src.Name;
            dest.DependenceName = SlugGenerator.Generate(dest.LocalizationKey, dest.Index.ToString());
            GenericAfterMaps.MarkFirstSwitchableItemAsDisabled(dest);
            ComponentAfterMaps.CopyIoItemBaseLocalizationKeyToChildComponents(dest, true);

            return dest;
        }

        /// <summary>
        /// Dispatches IoRow and ComponentRow to their own overloads and sends other rows to the
        /// base one. It then disables the first switchable item within the mapped row.
        /// </summary>
        [UserMapping(Default = true)]
        private RowBase MapToRowBase(MetadataGenerator.Models.Layout.GenericTable.RowBase src)
        {
            var dest = src switch
            {
                MetadataGenerator.Models.Layout.GenericTable.IoRow ioRow => Map(ioRow),
                MetadataGenerator.Models.Layout.GenericTable.ComponentRow componentRow => Map(componentRow),

                _ => Map(src),
            };

            MarkFirstSwitchableItemsAsDisabled(dest);

            return dest;
        }

        /// <summary>
        /// Adds a null check before delegating, so a null row throws ArgumentNullException instead
        /// of reaching the switch.
        /// </summary>
        private RowBase MapToRowBase1(MetadataGenerator.Models.Layout.GenericTable.RowBase src)
        {
            ArgumentNullException.ThrowIfNull(src);
            return MapToRowBase(src);
        }

        /// <summary>
        /// Each tab item gets a dependence name made from its own localization key and index, so
        /// tabs sharing a key still differ by index.
        /// </summary>
        [UserMapping(Default = true)]
        private Tabs MapToTabs(MetadataGenerator.Models.Layout.Tabs src)
        {
            var tabs = Map(src);

            foreach (var tabsTabItem in tabs.TabItems)
            {
                tabsTabItem.DependenceName = SlugGenerator.Generate(tabsTabItem.LocalizationKey, tabsTabItem.Index.ToString());
            }

            return tabs;
        }

        /// <summary>
        /// A ManualGeofence source is sent to its dedicated overload. Every other geofence goes
        /// through the base overload.
        /// </summary>
        [UserMapping(Default = true)]
        private LayoutModels_Geofence_BaseManualGeofence MapToManualGeofence(Geofence_BaseManualGeofence src)
        {
            if (src is MetadataGenerator.Models.Layout.Geofence.ManualGeofence srcManual)
            {
                return Map(srcManual);
            }

            return Map(src);
        }

        /// <summary>
        /// Device and scenario names are parsed without regard to case. A device whose type fails
        /// to parse, or parses to None, is left out entirely. Scenario names that fail to parse are
        /// skipped, so a device can end up with no allowed scenarios. A null list throws when the
        /// foreach begins.
        /// </summary>
        private static List<LayoutModels.Bluetooth.BtDevice> MapToBtDevice(List<Models_Base_Io_BtDevice> src)
        {
            var result = new List<LayoutModels.Bluetooth.BtDevice>();
            foreach (var sourceDevice in src)
            {
                var parsedDeviceType = Enum.TryParse<LayoutModels.Bluetooth.BleDeviceType>(sourceDevice.DeviceType, true, out var deviceType);
                if (parsedDeviceType && deviceType != LayoutModels.Bluetooth.BleDeviceType.None)
                {
                    var device = new LayoutModels.Bluetooth.BtDevice() { DeviceType = deviceType };
                    foreach (var scenario in sourceDevice.DeviceScenarios)
                    {
                        var success = Enum.TryParse<LayoutModels.Bluetooth.BleScenarioType>(scenario.Name, true, out var scenarioType);
                        if (success)
                        {
                            device.AllowedScenarios.Add(scenarioType);
                        }
                    }

                    result.Add(device);
                }
            }

            return result;
        }

        /// <summary>
        /// The cast to the base Component type makes overload resolution pick the base Map at
        /// compile time. The localization key then comes from the mapped Label. The shared
        /// component post-processing is not applied here.
        /// </summary>
        private Component MapBtItemName(MetadataGenerator.Models.Base.TextBox textBox)
        {
            var dest = Map((MetadataGenerator.Models.Base.Component)textBox);
            dest.LocalizationKey = dest.Label;

            return dest;
        }

        /// <summary>
        /// Keeps the source order. One AvlId is produced per ScenarioIo, including duplicates.
        /// </summary>
        private static int[] MapScenarioIoItems(List<ScenarioIo> sourceList) => sourceList.Select(s => s.AvlId).ToArray();

        /// <summary>
        /// Builds a dictionary keyed by scenario type. When two source elements parse to the same
        /// type, the later one overwrites the earlier. Elements that come back as None are not
        /// stored.
        /// </summary>
        private static Dictionary<LayoutModels.Bluetooth.BleScenarioType, LayoutModels.Bluetooth.BtScenarioElement> MapScenarioElements(
            List<MetadataGenerator.Models.Base.Io.BtScenarioElement> sourceList)
        {
            var result = new Dictionary<LayoutModels.Bluetooth.BleScenarioType, LayoutModels.Bluetooth.BtScenarioElement>();
            foreach (var scenarioElement in sourceList)
            {
                var element = MapToScenarioElement(scenarioElement);
                if (element.ScenarioType != LayoutModels.Bluetooth.BleScenarioType.None)
                    result[element.ScenarioType] = element;
            }

            return result;
        }

        /// <summary>
        /// The non-generic Enum.TryParse returns an object, hence the cast once success is known. A
        /// name that fails to parse yields a None marker for the caller to discard. A name that
        /// parses to None itself is discarded the same way.
        /// </summary>
        private static LayoutModels.Bluetooth.BtScenarioElement MapToScenarioElement(MetadataGenerator.Models.Base.Io.BtScenarioElement sourceElement)
        {
            var success = Enum.TryParse(typeof(LayoutModels.Bluetooth.BleScenarioType), sourceElement.Name, true, out var result);
            if (!success)
            {
                return new LayoutModels.Bluetooth.BtScenarioElement() { ScenarioType = LayoutModels.Bluetooth.BleScenarioType.None };
            }

            var scenario = new LayoutModels.Bluetooth.BtScenarioElement()
            {
                ScenarioType = (LayoutModels.Bluetooth.BleScenarioType)result!,
                AvlIds = sourceElement.IoItems.Select(s => s.AvlId).ToArray()
            };

            return scenario;
        }

        /// <summary>
        /// Visits every ISwitchable in the element tree whose SwitchId is positive and passes each
        /// one, together with the root, to the shared disabling helper. Items with SwitchId 0 or
        /// below are ignored.
        /// </summary>
        private static void MarkFirstSwitchableItemsAsDisabled(ILayoutElement element)
        {
            foreach (var switchable in element.FindAllElements<ISwitchable>(@switch => @switch.SwitchId > 0))
            {
                GenericAfterMaps.MarkFirstSwitchableItemAsDisabled(switchable, element);
            }
        }

        /// <summary>
        /// Starts by setting the localization key from the source Label. The dropdown check is
        /// called before the collection block, so any change it makes is seen there.
        /// </summary>
        private static void CreateAdditionalComponentProperties(MetadataGenerator.Models.Base.Component src, Component dest)
        {
            dest.LocalizationKey = src.Label;
            ComponentAfterMaps.CheckForDropDownCollection(dest);

            if (dest.CollectionConfig != null)
            {
                // An enabled component with exactly one collection item becomes disabled unless it
                // is a DropDownCollection. For example, a single-item TextBox ends up with
                // IsDisabled true, while a single-item DropDownCollection stays enabled. An
                // already disabled component is left as it is.
                if (!dest.IsDisabled && dest.CollectionConfig.CollectionItems.Count == 1)
                {
                    // Collection get disabled if there is only one single option, but dropdown collection shouldn't be disabled (provide the ability to select another OS type)
                    dest.IsDisabled = !(dest.ComponentType == ComponentType.DropDownCollection);
                }

                // The component's parameter type follows the collection type. After that,
                // combinations and dependency names are computed on the collection.
                dest.ParameterType = dest.CollectionConfig.CollectionType;
                dest.CollectionConfig.CalculateValidCombinations();
                dest.CollectionConfig.GiveCollectionItemsDependencyNames();
            }

            // Tags each list child with its list's Name. A missing ListConfig or a null Components
            // collection skips this step.
            if (dest.ListConfig?.Components != null)
            {
                foreach (var component in dest.ListConfig.Components)
                {
                    component.ListName = dest.ListConfig.Name;
                }
            }

            // Min and Max are converted through the source's ValueConverter. The conversion
            // happens last, after the collection and list handling.
            dest.MinConverted = dest.GetConverted(src.ValueConverter, src.Min);
            dest.MaxConverted = dest.GetConverted(src.ValueConverter, src.Max);
        }

        /// <summary>
        /// A null or empty string returns null. Any other value is parsed with the invariant
        /// culture, so "1.5" gives 1.5 under any locale. Non-numeric text throws FormatException,
        /// and "1,5" gives 15 because the comma is read as a thousands separator.
        /// </summary>
        private static double? ParseStringToDoubleInvariant(string? value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            }

            return null;
        }

        /// <summary>
        /// Splits on commas, trimming each part and dropping empty ones, so " a, ,b " becomes ["a",
        /// "b"]. Null or empty input gives an empty array.
        /// </summary>
        private static string[] MapGeofenceValuesToDisplay(string valuesToDisplay)
        {
            if (string.IsNullOrEmpty(valuesToDisplay))
            {
                return [];
            }

            return valuesToDisplay.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        }
    }
}
