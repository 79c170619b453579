using Configurator.Shared.Web;

using System;
using System.Collections.Generic;

namespace Configurator.LayoutModels.FELayout;

/// <summary>
/// A span html element
/// </summary>
public class FESpan : FEElement
{
    /// <summary>
    /// Constructor to set the element type
    /// </summary>
    public FESpan()
    {
        // The other constructor chains here, so Type is always Span.
        Type = FEElementType.Span;
    }

    /// <summary>
    /// Constructor to set html text and type
    /// </summary>
    /// <param name="children">HTML text</param>
    public FESpan(IEnumerable<FEText> children)
        : this()
    {
        // The sequence is stored by reference, not copied; a lazy sequence is enumerated again on
        // every read.
        Children = children;
    }

    /// <summary>
    /// list of html text children
    /// </summary>
    public IEnumerable<FEText> Children { get; set; } = Array.Empty<FEText>();
}
