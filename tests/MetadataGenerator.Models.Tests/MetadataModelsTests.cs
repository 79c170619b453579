/*
 * Checks the XML metadata models: that hardware, base, base extension, collection and layout
 * documents deserialize into their model types and keep their values through DeepCloneViaXml; how
 * Filter matches software and hardware versions; how layout Fill resolves segments and builds
 * generic tables through an IUiItemsParser; how RemoveEmptyComponents prunes; and how Geozones
 * derives per-zone parameter ids. The Parser double at the end answers from the components given
 * to it and returns nothing for every other lookup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Configurator.Shared.Extensions;
using Configurator.Shared.Web.Configuration;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Geofence;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Base.Table;
using MetadataGenerator.Models.BaseExtension;
using MetadataGenerator.Models.Collections;
using MetadataGenerator.Models.Filtering;
using MetadataGenerator.Models.Hardware;
using MetadataGenerator.Models.Layout;
using MetadataGenerator.Models.Layout.GenericTable;

namespace MetadataGenerator.Models.Tests;

public class MetadataModelsTests
{
    /// <summary>
    /// The first type sets no Environment and the second sets Development, so the test sees both
    /// the default and an explicit value.
    /// </summary>
    private const string HardwareXml = """
        <HardwareVersionTypes>
          <HardwareVersionType Version="AB1:1" FmType="ModelA" Technology="LTE" Attributes="BLE, GNSS"/>
          <HardwareVersionType Version="AB1:2" FmType="ModelB" Environment="Development"/>
        </HardwareVersionTypes>
        """;

    /// <summary>
    /// The collection's filter needs software 1.1 or later and hardware AB1:1 to AB1:2.
    /// </summary>
    private const string BaseXml = """
        <Configuration>
          <Keyword ParameterId="10"/>
          <Group GroupName="System">
            <NumberInput ParameterId="101" Label="Sleep timeout" Min="0" Max="3000" Default="60" ParameterType="UInt16"/>
            <Collection ParameterId="102" Label="Sleep mode" Collection="SleepModes" ParameterType="Byte">
              <Filter MinSoftwareVersion="1.1" HwVersions="AB1:[1-2]"/>
            </Collection>
          </Group>
        </Configuration>
        """;

    private const string BaseExtensionXml = """
        <BaseExtensions>
          <Software Version="1.0.0.0" Title="FMB.01.00"/>
          <Software Version="1.1.0.0" DiffFor="1.0.0.0">
            <Add><Item Guid="g1"><TextBox ParameterId="103" Label="APN"/></Item></Add>
            <Hardware Version="AB1:[1-3]"><Remove><Item Guid="g2"/></Remove></Hardware>
          </Software>
        </BaseExtensions>
        """;

    private const string CollectionsXml = """
        <CollectionConfigurations>
          <Collection Name="SleepModes"><Item Text="Off" Value="0"/><Item Text="GPS sleep" Value="1"/></Collection>
        </CollectionConfigurations>
        """;

    /// <summary>
    /// The second table row holds only a placeholder and parameter 999, which the test Parser never
    /// resolves; the second menu item is empty.
    /// </summary>
    private const string LayoutXml = """
        <LayoutMetadata>
          <MenuItem Name="System">
            <Frame Name="Sleep">
              <Block Name="Timers" Orientation="Vertical">
                <Segment ParameterId="101"/>
                <Segment>
                  <GenericTable Type="Default">
                    <Columns><TableLabel Label="Name"/><TableLabel Label="Value"/></Columns>
                    <Rows>
                      <ComponentRow><Parameter Id="101"/><Parameter Id="102"/></ComponentRow>
                      <ComponentRow><None/><Parameter Id="999"/></ComponentRow>
                    </Rows>
                  </GenericTable>
                </Segment>
              </Block>
            </Frame>
          </MenuItem>
          <MenuItem Name="Empty"/>
        </LayoutMetadata>
        """;

    /// <summary>
    /// Deserializes T from the string with XmlSerializer.
    /// </summary>
    private static T Read<T>(string xml) => (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml))!;

    [Fact]
    public void DocumentSetDeserializesIntoTheModels()
    {
        var hardware = Read<HardwareVersionTypes>(HardwareXml).VersionTypes;
        // Environment reads as Production when the attribute is absent.
        Assert.Equal(DralavoEnvironment.Production, hardware[0].Environment);
        Assert.Equal(DralavoEnvironment.Development, hardware[1].Environment);
        // The comma-separated Attributes come back as a trimmed list.
        Assert.Equal(["BLE", "GNSS"], hardware[0].GetListOfAttributes(new Version(1, 1)));

        // Values are checked after an XML clone, so they must survive a serialize and deserialize
        // round trip.
        var configuration = Read<Configuration>(BaseXml).DeepCloneViaXml();
        Assert.Equal(10, configuration.Key.ParameterId);
        var group = Assert.IsType<Group>(Assert.Single(configuration.Components));
        // GetAllComponents flattens the group, and the collection is its last member.
        var collection = Assert.IsType<Collection>(group.GetAllComponents().Last());
        Assert.Equal(("SleepModes", Enum.ComponentType.Collection, Enum.ParameterType.Byte), (collection.CollectionName, collection.ComponentType, collection.ParameterType));
        Assert.Equal("AB1:[1-2]", Assert.Single(collection.Filters).HwVersions);

        var softwares = Read<BaseExtensions>(BaseExtensionXml).Softwares;
        // The base version has no Hardware elements, so its list is empty rather than null.
        Assert.Empty(softwares[0].Hardwares);
        Assert.IsType<TextBox>(Assert.Single(Assert.Single(softwares[1].Add.Items).Components));
        Assert.Equal("g2", Assert.Single(Assert.Single(softwares[1].Hardwares).Remove.Items).Guid);

        var collections = Read<CollectionConfigurations>(CollectionsXml);
        Assert.Equal(["Off", "GPS sleep"], collections.GetCollection("SleepModes").CollectionItems.Select(item => item.Text));
        // A null name gives null instead of throwing.
        Assert.Null(collections.GetCollection(null));
        var merged = collections.GetMerged([new CollectionConfiguration { Name = "SleepModes" }]);
        // Merging a same-named collection with no items gives one collection with no items, so the
        // given one takes the place of the existing one.
        Assert.Empty(Assert.Single(merged).CollectionItems);

        var layout = Read<LayoutMetadata>(LayoutXml).DeepCloneViaXml();
        var block = layout.MenuItems[0].Frames[0].Blocks[0];
        Assert.Equal(Layout.Orientation.Vertical, block.Orientation);
        Assert.Equal(101, block.Segments[0].ParameterId);
        // Both rows are still present straight after reading; the placeholder row is dropped only
        // by Fill.
        Assert.Equal(2, block.Segments[1].GenericTable.Rows.Rows.Count);
    }

    [Theory]
    [InlineData("1.1.0.0", "AB1:2", true)]
    [InlineData("1.2", "CD2:4", true)]
    [InlineData("1.0.9.0", "AB1:2", false)]
    [InlineData("1.2", "AB1:4", false)]
    public void FilterNeedsMinimumSoftwareAndListedHardware(string software, string hardware, bool satisfied)
    {
        var filter = new Filter { MinSoftwareVersion = "1.1", HwVersions = "AB1:[1-3], CD2:4" };

        Assert.Equal(satisfied, filter.IsSatisfied(Version.Parse(software), hardware));
    }

    [Fact]
    public void FillResolvesSegmentsAndBuildsTheGenericTable()
    {
        var layout = Read<LayoutMetadata>(LayoutXml);
        var timeout = new NumberInput { ParameterId = 101, Label = "Sleep timeout" };
        var mode = new Collection { ParameterId = 102, CollectionName = "SleepModes", CollectionConfig = Read<CollectionConfigurations>(CollectionsXml).GetCollection("SleepModes") };

        // Fill resolves each Segment's ParameterId and each row's Parameter ids through the
        // Parser.
        layout.Fill(new LayoutContext { UiItemsParser = new Parser(timeout, mode) }, new ContainerContext());

        var segments = layout.MenuItems[0].Frames[0].Blocks[0].Segments;
        Assert.Same(timeout, segments[0].Component);
        var table = segments[1].GenericTable;
        // The row of placeholders is dropped; a Default table takes its first heading from the block.
        Assert.Equal([timeout, mode], Assert.Single(table.Rows.Rows).Components);
        Assert.Equal(["Timers", "Value"], table.Columns.Columns.Select(column => column.Label));
        // The Value column is labelled once per collection item, with keys of the form
        // CollectionName[Text].
        Assert.Equal(["SleepModes[Off]", "SleepModes[GPS sleep]"], ((TableLabel)table.Columns.Columns[1]).TableLabelProps.Select(props => props.LocalizationKey));
    }

    [Fact]
    public void IoTableKeepsItsRowIndexColumn()
    {
        // A table with HasRowIndexColumn set and two IoRows given by AVL id; Fill looks each one
        // up with GetIoItemByAvlId.
        var table = Read<GenericTable>("""
            <GenericTable HasRowIndexColumn="true">
              <Rows><IoRow AvlId="1"/><IoRow AvlId="2"/></Rows>
            </GenericTable>
            """);
        var parser = new Parser(new IOItem { AvlId = 1, Name = "Ignition" }, new IOItem { AvlId = 2, Name = "Movement" });

        table.Fill(new LayoutContext { UiItemsParser = parser }, new ContainerContext());

        // Fill adds the # index column before the name column; each row gets its index counted
        // from 1 and the IO item's name.
        Assert.Equal(["#", "GenericIoColumn_name"], table.Columns.Columns.Select(column => column.Label));
        Assert.Equal([["1", "Ignition"], ["2", "Movement"]], table.Rows.Rows.Select(row => row.Components.Select(component => component.Label)));
    }

    [Fact]
    public void CleanupRemovesUnacceptedParametersAndEmptiedContainers()
    {
        var layout = Read<LayoutMetadata>(LayoutXml);
        // Removing the generic table segment leaves parameter 101 as the block's only content.
        layout.MenuItems[0].Frames[0].Blocks[0].Segments.RemoveAt(1);
        layout.Fill(new LayoutContext { UiItemsParser = new Parser(new NumberInput { ParameterId = 101 }) }, new ContainerContext());
        var context = new ConfigurationContext
        {
            DoesDeviceAcceptParameter = _ => false,
            LogRemovedComponents = (_, _, _) => { },
            EvaluateVisibleWhen = _ => true
        };

        // Since the device accepts no parameter, 101 is removed, its block, frame and menu item
        // empty out and go too, and the already empty second menu item is removed as well.
        layout.RemoveEmptyComponents(context);

        Assert.Empty(layout.MenuItems);
    }

    [Fact]
    public void GeozonesGiveEachZoneItsOwnParametersAndCoordinates()
    {
        var geozones = Read<Geozones>("""
            <Geozones Count="2" FirstParameterId="20000" ParametersPerZone="100">
              <GeoShapeType GeofenceId="ShapeType" RelativeParameterIdOffset="1">
                <Shape Name="0" PointCount="1"/><Shape Name="2"/>
              </GeoShapeType>
              <GeoPointCount GeofenceId="PointCount" RelativeParameterIdOffset="2"/>
              <GeoCoordinates Count="3" RelativeParameterIdOffset="10"/>
            </Geozones>
            """);

        // Zone 1 starts at 20000 + 1 × 100 = 20100 and its coordinates at offset 10, so X1 is
        // 20110; X3 = 20114 fits two ids per point.
        var x3 = geozones.GetGeoItem("X3", 1, true);

        Assert.Equal(20114, x3.ParameterId);
        // X3 shows only when the zone's shape type, 20100 + 1, is 2 and its point count, 20100 +
        // 2, is 3.
        Assert.Equal("20101:2 AND 20102:3", x3.VisibilityDependOn);
        // A repeated request returns the same instance.
        Assert.Same(x3, geozones.GetGeoItem("X3", 1, true));
        // Zone 0's shape type is 20000 + 0 × 100 + 1.
        Assert.Equal(20001, geozones.GetGeoItem("ShapeType", 0, false).ParameterId);
        // For zone 1: six coordinate ids, three points of two ids; shape 0 is held to its one
        // declared point, whose longitude id is 20110, and shape 2, which declares no PointCount,
        // gets all three.
        var shape = geozones.GetShape(1);
        Assert.Equal(6, shape.Coordinates.Count);
        Assert.Equal(["20110"], shape.ShapeCoordinateIds[0].Coordinates.Select(ids => ids.Longitude));
        Assert.Equal(3, shape.ShapeCoordinateIds[1].Coordinates.Length);
    }

    /// <summary>
    /// Resolves parameters by ParameterId and IO items by AVL id from the components given to it;
    /// every other lookup answers null or an empty list.
    /// </summary>
    private sealed class Parser(params Component[] components) : IUiItemsParser
    {
        public Component? GetParameterById(int? id) => components.FirstOrDefault(component => component.ParameterId == id);

        /// <summary>
        /// Succeeds exactly when one of the components has the request's Id.
        /// </summary>
        public bool TryGetParameter(ParameterRequest request, [NotNullWhen(true)] out Component? parameter) =>
            (parameter = GetParameterById(request.Id)) != null;

        public IOItem? GetIoItemByAvlId(int avlId) => components.OfType<IOItem>().FirstOrDefault(item => item.AvlId == avlId);
        public IOItem? GetIoItemById(int ioId) => null;
        public CanItem? GetCanItemByAvlId(int avlId) => null;
        public CanItem? GetCanItemById(int ioId) => null;
        public Geofencing? GetGeofencing() => null;
        public Component? GetListComponent(string listId, bool isComponentComposite = false) => null;
        public Component? GetParameterByGuid(string guid) => null;
        public CustomButton? GetCustomButtonByRequestId(string requestId) => null;
        public List<BtItem> GetBtItems() => [];
        public List<BtDevice> GetBtDevices() => [];
    }
}
