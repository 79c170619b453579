/*
 * Groups components inside a block, with border, separator and orientation options, and exposes
 * its components, switch component and link boxes as layout children.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.Search;
using Configurator.Shared.Web.Extensions;

namespace Configurator.LayoutModels
{
    public class GroupBox : Switchable, ILayoutElement
    {
        public bool Border { get; set; }
        public bool Separator { get; set; }
        public bool TopBorder { get; set; }
        public string Orientation { get; set; }
        public List<IoItem> IoItems { get; set; }
        public List<LinkBox> LinkBoxes { get; set; }
        public List<Component> Components { get; set; } = new();
        public Label Label { get; set; }
        public LinkBox? LinkBox { get; set; }
        public CanItem? CanItem { get; set; }
        public IoItem? IoItem { get; set; }

        /// <summary>
        /// Only Components, SwitchComponent and LinkBoxes are visited; IoItems, Label, LinkBox,
        /// CanItem and IoItem are not.
        /// </summary>
        [JsonIgnore] public IEnumerable<ILayoutElement> ChildElements => Components.ConcatSafe(SwitchComponent).ConcatSafe<ILayoutElement>(LinkBoxes);

        /// <summary>
        /// Sorts by Index without recursing into nested components, unlike Frame.OrderComponents.
        /// </summary>
        public void OrderComponents()
        {
            Components = Components.OrderBy(b => b.Index).ToList();
        }
    }
}
