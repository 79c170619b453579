/*
 * Extends the base filter with one more override value, a collection name, and threads it through
 * the copy, compare, difference and hash paths of the base class. Each override calls the base
 * version first, then handles CollectionName only when the other object is also a CollectionFilter
 * or the component is a Collection. Mixing it with a plain Filter therefore falls back to base
 * behaviour for everything but Equals.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

using MetadataGenerator.Models.Base;

namespace MetadataGenerator.Models.Filtering;

public class CollectionFilter : Filter
{
    [XmlAttribute("Collection")]
    public string? CollectionName { get; set; }

    #region IFilter

    public override Filter Squeeze()
    {
        // With no collection name there is nothing beyond the base fields, so the result is a
        // plain Filter rather than a CollectionFilter.
        if (string.IsNullOrEmpty(CollectionName))
        {
            return base.Squeeze();
        }

        CollectionFilter otherFilter = new();
        CopyTo(otherFilter);

        return otherFilter;
    }

    public override void CopyTo(
        [NotNull] Filter otherFilter)
    {
        base.CopyTo(otherFilter);

        if (otherFilter is CollectionFilter otherCollectionFilter)
        {
            otherCollectionFilter.CollectionName = CollectionName;
        }
    }

    public override void CopyOverridesFrom(
        [NotNull] Component component)
    {
        base.CopyOverridesFrom(component);

        if (component is Collection collection)
        {
            CollectionName = collection.CollectionName;
        }
    }

    public override void CopyOverridesFrom(
        [NotNull] Filter otherFilter)
    {
        base.CopyOverridesFrom(otherFilter);

        if (otherFilter is CollectionFilter otherCollectionFilter)
        {
            CollectionName = otherCollectionFilter.CollectionName;
        }
    }

    public override bool AreOverridesEmpty()
    {
        if (!string.IsNullOrEmpty(CollectionName))
        {
            return false;
        }

        return base.AreOverridesEmpty();
    }

    /// <summary>
    /// A plain Filter argument skips the name check entirely, so a named CollectionFilter can still
    /// report equal overrides to it. Equals handles that case separately.
    /// </summary>
    public override bool AreOverridesEqual(Filter? otherFilter)
    {
        // Check if otherFilter supports Collection and is equal.
        if (otherFilter is CollectionFilter otherCollectionFilter &&
            !StringAttrsEqual(CollectionName, otherCollectionFilter.CollectionName))
        {
            return false;
        }

        // Otherwise ask base class for the result.
        return base.AreOverridesEqual(otherFilter);
    }

    [return: NotNull]
    public override Filter GetOverridesDifference(
        [NotNull] Filter otherFilter)
    {
        // The difference starts from this filter's overrides: label, default and collection name.
        // The protected overload then replaces each one where the other filter differs, or clears
        // it where both match.
        CollectionFilter difference = new();
        difference.CopyOverridesFrom(this);
        GetOverridesDifference(difference, otherFilter);

        return difference;
    }

    protected override void GetOverridesDifference(
        [NotNull] Filter target,
        [NotNull] Filter otherFilter)
    {
        base.GetOverridesDifference(target, otherFilter);

        if (target is CollectionFilter targetCollectionFilter &&
            otherFilter is CollectionFilter otherCollectionFilter)
        {
            if (!StringAttrsEqual(
                    targetCollectionFilter.CollectionName,
                    otherCollectionFilter.CollectionName))
            {
                // Example: target "A" and other "B" gives "B". Target "A" and other null gives
                // "A", because the other value is empty. Equal values fall to the else branch and
                // become null.
                targetCollectionFilter.CollectionName = FirstNotEmptyOrNull(
                    otherCollectionFilter.CollectionName,
                    targetCollectionFilter.CollectionName);
            }
            else
            {
                targetCollectionFilter.CollectionName = null;
            }
        }
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as Filter);
    }

    public override bool Equals(Filter? otherFilter)
    {
        // Check basic inequality conditions.
        if (otherFilter is not CollectionFilter otherCollectionFilter)
        {
            // A plain Filter counts as equal only when this filter sets no collection name, since
            // that filter cannot carry one.
            return string.IsNullOrEmpty(CollectionName) && base.Equals(otherFilter);
        }

        // This is a raw string compare, so null and "" differ here, unlike the StringAttrsEqual
        // check used for overrides.
        if (CollectionName != otherCollectionFilter.CollectionName)
        {
            return false;
        }

        return base.Equals(otherFilter);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(base.GetHashCode(), CollectionName);
    }

    #endregion IFilter

    /// <summary>
    /// Fills label, default and collection name from the collection and leaves the condition fields
    /// null.
    /// </summary>
    public static CollectionFilter CreateWithAttributes(
        [NotNull] Collection collection)
    {
        ArgumentNullException.ThrowIfNull(collection);

        CollectionFilter filter = new();

        filter.CopyOverridesFrom(collection);

        return filter;
    }
}
