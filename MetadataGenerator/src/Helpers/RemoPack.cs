using MetadataGenerator.Models.Base;

namespace MetadataGenerator.Helpers
{
    /// <summary>
    /// The identities named by a software's Remove items, gathered once so the base configuration
    /// can be searched by Guid, parameter id or AVL id. Unset values (null Guid, id 0) are left
    /// out, so they never match a component that lacks that identity.
    /// </summary>
    internal sealed class RemoPack
    {
        public RemoPack(List<Item> items)
        {
            foreach (var item in items ?? [])
            {
                if (!string.IsNullOrEmpty(item?.Guid)) Guids.Add(item.Guid);
                if (item?.ParameterId > 0) ParameterIds.Add(item.ParameterId);
                if (item?.AvlId > 0) AvlIds.Add(item.AvlId);
            }
        }

        public HashSet<string> Guids { get; } = new(StringComparer.InvariantCulture);

        public HashSet<int> ParameterIds { get; } = [];

        public HashSet<int> AvlIds { get; } = [];
    }
}
