/*
 * A custom scenario holds triggers and an IO collection; the triggers are its children when the
 * layout tree is walked, but translation reaches only the IO collection, never the triggers.
 */
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Localization;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels.CustomScenario;

public class CustomScenario : ITranslatable, ILayoutElement
{
    public Trigger[] Triggers { get; set; } = Array.Empty<Trigger>();
    public CollectionConfiguration IoCollection { get; set; } = new();
    
    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => Triggers;

    public void Translate(IConfigurationTranslator translator)
        => IoCollection.Translate(translator);
}
