/*
 * Models a device pin as a layout element holding its number, a configurable flag and the one
 * component attached to it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.Json.Serialization;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels
{
    [DebuggerDisplay("{GetType().Name} PinNo={PinNo}, IsConfigurable={IsConfigurable}")]
    public class DevicePin : ILayoutElement
    {
        /// <summary>
        /// Yields one element, null when Component is unset.
        /// </summary>
        [JsonIgnore] public IEnumerable<ILayoutElement> ChildElements => [Component];


        public int PinNo { get; set; }
        public bool IsConfigurable { get; set; }
        public Component Component { get; set; }
}
}
