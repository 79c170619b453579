using System.Diagnostics;

namespace Configurator.LayoutModels.FELayout;

/// <summary>
/// A text box html element
/// </summary>
[DebuggerDisplay("FEText Text={Text}, TextStyle={TextStyle}")]
public class FEText : FEElement
{
    /// <summary>
    /// Every constructor chains here, so Type is always Text and the style defaults to Inherit
    /// unless the two-argument constructor overrides it.
    /// </summary>
    public FEText()
    {
        Type = FEElementType.Text;
        TextStyle = FETextStyle.Inherit;
    }

    /// <summary>
    /// Constructor to set text and type
    /// </summary>
    /// <param name="text">HTML text</param>
    public FEText(string text)
        : this()
    {
        Text = text;
    }

    /// <summary>
    /// Constructor to set text, text style and type
    /// </summary>
    /// <param name="text">HTML text</param>
    /// <param name="textStyle">Text style</param>
    public FEText(
        string text,
        FETextStyle textStyle)
        : this(text)
    {
        // Runs after the chained constructors, so it overrides the Inherit default.
        TextStyle = textStyle;
    }

    /// <summary>
    /// Html text
    /// </summary>
    public string Text { get; set; } = string.Empty;

    /// <summary>
    /// Text style
    /// </summary>
    [System.Text.Json.Serialization.JsonConverter(typeof(Configurator.Base.Converters.JsonStringEnumWebConverter))]
    public FETextStyle TextStyle { get; set; }
}
