using System.Diagnostics;

namespace Configurator.LayoutModels.FELayout;

/// <summary>
/// A badge html element
/// </summary>
[DebuggerDisplay("FEBadge Text={Text}, Color={Color}")]
public class FEBadge : FEElement
{
    /// <summary>
    /// Constructor to set the element type
    /// </summary>
    public FEBadge()
    {
        // Sets the discriminator property; the other constructor chains here so Type is always
        // Badge.
        Type = FEElementType.Badge;
    }

    /// <summary>
    /// Constructor to set text, color and type
    /// </summary>
    /// <param name="text">HTML text</param>
    /// <param name="color">Badge color</param>
    public FEBadge(
        string text,
        string color)
        : this()
    {
        // Text and color are stored as given, with no check for empty values.
        Text = text;
        Color = color;
    }

    /// <summary>
    /// Badge color
    /// </summary>
    public string Color { get; set; } = string.Empty;

    /// <summary>
    /// Badge text
    /// </summary>
    public string Text { get; set; } = string.Empty;
}
