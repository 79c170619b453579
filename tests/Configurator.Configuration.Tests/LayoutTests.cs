using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.FELayout;
using Configurator.ParameterEditor.Models.Response;

namespace Configurator.Configuration.Tests;

/// <summary>
/// The layout of the product's documents (ResourcesLibrary, hardware FT3000AA), made by the
/// metadata generator and mapped by the layout mapper, as the program does it.
/// </summary>
public class LayoutTests
{
    /// <summary>
    /// Gives null when the response has no visibility entry for the parameter.
    /// </summary>
    private static bool? Hidden(DtResponse response, int parameterId) =>
        response.Visibilities.OfType<ParameterVisibility>().SingleOrDefault(v => v.ParameterId == parameterId)?.IsDisabled;

    [Fact]
    public async Task TheLayoutIsGeneratedAndASetParameterShowsAndHidesItsDependent()
    {
        using var session = await Session.WithLayoutAsync();
        var layout = session.Layout;
        Assert.Equal((1, "FT3000AA", "1.1.0.0"), (layout.Id, layout.HwVersion, layout.Version));
        Assert.Contains(layout.InitialValues.Parameters, p => (p.Id, p.Value) == (1000, "60"));

        // 1002 follows 1001: "1" shows it and "0" hides it.
        var shown = await session.Editing.UpdateParameterAsync(1, 1001, "1", false, false, default);
        Assert.False(Hidden(shown.Value, 1002));
        var hidden = await session.Editing.UpdateParameterAsync(1, 1001, "0", false, false, default);
        Assert.True(Hidden(hidden.Value, 1002));
        // 5000 is outside the range of 1000, so the update is refused.
        Assert.True((await session.Editing.UpdateParameterAsync(1, 1000, "5000", false, false, default)).IsFailure);

        var modified = (await session.Editing.GetModifiedParametersAsync(1)).Value;
        // The refused write leaves 1000 unmodified, so 1001 is the only change.
        Assert.Equal([1001], modified.Parameters.Select(p => p.ParameterId));
    }

    [Fact]
    public async Task TheStoredLayoutIsBrowsedSearchedAndExplained()
    {
        using var session = await Session.WithLayoutAsync();
        var layout = session.Layout;
        await session.Editing.UpdateParameterAsync(1, 1000, "90", false, false, default);

        var menuItem = layout.Layout.MenuItems[0];
        // The frame read from the repository carries the edited 90, while the generated layout
        // object keeps the initial 60.
        var frame = (await session.Repository.GetFrameItemFromDbAsync(menuItem.Index, menuItem.Frames[0].Index)).Value;
        Assert.Equal("90", frame.FindAllComponents().Single(c => c.ParameterId == 1000).ParameterValue);
        Assert.Equal("60", layout.Layout.FindAllComponents().Single(c => c.ParameterId == 1000).ParameterValue);

        var found = await session.Search.SearchAsync(1, "Sleep mode");
        Assert.Contains(found.Value, result => result.LocalizationKey == "SleepMode");
        Assert.IsType<FEParagraph>((await session.Help.GetParameterHelpAsync(1001)).Value);
        // A parameter id with no help gives NotFound, not an empty result.
        Assert.Equal(Shared.Web.ErrorType.NotFound, (await session.Help.GetParameterHelpAsync(4242)).ErrorType);
    }
}
