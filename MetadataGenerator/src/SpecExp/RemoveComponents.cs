/*
 * Deserializes a Remove element's RemovableItem children and turns them into Component objects
 * used to match removals.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MetadataGenerator.Models.Base;

namespace MetadataGenerator.SpecExp;

[XmlRoot("Remove")]
public sealed class RemoveComponents
{
    [XmlElement("RemovableItem", typeof(RemovableItem))]
    public List<RemovableItem> RemovableItems { get; set; } = new();

    /// <summary>
    /// Each item yields up to three objects, each carrying one identifier: a non-empty Guid, a
    /// non-zero AvlId and a positive ParameterId. An item with Guid "a" and ParameterId 5 yields
    /// two objects.
    /// </summary>
    public IEnumerable<T> GetAs<T>() where T : Component, new()
    {
        if (RemovableItems == null)
        {
            yield break;
        }

        foreach (RemovableItem item in RemovableItems)
        {
            if (!string.IsNullOrEmpty(item.Guid))
            {
                yield return new T
                {
                    Guid = item.Guid
                };
            }

            if (item.AvlId != 0)
            {
                yield return new T
                {
                    AvlId = item.AvlId
                };
            }

            if (item.ParameterId > 0)
            {
                yield return new T
                {
                    ParameterId = item.ParameterId
                };
            }
        }
    }
}
