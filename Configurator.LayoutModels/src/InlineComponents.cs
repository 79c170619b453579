/*
 * Component that holds a list of other components and reports them as its layout children.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels
{
    public class InlineComponents : Component
    {
        public override IEnumerable<ILayoutElement> ChildElements => ILayoutElement.NoChildren.ConcatSafe(Components);

        public List<Component> Components { get; set; } = new List<Component>();
    }
}
