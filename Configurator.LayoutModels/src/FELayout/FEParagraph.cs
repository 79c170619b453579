using Configurator.LayoutModels.Enums;
using Configurator.Shared.Web;

using System.Collections.Generic;

namespace Configurator.LayoutModels.FELayout;

/// <summary>
/// A paragraph html element
/// </summary>
public class FEParagraph : FEElement
{
    /// <summary>
    /// Constructor that sets the type of element, text style, and initializes the
    /// <see cref="Children"/> collection.
    /// </summary>
    public FEParagraph()
    {
        // These constructors do not chain, so each one sets Type and the Inherit style itself;
        // Orientation stays at the enum's default value.
        Type = FEElementType.Paragraph;
        TextStyle = FETextStyle.Inherit;
        Children = [];
    }

    /// <summary>
    /// Constructor that sets the type of element, text style, and initializes the <see cref="Children"/>
    /// collection to the provided value.
    /// </summary>
    /// <param name="children">List of child elements</param>
    public FEParagraph(IEnumerable<FEElement> children)
    {
        Type = FEElementType.Paragraph;
        TextStyle = FETextStyle.Inherit;
        // Copies the children into a new list, so the caller's sequence is not kept.
        Children = [.. children];
    }

    /// <summary>
    /// Constructor that sets the type of element, text style, and initializes the <see cref="Children"/>
    /// collection to the provided value.
    /// </summary>
    /// <param name="children">List of child elements</param>
    ///  <param name="textStyle">Paragraph text style</param>
    public FEParagraph(params FEElement[] children)
        : this((IEnumerable<FEElement>)children)
    {
    }

    public FEParagraph(IEnumerable<FEElement> children, FETextStyle textStyle)
    {
        Type = FEElementType.Paragraph;
        // Only this overload sets a text style other than Inherit.
        TextStyle = textStyle;
        Children = [.. children];
    }

    /// <summary>
    /// Parapgraph default text color.
    /// </summary>
    public FETextStyle TextStyle { get; set; }

    /// <summary>
    /// Parapgraph orientation.
    /// </summary>
    public Enums.Orientation Orientation { get; set; }

    /// <summary>
    /// List of text element that can be placed inside a paragraph.
    /// </summary>
    public List<FEElement> Children { get; set; }
}
