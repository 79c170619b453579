/*
 * Holds the conditions a filter applies under (minimum software version, hardware versions,
 * hardware attributes) plus two override values, Label and Default, all serialized as XML
 * attributes. Override values count as absent when null or empty: copies turn "" into null, and
 * StringAttrsEqual treats the two alike. Subclasses extend the virtual copy, compare and
 * difference methods by calling the base first and then handling their own fields. IsSatisfied
 * tests a software version and a hardware version against the conditions.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Extensions;

namespace MetadataGenerator.Models.Filtering;

public class Filter : IEquatable<Filter>
{
    [XmlAttribute]
    public string? MinSoftwareVersion { get; set; }

    [XmlAttribute]
    public string? HwVersions { get; set; }

    [XmlAttribute]
    public string? HwAttributes { get; set; }

    [XmlAttribute]
    public string? Label { get; set; }

    [XmlAttribute]
    public string? Default { get; set; }

    #region IFilter

    public virtual void CopyTo(
        [NotNull] Filter otherFilter)
    {
        otherFilter.MinSoftwareVersion = MinSoftwareVersion;
        otherFilter.HwVersions = HwVersions;
        otherFilter.HwAttributes = HwAttributes;

        // Only the override fields pass through NullIfEmpty, so an empty Label becomes null while
        // an empty HwVersions is copied unchanged.
        otherFilter.Label = NullIfEmpty(Label);
        otherFilter.Default = NullIfEmpty(Default);
    }

    public virtual void CopyOverridesFrom(
        [NotNull] Component component)
    {
        ArgumentNullException.ThrowIfNull(component);

        // Only overrides are taken. The condition fields keep whatever they held.
        Label = NullIfEmpty(component.Label);
        Default = NullIfEmpty(component.Default);
    }

    public virtual void CopyOverridesFrom(
        [NotNull] Filter otherFilter)
    {
        ArgumentNullException.ThrowIfNull(otherFilter);

        Label = NullIfEmpty(otherFilter.Label);
        Default = NullIfEmpty(otherFilter.Default);
    }

    [return: NotNull]
    public virtual Filter Squeeze()
    {
        // The result is always a plain Filter, so subclass CopyTo overrides find no matching type
        // and subclass fields are dropped.
        Filter otherFilter = new();
        CopyTo(otherFilter);

        return otherFilter;
    }

    public virtual bool AreOverridesEmpty()
    {
        return
            string.IsNullOrEmpty(Label) &&
            string.IsNullOrEmpty(Default);
    }

    public virtual bool AreOverridesEqual(Filter? otherFilter)
    {
        if (otherFilter is null)
        {
            return false;
        }

        return
            StringAttrsEqual(Label, otherFilter.Label) &&
            StringAttrsEqual(Default, otherFilter.Default);
    }

    [return: NotNull]
    public virtual Filter GetOverridesDifference(
        [NotNull] Filter otherFilter)
    {
        // The returned filter carries overrides only. Its condition fields stay null.
        Filter difference = new();
        difference.CopyOverridesFrom(this);
        GetOverridesDifference(difference, otherFilter);

        return difference;
    }

    protected virtual void GetOverridesDifference(
        [NotNull] Filter target,
        [NotNull] Filter otherFilter)
    {
        ArgumentNullException.ThrowIfNull(target);
        ArgumentNullException.ThrowIfNull(otherFilter);

        // Example: target "x" and other "y" gives "y". Target "x" and other "" gives "x". Target
        // "x" and other "x" clears the field, meaning no difference.
        if (!StringAttrsEqual(target.Label, otherFilter.Label))
        {
            target.Label = FirstNotEmptyOrNull(otherFilter.Label, target.Label);
        }
        else
        {
            target.Label = null;
        }

        if (!StringAttrsEqual(target.Default, otherFilter.Default))
        {
            target.Default = FirstNotEmptyOrNull(otherFilter.Default, target.Default);
        }
        else
        {
            target.Default = null;
        }
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as Filter);
    }

    public virtual bool Equals(Filter? otherFilter)
    {
        if (otherFilter is null)
        {
            return false;
        }

        // Condition fields use ==, so null and "" differ there. Overrides go through the virtual
        // AreOverridesEqual, which also brings in subclass fields.
        return
            HwVersions == otherFilter.HwVersions &&
            HwAttributes == otherFilter.HwAttributes &&
            MinSoftwareVersion == otherFilter.MinSoftwareVersion &&
            AreOverridesEqual(otherFilter);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(HwVersions, HwAttributes, MinSoftwareVersion, Label, Default);
    }

    #endregion IFilter

    /// <summary>
    /// Always throws. CollectionFilter declares its own static method of this name that takes a
    /// Collection.
    /// </summary>
    public static Filter CreateWithAttributes(Component component)
    {
        throw new UnreachableException("Must be concrete component.");
    }

    #region Utilities

    protected static string? NullIfEmpty(string? str)
    {
        return string.IsNullOrEmpty(str) ? null : str;
    }

    protected static bool StringAttrsEqual(string? attr1, string? attr2)
    {
        // An empty or null first value matches only another empty or null value. Otherwise the
        // comparison is ordinal and case-sensitive.
        if (string.IsNullOrEmpty(attr1))
        {
            return string.IsNullOrEmpty(attr2);
        }

        return attr1.Equals(attr2, StringComparison.Ordinal);
    }

    /// <summary>
    /// Example: ("", "b") gives "b", ("a", "b") gives "a", and ("", null) gives null.
    /// </summary>
    protected static string? FirstNotEmptyOrNull(string? attr1, string? attr2)
    {
        if (!string.IsNullOrEmpty(attr1))
        {
            return attr1;
        }

        return !string.IsNullOrEmpty(attr2) ? attr2 : null;
    }

    #endregion Utilities

    public virtual bool IsSatisfied(Version softwareVersion, string hwVersion)
    {
        // A missing or unparsable MinSoftwareVersion sets no lower bound. Example: "2.1" against
        // software 2.0 fails, and against 2.1 passes.
        if (Version.TryParse(MinSoftwareVersion, out Version? minVersion) && (minVersion > softwareVersion))
        {
            return false;
        }

        // A blank HwVersions accepts any hardware. Otherwise at least one entry from
        // ExpandHwVersions must equal hwVersion exactly.
        if (!string.IsNullOrWhiteSpace(HwVersions) && HwVersions.ExpandHwVersions().All(version => version != hwVersion))
        {
            return false;
        }

        return true;
    }
}
