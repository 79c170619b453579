using System.Diagnostics;

namespace Configurator.LayoutModels.FELayout;

/// <summary>
/// A hyperlink html element
/// </summary>
[DebuggerDisplay("FEHyperlink Url={Url}; LinkText={LinkText}")]
public class FEHyperlink : FEElement
{
    /// <summary>
    /// Constructor to set the element type
    /// </summary>
    public FEHyperlink()
    {
        // Every constructor goes through this one, so Type is always Hyperlink.
        Type = FEElementType.Hyperlink;
    }

    /// <summary>
    /// Constructor to set url, link text and type
    /// </summary>
    /// <param name="url">Hyperlink URL</param>
    /// <param name="linkText">Hyperlink text</param>
    public FEHyperlink(
        string url,
        string linkText)
        : this()
    {
        // Url and link text are stored as given; neither is checked.
        Url = url;
        LinkText = linkText;
    }

    /// <summary>
    /// Hyper link URL
    /// </summary>
    public string Url { get; set; } = string.Empty;

    /// <summary>
    /// Hyper link text
    /// </summary>
    public string LinkText { get; set; } = string.Empty;
}
