/*
 * Tests the document collector, layout provider, layout clean helper and component filter against
 * the ATX documents embedded in the resources assembly. Most tests load the ATX family from the
 * assembly through NewCollector and NewProvider, call Provide for HwVersion, and read the
 * resulting layout's parameters through ParameterIds. Every collector and clean helper receives
 * the shared Dralavo configuration and a NoFeatures checker, so no dynamic feature is ever
 * reported. The file-system test first copies the embedded documents into a temporary folder, and
 * the two filter tests build their component trees by hand.
 */
using System.Reflection;
using Configurator.Base;
using Configurator.Base.Device;
using Configurator.Device;
using Configurator.Shared.Models.Options;
using Configurator.Shared.Web.Configuration;
using Configurator.StaticResources;
using MetadataGenerator.Helpers;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.BaseExtension;
using MetadataGenerator.Models.Layout;
using Microsoft.Extensions.Options;

namespace MetadataGenerator.Tests;

/// <summary>
/// Runs the generator on the product's FT documents (ResourcesLibrary), hardware FT3000AA.
/// </summary>
public class MetadataGeneratorTests
{
    private const string HwVersion = "FT3000AA";
    /// <summary>
    /// Segment parameter ids of the full latest layout, in document order; the cleanup theory
    /// answers every one so none of them is dropped.
    /// </summary>
    private static readonly int[] AllParameterIds = [1000, 1001, 1002, 1003, 13003];
    private static readonly BasicDralavoConfiguration Dralavo = new();

    [Fact]
    public void InitFromAssemblyLoadsTheEmbeddedFamilyAndFailsForAFamilyWithoutDocuments()
    {
        var collector = NewCollector();

        Assert.True(collector.InitFromAssembly(DeviceFamily.ATX, "ATX").IsSuccess);
        Assert.Equal(DeviceFamily.ATX, collector.GetDeviceFamily(HwVersion));
        Assert.Equal(new Version(1, 1, 0, 0), collector.GetLatestSoftwareVersion(DeviceFamily.ATX));
        Assert.True(collector.InitFromAssembly(DeviceFamily.FMB, "FMB").IsFailure);
    }

    [Fact]
    public void InitFromFileSystemLoadsTheFolderAndRequiresTheLayout()
    {
        var folder = ExtractFamilyDocuments();
        var collector = NewCollector();

        Assert.True(collector.InitFromFileSystem(DeviceFamily.ATX, "ATX", ConfigurationSourceType.Custom, folder).IsSuccess);
        Assert.Equal("FT3000", collector.GetHardware(HwVersion).FmType);

        // After a successful load, deleting the layout file makes a fresh load of the same folder
        // fail with an error naming LayoutMetadata.
        File.Delete(Path.Combine(folder, "Layout.xml"));
        var result = NewCollector().InitFromFileSystem(DeviceFamily.ATX, "ATX", ConfigurationSourceType.Custom, folder);
        Assert.Contains(nameof(LayoutMetadata), result.Error);
    }

    [Fact]
    public void ProvideBuildsTheLayoutOfTheHardwareVersion()
    {
        // A null version requests the newest software, and the new, disconnected device leaves
        // every parameter in place.
        var result = NewProvider(new CurrentDevice()).Provide(HwVersion, null);

        Assert.True(result.IsSuccess, result.Error);
        var layout = result.Value;
        // Comparing one tuple checks all five fields at once; keyword 10 and recovery keyword 11
        // are also the password box ids checked below.
        Assert.Equal(("1.1.0.0", DeviceFamily.ATX, "FT3000", 10, 11), (layout.Version, layout.DeviceFamily, layout.FmType, layout.Keyword, layout.RecoveryKeyword));
        var frame = Assert.Single(layout.MenuItems[0].Frames);
        var segments = frame.Blocks.SelectMany(block => block.Segments).ToList();
        Assert.Equal(AllParameterIds, ParameterIds(layout));
        // Index 1 is the second segment across all blocks of the single frame, not of one block.
        Assert.Equal(["0", "1", "2"], segments[1].Component.CollectionConfig.CollectionItems.Select(item => item.Value));
        Assert.Equal([10, 11], segments.Where(segment => segment.PasswordBox != null).Select(segment => segment.PasswordBox.ParameterId));
        // The list's ids 1004 to 1006 are absent from AllParameterIds because ParameterIds reads
        // only a segment's direct component.
        var list = Assert.Single(segments.Single(segment => segment.GroupBox != null).GroupBox.Components);
        Assert.Equal([1004, 1005, 1006], list.ListConfig.GetListParameterIds());
    }

    [Fact]
    public void ProvideTakesTheSoftwareChainUpToTheRequestedVersion()
    {
        var layout = NewProvider(new CurrentDevice()).Provide(HwVersion, new Version(1, 0, 0, 0)).Value;

        Assert.Equal("1.0.0.0", layout.Version);
        Assert.DoesNotContain(1003, ParameterIds(layout));
    }

    [Fact]
    public void ProvideRefusesAnUnknownHardwareVersion()
    {
        var result = NewProvider(new CurrentDevice()).Provide("FT9999ZZ", null);

        Assert.Equal(Resources.HardwareNotSupported, result.Error);
    }

    [Fact]
    public void CleanupLayoutDropsTheParametersTheConnectedDeviceDoesNotReport()
    {
        // A connected device answers only 1000 and 13003, so the provider's cleanup removes the
        // other three parameters.
        var device = new CurrentDevice { Connected = true, ParameterResponses = new() { ["1000"] = "60", ["13003"] = "1" } };

        var layout = NewProvider(device).Provide(HwVersion, null).Value;

        Assert.Equal([1000, 13003], ParameterIds(layout));
    }

    [Theory]
    [InlineData(false, 2)]
    [InlineData(true, 3)]
    public void CleanupLayoutKeepsAMenuItemWhileItsVisibleWhenHolds(bool online, int menuItems)
    {
        // The device answers every parameter, so only the VisibleWhen condition set below decides
        // the count: offline, the first menu item goes and two remain; online, all three stay.
        var device = new CurrentDevice { Connected = online, ParameterResponses = AllParameterIds.ToDictionary(id => id.ToString(), _ => "0") };
        // The layout is built with a separate disconnected device, so only the explicit cleanup
        // call applies the theory's device.
        var layout = NewProvider(new CurrentDevice()).Provide(HwVersion, null).Value;
        layout.MenuItems[0].VisibleWhen = "Device.Online && Device.HasFwHwFeatureBits(1, 2)";

        new LayoutCleanHelper(device, Dralavo, new NoFeatures()).CleanupLayout(layout);

        Assert.Equal(menuItems, layout.MenuItems.Count);
    }

    [Fact]
    public void PlaceholderInAContainerOfAnAddedItemOrAViewConfigurationGetsItsItem()
    {
        var groupBox = new GroupBox { Components = [new Placeholder { Guid = "b" }] };
        var added = new Item { Guid = "a", Components = [groupBox] };
        var filler = new Item { Guid = "b", Components = [new TextBox()] };
        var softwares = new List<Software> { new() { Add = new AddItems { Items = [added, filler] } } };

        // The placeholder with guid b is replaced by a NestedComponent that shares the filler's
        // component list, and the filler is taken out of the added items.
        ComponentFilter.ReplaceSoftwarePlaceholdersWithItems([], softwares);

        Assert.Same(filler.Components, Assert.IsType<NestedComponent>(Assert.Single(groupBox.Components)).Components);
        Assert.Equal([added], softwares[0].Add.Items);

        // The same in a container of a view configuration.
        groupBox = new GroupBox { Components = [new Placeholder { Guid = "b" }] };
        // The second case passes the placeholder inside a view configuration rather than inside an
        // added item.
        ComponentFilter.ReplaceSoftwarePlaceholdersWithItems([new ViewConfiguration { Components = [groupBox] }],
            [new Software { Add = new AddItems { Items = [filler] } }]);

        Assert.Same(filler.Components, Assert.IsType<NestedComponent>(Assert.Single(groupBox.Components)).Components);
    }

    [Fact]
    public void UnreferencedCustomIoItemInAContainerIsRemoved()
    {
        var table = new CustomIoTable { CustomIoItemName = "Used" };
        var used = new IOItem { CustomIoItemName = "Used" };
        var groupBox = new GroupBox { Components = [table, used, new IOItem { CustomIoItemName = "Unused" }] };

        // The IOItem named Unused has no custom IO table with its name and is removed, while the
        // remaining order is kept.
        ComponentFilter.RemoveNotMatchingCustomIoItems([groupBox]);

        Assert.Equal<Component>([table, used], groupBox.Components);
    }

    /// <summary>
    /// Each call builds a new collector with default options, so no loaded family carries over
    /// between tests.
    /// </summary>
    private static MetadataDocumentsCollector NewCollector() =>
        new(new NoFeatures(), Options.Create(new ConfigurationOptions()), Dralavo);

    private static LayoutProvider NewProvider(CurrentDevice device)
    {
        var collector = NewCollector();
        Assert.True(collector.InitFromAssembly(DeviceFamily.ATX, "ATX").IsSuccess);
        // The provider and its clean helper share one device, so the provider's own cleanup uses
        // that device's connection state and responses.
        return new LayoutProvider(collector, new LayoutCleanHelper(device, Dralavo, new NoFeatures()), device, Dralavo);
    }

    /// <summary>
    /// Segments without a component, such as password box or group box segments, are skipped; ids
    /// come out in menu, frame, block and segment order.
    /// </summary>
    private static IEnumerable<int> ParameterIds(LayoutMetadata layout) =>
        layout.MenuItems.SelectMany(menu => menu.Frames).SelectMany(frame => frame.Blocks)
            .SelectMany(block => block.Segments).Where(segment => segment.Component != null)
            .Select(segment => segment.Component.ParameterId);

    /// <summary>
    /// Writes the embedded ATX documents into a new folder, as a configurations folder on disk.
    /// </summary>
    private static string ExtractFamilyDocuments()
    {
        // Cutting the prefix turns a resource name such as
        // ResourcesLibrary.Configurations.ATX.Layout.xml into the file name Layout.xml.
        const string prefix = "ResourcesLibrary.Configurations.ATX.";
        var folder = Directory.CreateTempSubdirectory().FullName;
        var assembly = Assembly.Load("ResourcesLibrary");
        foreach (var name in assembly.GetManifestResourceNames().Where(name => name.StartsWith(prefix) && name.EndsWith(".xml")))
        {
            using var resource = assembly.GetManifestResourceStream(name)!;
            using var file = File.Create(Path.Combine(folder, name[prefix.Length..]));
            resource.CopyTo(file);
        }

        return folder;
    }

    /// <summary>
    /// Reports no feature: GetFeature returns the type's default and both flag checks return false.
    /// </summary>
    private sealed class NoFeatures : IDynamicFeaturesChecker
    {
        public T? GetFeature<T>(DynamicFeature feature) => default;

        public bool HasFeatureFlag(DynamicFeature feature) => false;

        public bool HasFeatureFlag(DynamicFeature feature, DeviceFamily deviceFamily, string firmwareVersion) => false;
    }
}
