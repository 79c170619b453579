using Configurator.Device;
using Configurator.LayoutModels;
using Configurator.LayoutModels.GenericTable;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutServices.Helpers;
using Configurator.ParameterEditor.Models.Parameters;

namespace Configurator.LayoutServices.Tests;

public class LayoutServicesTests
{
    /// <summary>
    /// Menu index 2 and frame index 3 are the first two parts of the search path checked below.
    /// </summary>
    private static MenuItem Menu(params Block[] blocks) =>
        new() { Index = 2, Name = "System", Frames = { new Frame { Index = 3, Name = "Main", Blocks = [.. blocks] } } };

    private static Block BlockOf(params Segment[] segments) => new() { Segments = [.. segments] };

    /// <summary>
    /// A value and an empty Dependency are enough for the updater.
    /// </summary>
    private static ParameterContext Context(int id, string value) =>
        new() { ParameterProperties = new ParameterMetadata { ParameterId = id, ParameterValue = value }, DependencyProperties = new Dependency() };

    [Fact]
    public void CloneOfAMenuSharesNothingWithTheOriginal()
    {
        var component = new Component { ParameterId = 2, ParameterValue = "1", ExpressionTree = new AndNode { Left = new ExpressionNode("1:1"), Right = new NotNode { Operand = new ExpressionNode("3:0") } } };
        var row = new IoRow { ParameterId = 7, IoItem = new IoItem { IoId = 9, Priority = new IoPriority { ParameterId = 12 } }, Components = { new Component { ParameterId = 8 } } };
        var menu = Menu(BlockOf(new Segment { Component = component }, new Segment { GenericTable = new GenericTable { Rows = { row } } }));

        // The clone must be deep. Edits to the copy's values and expression nodes must not reach
        // the original, and rows, items and components must be new objects.
        var copy = LayoutCloner.Clone(menu);
        var copiedComponent = copy.Frames[0].Blocks[0].Segments[0].Component!;
        copiedComponent.ParameterValue = "5";
        ((ExpressionNode)((AndNode)copiedComponent.ExpressionTree!).Left).Expression = "1:2";

        Assert.Equal("1", component.ParameterValue);
        Assert.Equal("1:1", ((ExpressionNode)((AndNode)component.ExpressionTree).Left).Expression);
        Assert.IsType<NotNode>(((AndNode)copiedComponent.ExpressionTree).Right);
        // Rows keep their derived IoRow type through the clone.
        var copiedRow = Assert.IsType<IoRow>(copy.Frames[0].Blocks[0].Segments[1].GenericTable!.Rows[0]);
        Assert.Equal(7, copiedRow.ParameterId);
        Assert.Equal((9, 12), (copiedRow.IoItem!.IoId, copiedRow.IoItem.Priority!.ParameterId));
        Assert.NotSame(row.IoItem, copiedRow.IoItem);
        Assert.NotSame(row.Components[0], copiedRow.Components[0]);
    }

    [Fact]
    public void UpdaterPushesValuesAndVisibilityIntoTheTree()
    {
        var toggle = new Component { ParameterId = 100 };
        // The block is enabled only while parameter 100 is "1".
        var dependent = new Block { VisibilityDependOnId = "100", VisibilityDependOnValues = "1" };
        var menu = Menu(BlockOf(new Segment { Component = toggle }), dependent);
        var contexts = new Dictionary<int, ParameterContext> { [100] = Context(100, "0") };
        var updater = new ComponentsUpdater(new CurrentDevice());

        // Copies context values into components and recomputes visibility.
        updater.UpdateLayoutElementWithLatestValues(menu, contexts);
        Assert.Equal("0", toggle.ParameterValue);
        Assert.True(dependent.IsDisabled);

        // The same context is changed in place and passed again. The block must be re-enabled, so
        // its disabled state does not stick.
        contexts[100].ParameterProperties.ParameterValue = "1";
        updater.UpdateLayoutElementWithLatestValues(menu, contexts);
        Assert.Equal("1", toggle.ParameterValue);
        Assert.False(dependent.IsDisabled);
    }

    [Fact]
    public void SearchFindsAComponentAndGivesItsPath()
    {
        var menu = Menu(BlockOf(
            new Segment { Component = new Component { ParameterId = 10, Index = 4, Label = "Speed limit" } },
            new Segment { Component = new Component { ParameterId = 11, Index = 5, Label = "Other" } }));

        // Matching ignores case: "SPEED" finds "Speed limit". The path gives the menu index, the
        // frame index and the component index.
        var hit = Assert.Single(SearchHelper.SearchMenuItems([menu], "SPEED"));

        Assert.Equal("Speed limit", hit.Name);
        Assert.Equal((2, 3, 4), (hit.SearchPath.MenuItem.Index, hit.SearchPath.Frame.Index, hit.SearchPath.ComponentIndex));
        // A blank query finds nothing instead of every label.
        Assert.Empty(SearchHelper.SearchMenuItems([menu], " "));
    }
}
