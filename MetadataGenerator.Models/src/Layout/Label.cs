/*
 * A layout element holding only a Title; it has nothing to fill or prune and is removable when the
 * title is null, empty or whitespace.
 */
using System.Xml.Serialization;
namespace MetadataGenerator.Models.Layout;
public class Label : ILayoutElement
{
    [XmlAttribute]
    public string Title { get; set; }

    public void RemoveEmptyComponents(ConfigurationContext context)
    {
       
    }

    public bool CanRemove(ConfigurationContext context)
    {
        return string.IsNullOrWhiteSpace(Title);
    }

    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        
    }
}
