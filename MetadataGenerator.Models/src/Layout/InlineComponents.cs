/*
 * Groups several controls on one line, built only from Mirror and Parameter entries because
 * Components is not read from XML. Fill adds each parameter the parser resolves and wraps Mirror
 * entries with a null geozone string. Unlike GroupPanel it has no list-component fallback, so
 * unresolved entries are dropped.
 */
using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Enum;
namespace MetadataGenerator.Models.Layout;
public class InlineComponents : Component
{
    public override ComponentType ComponentType => ComponentType.InlineComponents;

    [XmlIgnore]
    public List<Component> Components { get; set; } = [];
    
    [XmlElement("Mirror", typeof(Mirror), IsNullable = false)]
    [XmlElement("Parameter", typeof(Parameter))]
    public List<Parameter> Parameters { get; set; }
    
    public override void RemoveEmptyComponents(ConfigurationContext context)
    {
        Components.RemoveEmptyComponents(context);
    }

    public override bool CanRemove(ConfigurationContext context)
    {
        // Removable when Fill added nothing or pruning emptied the list; null Parameters leaves it
        // empty.
        return Components.Count == 0;
    }

    public override void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        if (Parameters == null)
        {
            return;
        }
        foreach (var parameter in Parameters)
        {
            if (layoutContext.UiItemsParser.TryGetParameter(new ParameterRequest(parameter, containerContext.GeozoneId), out var addedComponent))
            {
                if (parameter is Mirror mirror)
                {
                    addedComponent = MirrorComponent.FromComponent(addedComponent, null, mirror.KeepIfOnly);
                }
                Components.Add(addedComponent);
            }
        }
    }
}
