using Configurator.Shared.Web;

using System.Collections.Generic;

namespace Configurator.LayoutModels.FELayout;

/// <summary>
/// A list html element
/// </summary>
public class FEList : FEElement
{
    /// <summary>
    /// Constructor to set the element type
    /// </summary>
    public FEList()
    {
        // These constructors do not chain, so each one sets Type and the default Bullet style
        // itself.
        Type = FEElementType.List;
        ListType = FEListType.Bullet;
        Items = [];
    }

    /// <summary>
    /// Constructor to set items and type
    /// </summary>
    /// <param name="items">List items</param>
    public FEList(IEnumerable<FEElement> items)
    {
        Type = FEElementType.List;
        ListType = FEListType.Bullet;
        // Copies the items into a new list, so later changes to the source sequence do not affect
        // the element.
        Items = [.. items];
    }

    /// <summary>
    /// Constructor to set items, list type and type
    /// </summary>
    /// <param name="items">List items</param>
    /// <param name="listType">List Type e.g. Bullet or Numbered</param>
    public FEList(IEnumerable<FEElement> items, FEListType listType)
    {
        Type = FEElementType.List;
        // Only this overload sets a list type other than Bullet.
        ListType = listType;
        Items = [.. items];
    }

    /// <summary>
    /// List Items
    /// </summary>
    public List<FEElement> Items { get; set; }

    /// <summary>
    /// List Type e.g. Bullet or Numbered
    /// </summary>
    public FEListType ListType { get; set; }
}
