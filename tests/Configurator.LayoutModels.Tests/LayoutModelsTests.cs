using System.Text.Json;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Extensions;
using Configurator.LayoutModels.GenericTable;
using Configurator.LayoutModels.IoItems;
using Configurator.Shared.Web.JsonSerialization;

namespace Configurator.LayoutModels.Tests;

public class LayoutModelsTests
{
    /// <summary>
    /// A single id and value, which is all an expression tree needs to evaluate.
    /// </summary>
    private sealed record Parameter(string ParameterId, string ParameterValue) : IParameter;

    [Fact]
    public void DependencyTreeFollowsParameterValues()
    {
        // "5:1,2 AND !(6:0 OR 7 in mask 0b100)"; mask 0b100 admits the value 2.
        var tree = new AndNode
        {
            Left = new ExpressionNode("5:1, 2"),
            Right = new NotNode { Operand = new OrNode { Left = new ExpressionNode("6:0"), Right = new MaskedExpressionNode("7:4") } }
        };

        // A parameter that no expression names gives null, not false.
        Assert.Null(tree.Evaluate(new Parameter("9", "1")));
        // Each call supplies one parameter, and nodes that don't name it don't decide the result.
        // So 5=2 alone makes the tree true.
        Assert.True(tree.Evaluate(new Parameter("5", "2")));
        // 6=0 makes the OR true, so the NOT and the AND turn false.
        Assert.False(tree.Evaluate(new Parameter("6", "0")));
        Assert.True(tree.Evaluate(new Parameter("6", "1")));
        Assert.False(tree.Evaluate(new Parameter("7", "2")));
        // 3 is not admitted by the mask, so the OR stays unset and the tree holds.
        Assert.True(tree.Evaluate(new Parameter("7", "3")));
        Assert.False(tree.Evaluate(new Parameter("5", "3")));
        // A non-numeric value for a masked expression throws instead of evaluating to null or
        // false.
        Assert.Throws<FormatException>(() => new MaskedExpressionNode("7:4").Evaluate(new Parameter("7", "x")));
    }

    [Fact]
    public void RelativeNamesResolveToTheParametersOfTheirRow()
    {
        IoRow Row(int priorityId, out Component dependent)
        {
            // The expression names parameters by row-relative names, and the resolver swaps in the
            // row's ids. The space before ":0" survives, and the numeric 12 is left as it is.
            dependent = new Component { VisibilityDependOn = "Priority:1,2 AND !(Event type :0 OR 12:0)", VisibilityDependOnId = "Unknown" };
            // The operand id is the priority id plus 100, so row 100 yields 200 and row 101 yields
            // 201.
            return new IoRow
            {
                IoItem = new IoItem
                {
                    Priority = new IoPriority { IoType = "Priority", ParameterId = priorityId },
                    Operand = new IoOperand { IoType = "Event type", ParameterId = priorityId + 100 }
                },
                Components = { dependent }
            };
        }

        var table = new GenericTable.GenericTable { Rows = { Row(100, out var first), Row(101, out var second) } };
        // Before resolving, the expression names no numeric 100, so the component doesn't depend
        // on it.
        Assert.False(((IDependable)first).IsDependent(100));

        // Rewrites in place. Each row resolves against its own items, not the first row's.
        new GenericTableParameterResolver(table).Resolve(table);

        Assert.Equal("100:1,2 AND !(200 :0 OR 12:0)", first.VisibilityDependOn);
        Assert.Equal("101:1,2 AND !(201 :0 OR 12:0)", second.VisibilityDependOn);
        // Only the expression is rewritten; VisibilityDependOnId keeps its text.
        Assert.Equal("Unknown", first.VisibilityDependOnId);
        Assert.True(((IDependable)first).IsDependent(100));
    }

    [Fact]
    public void ValidationTableKeysNameTheParametersTheRulesDependOn()
    {
        // Only the keys matter here, so an empty ValidationData serves for both.
        var data = new ValidationData("", "", []);
        IValidatable component = new Component { ValidationTable = new() { [IValidatable.DefaultValidationKey] = data, ["7:1,2"] = data } };

        // Ids come back as a list, so repeats are not merged.
        Assert.Equal([7, 7], component.GetValidationDependentIds());
    }

    [Fact]
    public void LayoutTreeIsWalkedDownToItsParts()
    {
        var component = new Component { ParameterId = 5 };
        var inTab = new Component { ParameterId = 6 };
        var ioItem = new IoItem { IoId = 7 };
        var layout = new Layout
        {
            MenuItems =
            [
                new MenuItem
                {
                    Frames =
                    [
                        new Frame
                        {
                            Blocks =
                            [
                                new Block
                                {
                                    Segments =
                                    [
                                        new Segment { Component = component },
                                        new Segment { IoItem = ioItem },
                                        new Segment { Tabs = new Tabs { TabItems = [new Tab { Component = inTab }] } }
                                    ]
                                }
                            ]
                        }
                    ]
                }
            ]
        };

        Assert.Same(component, layout.FindElement<Component>(c => c.ParameterId == 5));
        // The search also reaches components nested inside tabs.
        Assert.Same(inTab, layout.FindElement<Component>(c => c.ParameterId == 6));
        // Only the IoItem segment counts; components are not IoItems.
        Assert.Same(ioItem, Assert.Single(layout.FindAllIoItems()));
        Assert.Single(layout.FindAllMenuItems());
    }

    [Fact]
    public void PolymorphicComponentsSurviveJson()
    {
        List<Component> components =
        [
            new FileTransfer { ParameterId = 1 },
            new MirrorComponent { ParameterId = 2, ExpressionTree = new NotNode { Operand = new ExpressionNode("3:1") } }
        ];

        var json = JsonSerializer.Serialize(components, SerializerOptions.WebSerializerOptions);
        // Read back as the base Component, so the derived types and nested expression nodes must
        // be restored from the JSON itself.
        var read = JsonSerializer.Deserialize<List<Component>>(json, SerializerOptions.WebSerializerOptions)!;

        Assert.IsType<FileTransfer>(read[0]);
        var mirror = Assert.IsType<MirrorComponent>(read[1]);
        Assert.Equal(2, mirror.ParameterId);
        Assert.Equal("3:1", Assert.IsType<ExpressionNode>(Assert.IsType<NotNode>(mirror.ExpressionTree).Operand).Expression);
    }
}
