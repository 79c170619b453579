/*
 * Holds enabled and total counts for IO items, plus priority parameter ids that default to empty.
 */
using System.Collections.Generic;

namespace Configurator.LayoutModels
{
    public class IoItemStatus
    {
        public int EnabledCount { get; set; }
        public int TotalCount { get; set; }
        public IEnumerable<int> PriorityParameterIds { get; set; } = System.Array.Empty<int>();
    }
}
