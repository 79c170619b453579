using Configurator.Base;
using Configurator.Base.Device;
using Configurator.Configuration.Mappers;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.FELayout;
using Configurator.ParameterEditor.Models.Response;
using Configurator.Shared.Models.Options;
using Configurator.Shared.Web.Configuration;
using MetadataGenerator;
using MetadataGenerator.Helpers;
using Microsoft.Extensions.Options;

namespace Configurator.Configuration.Tests;

/// <summary>
/// The layout of the product's FT documents (ResourcesLibrary, hardware FT3000AA), made by the
/// metadata generator and mapped by the layout mapper, as the program does it.
/// </summary>
public class LayoutTests
{
    private static async Task<(Session, Models.GeneratedLayout)> FtSessionAsync()
    {
        var dralavo = new BasicDralavoConfiguration();
        var collector = new MetadataDocumentsCollector(new NoFeatures(), Options.Create(new ConfigurationOptions()), dralavo);
        Assert.True(collector.InitFromAssembly(DeviceFamily.ATX, "ATX").IsSuccess);
        var session = new Session(new LayoutMapper());
        var metadata = new LayoutProvider(collector, new LayoutCleanHelper(session.Device, dralavo, new NoFeatures()), session.Device, dralavo)
            .Provide("FT3000AA", null);

        var generated = await session.Generation.GenerateLayoutAsync(metadata.Value, null!, failIfUnsupported: true);
        Assert.True(generated.IsSuccess, generated.Error);
        return (session, generated.Value);
    }

    private static bool? Hidden(DtResponse response, int parameterId) =>
        response.Visibilities.OfType<ParameterVisibility>().SingleOrDefault(v => v.ParameterId == parameterId)?.IsDisabled;

    [Fact]
    public async Task TheLayoutIsGeneratedAndASetParameterShowsAndHidesItsDependent()
    {
        var (session, layout) = await FtSessionAsync();
        Assert.Equal((1, "FT3000AA", "1.1.0.0"), (layout.Id, layout.HwVersion, layout.Version));
        Assert.Contains(layout.InitialValues.Parameters, p => (p.Id, p.Value) == (1000, "60"));

        var shown = await session.Editing.UpdateParameterAsync(1, 1001, "1", false, false, default);
        Assert.False(Hidden(shown.Value, 1002));
        var hidden = await session.Editing.UpdateParameterAsync(1, 1001, "0", false, false, default);
        Assert.True(Hidden(hidden.Value, 1002));
        Assert.True((await session.Editing.UpdateParameterAsync(1, 1000, "5000", false, false, default)).IsFailure);

        var modified = (await session.Editing.GetModifiedParametersAsync(1)).Value;
        Assert.Equal([1001], modified.Parameters.Select(p => p.ParameterId));
    }

    [Fact]
    public async Task TheStoredLayoutIsBrowsedSearchedAndExplained()
    {
        var (session, layout) = await FtSessionAsync();
        await session.Editing.UpdateParameterAsync(1, 1000, "90", false, false, default);

        var menuItem = layout.Layout.MenuItems[0];
        var frame = (await session.Repository.GetFrameItemFromDbAsync(menuItem.Index, menuItem.Frames[0].Index)).Value;
        Assert.Equal("90", frame.FindAllComponents().Single(c => c.ParameterId == 1000).ParameterValue);
        Assert.Equal("60", layout.Layout.FindAllComponents().Single(c => c.ParameterId == 1000).ParameterValue);

        var found = await session.Search.SearchAsync(1, "SleepMode");
        Assert.Contains(found.Value, result => result.LocalizationKey == "SleepMode");
        Assert.IsType<FEParagraph>((await session.Help.GetParameterHelpAsync(1001)).Value);
        Assert.Equal(Shared.Web.ErrorType.NotFound, (await session.Help.GetParameterHelpAsync(4242)).ErrorType);
    }

    private sealed class NoFeatures : IDynamicFeaturesChecker
    {
        public T? GetFeature<T>(DynamicFeature feature) => default;
        public bool HasFeatureFlag(DynamicFeature feature) => false;
        public bool HasFeatureFlag(DynamicFeature feature, DeviceFamily deviceFamily, string firmwareVersion) => false;
    }
}
