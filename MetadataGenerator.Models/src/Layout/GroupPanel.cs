/*
 * Describes a panel of grouped layout controls read from XML and builds its list of resolved
 * components. Fill first looks up the switch parameter and sets up the switch when it is found. It
 * then calls Fill on every component read from XML, and only after that appends the components
 * resolved from the Parameters entries, so the appended ones are not filled by that loop.
 * RemoveEmptyComponents and CanRemove later prune the result: the panel can be removed when it has
 * no switch and no component that counts.
 */
using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Extensions;
using MetadataGenerator.Models.Layout.ModelBases;
namespace MetadataGenerator.Models.Layout;
public class GroupPanel : SwitchableLayoutBase, ILayoutElement
{
    [XmlIgnore]
    public string LocalizationKey => Name;

    [XmlAttribute]
    public bool Border { get; set; }
    
    [XmlAttribute]
    public bool TopBorder { get; set; }
    
    [XmlAttribute]
    public bool Separator { get; set; }
    
    [XmlAttribute]
    public string Orientation { get; set; }

    /// <summary>
    /// Mirror and Parameter elements land in one list in document order, and Mirror elements are
    /// read as the Mirror type.
    /// </summary>
    [XmlElement("Mirror", typeof(Mirror), IsNullable = false)]
    [XmlElement("Parameter")]
    public List<Parameter> Parameters { get; set; }
    
    [XmlElement("LinkBox")]
    public List<LinkBox> LinkBoxes { get; set; }
    
    [XmlElement("Label")]
    public Label Label { get; set; }

    [XmlIgnore]
    public LinkBox LinkBox => LinkBoxes?.FirstOrDefault();

    public IOItem IOItem { get; set; }

    public CanItem CanItem { get; set; }

    [XmlElement("NumberInput", typeof(NumberInput), IsNullable = false)]
    [XmlElement("TextBox", typeof(TextBox), IsNullable = false)]
    [XmlElement("TextBoxDomain", typeof(TextBoxDomain), IsNullable = false)]
    [XmlElement("DropDownList", typeof(DropDownList), IsNullable = false)]
    [XmlElement("Collection", typeof(Collection), IsNullable = false)]
    [XmlElement("FileTransfer", typeof(FileTransfer), IsNullable = false)]
    [XmlElement("CertificateFileTransfer", typeof(CertificateFileTransfer), IsNullable = false)]
    [XmlElement("List", typeof(List), IsNullable = false)]
    [XmlElement("TypedFileTransfer", typeof(TypedFileTransfer), IsNullable = false)]
    [XmlElement("Inline", typeof(InlineComponents), IsNullable = false)]
    public List<Component> Components { get; set; }
    
    public void RemoveEmptyComponents(ConfigurationContext context)
    {
        Components?.RemoveEmptyComponents(context);
    }

    public bool CanRemove(ConfigurationContext context)
    {
        // A null Components list counts as zero, and a MirrorComponent counts only when KeepIfOnly
        // is set. So a panel holding just two mirrors with KeepIfOnly false, and no switch, is
        // removable.
        return SwitchComponent == null && (Components?.Count(comp => comp is not MirrorComponent mirrorComponent || mirrorComponent.KeepIfOnly) ?? 0) == 0;
    }

    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        if (layoutContext.UiItemsParser.TryGetParameter(new ParameterRequest(SwitchId, null, DynamicSwitchId, containerContext.GeozoneId, containerContext.MarkToKeep), out var component))
        {
            this.SetupSwitch(component);
        }
        FillGroupBoxComponents(layoutContext, containerContext);
        FillGroupBoxParameters(layoutContext, containerContext);
    }

    private void FillGroupBoxParameters(LayoutContext layoutContext, ContainerContext containerContext)
    {
        if (Parameters == null)
        {
            return;
        }
        foreach (var parameter in Parameters)
        {
            if (!layoutContext.UiItemsParser.TryGetParameter(new ParameterRequest(parameter, containerContext.GeozoneId, containerContext.MarkToKeep), out var addedComponent))
            {
                // Fallback when the parameter is not found: a list component looked up by ListId
                // and copied before attributes are written to it below. If there is no list
                // component, the entry is skipped.
                addedComponent = layoutContext.UiItemsParser.GetListComponent(parameter.ListId, parameter.IsComponentComposite)?.ShallowCopy();
                if (addedComponent == null)
                {
                    continue;
                }
            }

            if (parameter is Mirror mirror)
            {
                // The wrapper carries KeepIfOnly, which CanRemove reads.
                addedComponent = MirrorComponent.FromComponent(addedComponent, containerContext.GeozoneId?.ToString(), mirror.KeepIfOnly);
            }
            addedComponent!.CopyUiControlAttributes(parameter);
            // Created here when the XML had no component elements.
            Components ??= [];
            Components.Add(addedComponent);
        }
    }

    private void FillGroupBoxComponents(LayoutContext layoutContext, ContainerContext containerContext)
    {
        if (Components == null)
        {
            return;
        }
        foreach (var component in Components)
        {
            component.Fill(layoutContext, containerContext);
        }
    }
}
