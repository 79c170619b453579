using System.Diagnostics;
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Banners;
using Configurator.LayoutModels.Localization;

namespace Configurator.LayoutModels;

/// <summary>
/// One entry of the main menu; its frames are the screens shown for it.
/// </summary>
[DebuggerDisplay("MenuItem {Name}")]
public class MenuItem : Localized, ILayoutElement
{
    public int Index { get; set; }
    public bool Visible { get; set; } = true;
    public List<Frame> Frames { get; set; } = [];
    public List<Accordion>? Accordions { get; set; }
    public List<Banner>? Banners { get; set; }
    public List<string>? Aliases { get; set; }
    public List<string>? DefaultComponents { get; set; }
    public string? DependenceName { get; set; }
    public string? MenuType { get; set; }

    [JsonIgnore]
    public IEnumerable<ILayoutElement> ChildElements => Frames;

    /// <summary>
    /// Sorts frames by Index, then lets each frame sort its own blocks.
    /// </summary>
    public void OrderComponents()
    {
        Frames = [.. Frames.OrderBy(f => f.Index)];
        foreach (var frame in Frames)
        {
            frame.OrderComponents();
        }
    }
}
