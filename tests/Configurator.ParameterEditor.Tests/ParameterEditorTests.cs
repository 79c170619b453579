using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Enums;
using Configurator.ParameterEditor.Helpers;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Models.Response;
using Configurator.ParameterEditor.Parameters;
using Configurator.ParameterEditor.Parameters.Converters;
using Configurator.ParameterEditor.Parameters.Validators;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using Jalterex.Brirenex.ProtoMessages;
using Microsoft.Extensions.Logging.Abstractions;

namespace Configurator.ParameterEditor.Tests;

public class ParameterEditorTests
{
    // Parameter 2 (text, up to 4 characters) is shown while 1 is 1 or 2 and 3 is neither 5 nor 6.
    private static DependencyTree<int> LoadTree()
    {
        var tree = new DependencyTree<int>();
        // Starts from no parameters, so AddParameter can add them one by one.
        tree.LoadParameterContexts([], []);
        // Parameter 1 stops at Max 10. Parameter 3 has no Max and is bounded by the byte range, as
        // the "256" case shows.
        tree.AddParameter(new ParameterMetadata { ParameterId = 1, ParameterType = ParameterType.Byte, Default = "0", Max = 10 });
        // Spaces around the colon, as in "3 : 6", are accepted.
        tree.AddParameter(new ParameterMetadata { ParameterId = 2, ParameterType = ParameterType.String, Default = "", TextMaxLength = 4, VisibilityDependOn = "1:1,2 AND !(3:5 OR 3 : 6)" });
        tree.AddParameter(new ParameterMetadata { ParameterId = 3, ParameterType = ParameterType.Byte, Default = "0" });

        // The configuration's dependency builder links each parameter to the ones that depend on it.
        Dictionary<int, ParameterContext> contexts = tree.GetParameterContextDictionary();
        foreach (int id in new[] { 1, 3 })
        {
            // The link runs from each controlling parameter to parameter 2. SetDependentIds
            // follows so the dependent ids include 2.
            contexts[id].DependencyProperties!.AddDependency(contexts[2].DependencyProperties!, DependencyType.Visibility);
            contexts[id].DependencyProperties!.SetDependentIds(contexts[id].DependencyProperties!.GetDependencies());
        }

        return tree;
    }

    /// <summary>
    /// Null when the response has no visibility entry for parameter 2.
    /// </summary>
    private static bool? IsHidden(DtResponse response) =>
        response.Visibilities.OfType<ParameterVisibility>().SingleOrDefault(v => v.ParameterId == 2)?.IsDisabled;

    [Fact]
    public void ValuesHideAndShowTheirDependents()
    {
        DependencyTree<int> tree = LoadTree();

        // 1=0 fails the "1:1,2" clause, so parameter 2 is hidden.
        Assert.True(IsHidden(tree.SetDependencyTree([new RawParameter<int>(1, "0"), new RawParameter<int>(3, "0")])));
        Assert.False(IsHidden(tree.UpdateParameter(1, "2").Value));
        // 3=6 meets the negated clause and hides parameter 2 again.
        Assert.True(IsHidden(tree.UpdateParameter(3, "6").Value));
        Assert.False(IsHidden(tree.UpdateParameter(3, "1").Value));
        // Parameter 2 was never given a value and is not saved. The saved order is sorted because
        // the tree doesn't fix it.
        Assert.Equal(new[] { 1, 3 }, tree.SaveDependencyTree().Select(p => p.ParameterId).Order());
    }

    [Fact]
    public void OutOfRangeValuesAreRejectedOrClamped()
    {
        DependencyTree<int> tree = LoadTree();

        // 11 is over Max 10, 256 is over the byte range, and 1.5 is not an integer.
        Assert.True(tree.UpdateParameter(1, "11").IsFailure);
        Assert.True(tree.UpdateParameter(3, "256").IsFailure);
        Assert.True(tree.UpdateParameter(3, "1.5").IsFailure);
        // In silent mode the two bad entries give one warning, and 11 is clamped to Max 10 rather
        // than rejected.
        Result<DtResponse> silent = tree.UpdateParameters([new RawParameter<int>(4, "1"), new RawParameter<int>(1, "11")], silent: true);
        Assert.True(silent.IsSuccess);
        Assert.Single(silent.Value.Warnings);
        Assert.True(tree.TryGetValue(1, out string? value));
        Assert.Equal("10", value);
    }

    [Fact]
    public void LongTextIsCutWhenFixingIsCombinedWithOtherOptions()
    {
        DependencyTree<int> tree = LoadTree();

        // Six characters exceed TextMaxLength 4, so an update on its own fails.
        Assert.True(tree.UpdateParameter(2, "abcdef").IsFailure);
        // With skipErrors and includeAllFails together, the text is cut to four characters
        // instead.
        Assert.True(tree.UpdateParameters([new RawParameter<int>(2, "abcdef")], false, skipErrors: true, includeAllFails: true).IsSuccess);
        tree.TryGetValue(2, out string? value);
        Assert.Equal("abcd", value);
    }

    [Fact]
    public void CollectionValuesMustBeItems()
    {
        var metadata = new ParameterMetadata
        {
            ParameterType = ParameterType.Byte,
            CollectionConfig = new CollectionConfiguration { CollectionItems = [new CollectionItem { Value = "1" }, new CollectionItem { Value = "3" }] }
        };
        // Validate takes the value by ref, so it can hand back a changed one.
        string value = "2";

        // 2 is not among the items 1 and 3.
        Assert.True(ParameterValidatorsFacade.Validate(metadata, ref value, ValidatorOptions.None).IsFailure);
        Assert.True(ParameterValidatorsFacade.Validate(metadata, ref value, ValidatorOptions.AllowValuesNotInCollection).IsSuccess);
        value = "3";
        Assert.True(ParameterValidatorsFacade.Validate(metadata, ref value, ValidatorOptions.None).IsSuccess);
    }

    [Fact]
    public void ARegexRuleAfterASemicolonAndSpaceChecksTheText()
    {
        var metadata = new ParameterMetadata { ParameterType = ParameterType.String, RenderType = "Length(1-5); Regex^[0-9]+$" };
        string digits = "123", letters = "12a";

        Assert.True(ParameterValidatorsFacade.Validate(metadata, ref digits, ValidatorOptions.None).IsSuccess);
        // "12a" passes Length(1-5), so only the regex can reject it.
        Assert.True(ParameterValidatorsFacade.Validate(metadata, ref letters, ValidatorOptions.None).IsFailure);
    }

    [Theory]
    [InlineData("Int32ToHexConverter", "000000FF", "255")]
    [InlineData("UshortToTimeStringConverter", "14:30", "1430")]
    [InlineData("MacAddressFormatter", "0x001122334455", "00:11:22:33:44:55")]
    public void ConvertersRoundTrip(string converter, string value, string converted)
    {
        // Each case must survive both directions, for example hex 000000FF to 255 and back.
        Assert.Equal(converted, ValueConvertersFacade.ConvertTo(converter, value));
        Assert.Equal(value, ValueConvertersFacade.ConvertFrom(converter, converted));
    }

    [Fact]
    public void GuideStepsCheckIntegerParameters()
    {
        var helper = new DeviceGuideParameterHelper(NullLoggerFactory.Instance);
        var contexts = new Dictionary<int, ParameterContext>
        {
            [7] = new() { ParameterProperties = new ParameterMetadata { ParameterId = 7, ParameterType = ParameterType.UInt16, ParameterValue = "0" } },
            [8] = new() { ParameterProperties = new ParameterMetadata { ParameterId = 8, ParameterType = ParameterType.UInt16, ParameterValue = "80" } }
        };

        // Value 0 leaves step 7 unchecked; value 80 checks step 8.
        Assert.False(helper.IsGuideStepChecked(7, contexts));
        Assert.True(helper.IsGuideStepChecked(8, contexts));
    }

    [Fact]
    public void StringParametersCarryTheirValueToTheDevice()
    {
        var parameter = new ParameterObjectWithType { Id = 5, Value = "internet", ParameterType = ParameterType.String };

        // A string value goes into StrVal, and the id is widened to ulong.
        CfgParameter message = parameter.ToCfgParameter(NullLogger.Instance);

        Assert.Equal(5ul, message.Id);
        Assert.Equal("internet", message.StrVal);
    }
}
