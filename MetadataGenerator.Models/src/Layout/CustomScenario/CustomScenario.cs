/*
 * Exposes a list of triggers read from XML as a layout element, and hands pruning, the removal
 * check and filling on to those triggers.
 */
using MetadataGenerator.Models.Layout.ModelBases;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace MetadataGenerator.Models.Layout.CustomScenario;

[SuppressMessage("Reliability", "S1104:Fields should not have public accessibility",
    Justification = "Public properties are common in the model classes.")]
public class CustomScenario : ILayoutElement
{
    [XmlElement("Trigger")]
    public Trigger[] Triggers { get; set; } = [];

    public void RemoveEmptyComponents(ConfigurationContext context)
    {
        // The lambda lets the extension put a replacement array back into Triggers.
        Triggers?.RemoveEmptyComponents(newArr => Triggers = newArr, context);
    }

    public bool CanRemove(ConfigurationContext context)
    {
        // A null array counts as empty, so once pruning has left no triggers the whole scenario
        // can be removed.
        return (Triggers?.Length ?? 0) == 0;
    }

    public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
    {
        if (Triggers == null)
        {
            return;
        }

        foreach (Trigger trigger in Triggers)
        {
            trigger.Fill(layoutContext, containerContext);
        }
    }
}
