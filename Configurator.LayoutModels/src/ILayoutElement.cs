/*
 * Common shape of the layout tree: each element lists its children and can hand itself to a
 * visitor.
 */
using System;
using System.Collections.Generic;
using Configurator.LayoutModels.Search;

namespace Configurator.LayoutModels
{
    public interface ILayoutElement
    {
        public static IEnumerable<ILayoutElement> NoChildren => Array.Empty<ILayoutElement>();
        IEnumerable<ILayoutElement> ChildElements { get; }

        public void Accept(ILayoutElementVisitor visitor) => visitor.Visit(this);
    }
}
