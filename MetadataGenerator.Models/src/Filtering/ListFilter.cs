using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using EnsureThat;
using MetadataGenerator.Models.Base;

namespace MetadataGenerator.Models.Filtering;

// ReSharper disable once InconsistentNaming
/// <summary>
/// The <see cref="ListFilter"/> class is a filter intended to exclude certain
/// <see cref="Entity.NamedItem"/> instances comprising the <see cref="Base.List"/> from being selected
/// for the purposes of metadata generation.
/// </summary>
/// <remarks>
/// <para>It has just one attribute of its own other than those inherited from <see cref="Filter"/>.</para>
/// <para>This filter type matches the <see cref="Base.List"/> component type.</para>
/// </remarks>
public class ListFilter : Filter
{
  /// <summary>
  /// Overrides the <b>List</b> attribute of the <see cref="Base.List"/> component type being filtered.
  /// The attribute is ignored if it has whitespace, empty, or <see langword="null"/> value.
  /// </summary>
  /// <remarks>If the list value is not empty, the restriction applies that only
  /// <see cref="Entity.NamedItem"/> instances of which the <see cref="Entity.NamedItem.List"/> property is set
  /// to this value will be candidates for selection. Otherwise, it is ignored.</remarks>
  [XmlAttribute("List")]
  public string? ListAttribute { get; set; }

  /// <inheritdoc />
  [return: NotNull]
  public override Filter Squeeze()
  {
    // If the value is empty, return a parent version, to keep from filtering it out.
    if (string.IsNullOrEmpty(this.ListAttribute))
    {
      // Only null or empty counts as unset here, so a whitespace-only List value still keeps the
      // ListFilter type.
      return base.Squeeze();
    }

    // A new instance is returned even when nothing is dropped, so the caller never gets this
    // object back.
    var squeezed = new ListFilter();
    this.CopyTo(squeezed);
    return squeezed;
  }

  /// <inheritdoc />
  public override void CopyTo([NotNull] Filter otherFilter)
  {
    // Inherited attributes go first; List is copied only into another ListFilter, so copying into
    // a plain Filter drops it.
    base.CopyTo(otherFilter);

    if (otherFilter is ListFilter listFilter)
    {
      listFilter.ListAttribute = this.ListAttribute;
    }
  }

  /// <inheritdoc />
  public override void CopyOverridesFrom([NotNull] Component component)
  {
    base.CopyOverridesFrom(component);

    // Components of other types leave ListAttribute as it was, including any value set earlier.
    if (component is Base.List list)
    {
      this.ListAttribute = list.ListAttribute;
    }
  }

  /// <inheritdoc />
  public override void CopyOverridesFrom([NotNull] Filter otherFilter)
  {
    base.CopyOverridesFrom(otherFilter);

    if (otherFilter is ListFilter listFilter)
    {
      this.ListAttribute = listFilter.ListAttribute;
    }
  }

  /// <inheritdoc />
  public override bool AreOverridesEmpty()
  {
    if (!string.IsNullOrEmpty(this.ListAttribute))
    {
      return false;
    }

    return base.AreOverridesEmpty();
  }

  /// <inheritdoc />
  public override bool AreOverridesEqual(Filter otherFilter)
  {
    // When the other filter is not a ListFilter, only the inherited attributes are compared.
    if (otherFilter is ListFilter otherListFilter && this.ListAttribute != otherListFilter.ListAttribute)
    {
      return false;
    }

    return base.AreOverridesEqual(otherFilter);
  }

  /// <inheritdoc />
  [return: NotNull]
  public override Filter GetOverridesDifference([NotNull] Filter otherFilter)
  {
    // The result starts as a copy of this filter's overrides and is then trimmed against the other
    // filter.
    var target = new ListFilter();
    target.CopyOverridesFrom(this);
    this.GetOverridesDifference(target, otherFilter);
    return target;
  }

  /// <inheritdoc />
  protected override void GetOverridesDifference(
    [NotNull] Filter target,
    [NotNull] Filter otherFilter)
  {
    base.GetOverridesDifference(target, otherFilter);

    if (target is not ListFilter targetListFilter
        || otherFilter is not ListFilter otherListFilter)
    {
      return;
    }

    // Example: this "A", other "A" gives null, since the value is shared; this "A", other "B"
    // gives "B"; this "A", other empty keeps "A".
    if (!string.IsNullOrEmpty(otherListFilter.ListAttribute))
    {
      if (targetListFilter.ListAttribute == otherListFilter.ListAttribute)
      {
        targetListFilter.ListAttribute = null!;
      }
      else
      {
        targetListFilter.ListAttribute = otherListFilter.ListAttribute;
      }
    }
    else if (string.IsNullOrEmpty(targetListFilter.ListAttribute))
    {
      // An empty string becomes null, so an unset result always has the same form.
      targetListFilter.ListAttribute = null!;
    }
  }

  /// <inheritdoc />
  public override bool Equals(object? obj)
  {
    return this.Equals(obj as Filter);
  }

  /// <inheritdoc />
  public override bool Equals(Filter? otherFilter)
  {
    if (otherFilter is null)
    {
      return false;
    }

    if (otherFilter is ListFilter otherListFilter)
    {
      if (this.ListAttribute != otherListFilter.ListAttribute)
      {
        return false;
      }

      return base.Equals(otherFilter);
    }

    // A filter of another type matches only when this one has no List value and the inherited
    // attributes agree.
    return string.IsNullOrEmpty(this.ListAttribute) && base.Equals(otherFilter);
  }

  /// <inheritdoc />
  public override int GetHashCode()
  {
    return HashCode.Combine(base.GetHashCode(), this.ListAttribute);
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="ListFilter"/> overriding its attributes with values
  /// from the state of the specified <see cref="List"/> component.
  /// </summary>
  /// <param name="list">The list.</param>
  /// <returns>Filter with values and types matching the attributes of <paramref name="list"/>.</returns>
  public static ListFilter CreateWithAttributes([NotNull] List list)
  {
    // The component is checked before any filter is built from it.
    EnsureArg6.IsNotNull(list, null, nameof(list));

    var listFilter = new ListFilter();
    listFilter.CopyOverridesFrom(list);
    return listFilter;
  }
}
