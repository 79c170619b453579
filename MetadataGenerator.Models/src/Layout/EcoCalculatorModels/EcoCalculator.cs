/*
 * Layout element for a calculator block, holding a border flag, input and output parameter groups
 * and a polymorphic component list, all read from XML. Fill appends to the deserialized components
 * the ones that the UI items parser returns for the three output parameter ids. It adds them in
 * acceleration, braking, cornering order and skips any id the parser does not find. CanRemove
 * ignores MirrorComponent entries, so a calculator that holds only mirrors counts as empty.
 */
using EnsureThat;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Layout.ModelBases;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace MetadataGenerator.Models.Layout.EcoCalculatorModels;

[SuppressMessage("Reliability", "S1104:Fields should not have public accessibility",
    Justification = "Public properties are common in the model classes.")]
public class EcoCalculator : LayoutBase, ILayoutElement
{
    [XmlAttribute]
    public bool Border { get; set; }

    public OutputParameters OutputParameters { get; set; }

    public InputParameters InputParameters { get; set; }

    /// <summary>
    /// Each attribute maps an element name to a concrete Component subtype, so the serializer picks
    /// the type from the tag.
    /// </summary>
    [XmlElement(nameof(NumberInput), typeof(NumberInput))]
    [XmlElement(nameof(TextBox), typeof(TextBox))]
    [XmlElement(nameof(DropDownList), typeof(DropDownList))]
    [XmlElement(nameof(Collection), typeof(Collection))]
    [XmlElement(nameof(FileTransfer), typeof(FileTransfer))]
    [XmlElement(nameof(List), typeof(List))]
    public List<Component>? Components { get; set; }

    public void RemoveEmptyComponents(ConfigurationContext context)
    {
        Components?.RemoveEmptyComponents(context);
    }

    public bool CanRemove(ConfigurationContext context)
    {
        return (Components?.Count(comp => comp is not MirrorComponent) ?? 0) == 0;
    }

    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        // Creates the list when the XML had none, so the lookups below have somewhere to add to.
        if (Components == null)
        {
            Components = new List<Component>();
        }

        Component? accelerationComponent = layoutContext.UiItemsParser.GetParameterById(OutputParameters.AccelerationId);
        if (accelerationComponent != null)
        {
            Components.Add(accelerationComponent);
        }

        Component? brakingComponent = layoutContext.UiItemsParser.GetParameterById(OutputParameters.BrakingId);
        if (brakingComponent != null)
        {
            Components.Add(brakingComponent);
        }

        Component? corneringComponent = layoutContext.UiItemsParser.GetParameterById(OutputParameters.CorneringId);
        if (corneringComponent != null)
        {
            Components.Add(corneringComponent);
        }
    }
}
