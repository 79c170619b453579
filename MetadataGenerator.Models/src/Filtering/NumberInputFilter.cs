using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using EnsureThat;
using MetadataGenerator.Models.Base;

namespace MetadataGenerator.Models.Filtering;

/// <summary>
/// The <see cref="NumberInputFilter"/> class is a filter intended to exclude certain
/// <see cref="Base.NumberInput"/> instances comprising the <see cref="List"/> from being
/// selected for the purposes of metadata generation.
/// </summary>
/// <remarks>
/// <para>It has four attributes of its own, other than those inherited from <see cref="Filter"/>.</para>
/// <para>This filter type matches the <see cref="Base.NumberInput"/> component type.</para>
/// </remarks>
public class NumberInputFilter : Filter
{
  /// <summary>
  /// Overrides the <b>Min</b> attribute of the <see cref="Base.NumberInput"/> component type being filtered.
  /// The attribute is ignored if it has whitespace, empty, or <see langword="null"/> value.
  /// </summary>
  /// <remarks>If the <b>Min</b> value is not empty, the restriction applies that only
  /// <see cref="Base.NumberInput"/> instances of which the <see cref="Base.NumberInput.Min"/> property is set
  /// to this value will be candidates for selection. Otherwise, it is ignored.</remarks>
  [XmlAttribute]
  public string? Min { get; set; }

  /// <summary>
  /// Overrides the <b>Max</b> attribute of the <see cref="Base.NumberInput"/> component type being filtered.
  /// The attribute is ignored if it has whitespace, empty, or <see langword="null"/> value.
  /// </summary>
  /// <remarks>If the <b>Max</b> value is not empty, the restriction applies that only
  /// <see cref="Base.NumberInput"/> instances of which the <see cref="Base.NumberInput.Max"/> property is set
  /// to this value will be candidates for selection. Otherwise, it is ignored.</remarks>
  [XmlAttribute]
  public string? Max { get; set; }

  /// <summary>
  /// Overrides the <b>Increment</b> attribute of the <see cref="Base.NumberInput"/> component type being filtered.
  /// The attribute is ignored if it has whitespace, empty, or <see langword="null"/> value.
  /// </summary>
  /// <remarks>If the <b>Increment</b> value is not empty, the restriction applies that only
  /// <see cref="Base.NumberInput"/> instances of which the <see cref="Base.NumberInput.Increment"/>
  /// property is set to this value will be candidates for selection. Otherwise, it is ignored.</remarks>
  [XmlAttribute]
  public string? Increment { get; set; }

  /// <summary>
  /// Overrides the <b>Units</b> attribute of the <see cref="Base.NumberInput"/> component type being filtered.
  /// The attribute is ignored if it has whitespace, empty, or <see langword="null"/> value.
  /// </summary>
  /// <remarks>If the <b>Units</b> value is not empty, the restriction applies that only
  /// <see cref="Base.NumberInput"/> instances of which the <see cref="Base.NumberInput.Units"/> property
  /// is set to this value will be candidates for selection. Otherwise, it is ignored.</remarks>
  [XmlAttribute]
  public string? Units { get; set; }

  /// <inheritdoc />
  public override Filter Squeeze()
  {
    // If the value is empty, return a parent version, to keep from filtering it out.
    if (string.IsNullOrEmpty(this.Min)
        && string.IsNullOrEmpty(this.Max)
        && string.IsNullOrEmpty(this.Increment)
        && string.IsNullOrEmpty(this.Units))
    {
      // Only null or empty counts as unset. All four values must be unset to fall back to the base
      // type; any one set keeps the NumberInputFilter.
      return base.Squeeze();
    }

    // A new instance is returned even when nothing is dropped, so the caller never gets this
    // object back.
    var squeezed = new NumberInputFilter();
    this.CopyTo(squeezed);
    return squeezed;
  }

  /// <inheritdoc />
  public override void CopyTo([NotNull] Filter otherFilter)
  {
    // Inherited attributes go first; the four number values are copied only into another
    // NumberInputFilter and are dropped for any other target.
    base.CopyTo(otherFilter);

    if (otherFilter is NumberInputFilter number)
    {
      number.Min = this.Min;
      number.Max = this.Max;
      number.Increment = this.Increment;
      number.Units = this.Units;
    }
  }

  /// <inheritdoc />
  public override void CopyOverridesFrom([NotNull] Component component)
  {
    base.CopyOverridesFrom(component);

    // Components of other types leave Min, Max, Increment and Units as they were.
    if (component is NumberInput number)
    {
      this.Min = number.Min;
      this.Max = number.Max;
      this.Increment = number.Increment;
      this.Units = number.Units;
    }
  }

  /// <inheritdoc />
  public override void CopyOverridesFrom([NotNull] Filter otherFilter)
  {
    base.CopyOverridesFrom(otherFilter);

    if (otherFilter is NumberInputFilter number)
    {
      this.Min = number.Min;
      this.Max = number.Max;
      this.Increment = number.Increment;
      this.Units = number.Units;
    }
  }

  /// <inheritdoc />
  public override bool AreOverridesEmpty()
  {
    if (!this.AreOwnOverridesEmpty)
    {
      return false;
    }

    return base.AreOverridesEmpty();
  }

  /// <inheritdoc />
  public override bool AreOverridesEqual(Filter otherFilter)
  {
    // The four values are compared only against another NumberInputFilter; for any other filter
    // type just the inherited attributes decide.
    if (otherFilter is NumberInputFilter otherNumberInputFilter)
    {
      if (!StringAttrsEqual(this.Min, otherNumberInputFilter.Min)
          || !StringAttrsEqual(this.Max, otherNumberInputFilter.Max)
          || !StringAttrsEqual(this.Increment, otherNumberInputFilter.Increment)
          || !StringAttrsEqual(this.Units, otherNumberInputFilter.Units))
      {
        return false;
      }
    }

    return base.AreOverridesEqual(otherFilter);
  }

  /// <inheritdoc />
  [return: NotNull]
  public override Filter GetOverridesDifference([NotNull] Filter otherFilter)
  {
    // The result starts as a copy of this filter's overrides and is then trimmed against the other
    // filter.
    var target = new NumberInputFilter();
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

    // If either side is another filter type, only inherited attributes are trimmed and the four
    // values stay as copied from this filter.
    if (target is not NumberInputFilter targetNumberInputFilter
        || otherFilter is not NumberInputFilter otherNumberInputFilter)
    {
      return;
    }

    // Each of the four values follows one rule: a value StringAttrsEqual reports as matching is
    // cleared to null, since it is no difference; otherwise FirstNotEmptyOrNull chooses, given the
    // other filter's value before this one's. Example: Min "0" on both sides ends as null.
    if (!StringAttrsEqual(targetNumberInputFilter.Min, otherNumberInputFilter.Min))
    {
      targetNumberInputFilter.Min = FirstNotEmptyOrNull(
        otherNumberInputFilter.Min,
        targetNumberInputFilter.Min);
    }
    else
    {
      targetNumberInputFilter.Min = null;
    }

    // Same rule as Min; each value is decided on its own, so a result can keep some values and
    // clear others.
    if (!StringAttrsEqual(targetNumberInputFilter.Max, otherNumberInputFilter.Max))
    {
      targetNumberInputFilter.Max = FirstNotEmptyOrNull(
        otherNumberInputFilter.Max,
        targetNumberInputFilter.Max);
    }
    else
    {
      targetNumberInputFilter.Max = null;
    }

    if (!StringAttrsEqual(targetNumberInputFilter.Increment, otherNumberInputFilter.Increment))
    {
      targetNumberInputFilter.Increment = FirstNotEmptyOrNull(
        otherNumberInputFilter.Increment,
        targetNumberInputFilter.Increment);
    }
    else
    {
      targetNumberInputFilter.Increment = null;
    }

    if (!StringAttrsEqual(targetNumberInputFilter.Units, otherNumberInputFilter.Units))
    {
      targetNumberInputFilter.Units = FirstNotEmptyOrNull(
        otherNumberInputFilter.Units,
        targetNumberInputFilter.Units);
    }
    else
    {
      targetNumberInputFilter.Units = null;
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

    // The inherited check runs only after all four own values match.
    if (otherFilter is NumberInputFilter otherNumberInputFilter)
    {
      if (!StringAttrsEqual(this.Min, otherNumberInputFilter.Min)
          || !StringAttrsEqual(this.Max, otherNumberInputFilter.Max)
          || !StringAttrsEqual(this.Increment, otherNumberInputFilter.Increment)
          || !StringAttrsEqual(this.Units, otherNumberInputFilter.Units))
      {
        return false;
      }

      return base.Equals(otherFilter);
    }

    // A filter of another type matches only when none of the four values is set and the inherited
    // attributes agree.
    return this.AreOwnOverridesEmpty && base.Equals(otherFilter);
  }

  /// <inheritdoc />
  public override int GetHashCode()
  {
    // All four values feed the hash together with the inherited hash, in the same set Equals
    // compares.
    return HashCode.Combine(
      base.GetHashCode(),
      this.Min,
      this.Max,
      this.Increment,
      this.Units);
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="NumberInputFilter"/> overriding its attributes with
  /// values from the state of the specified <see cref="Base.NumberInput"/> component.
  /// </summary>
  /// <param name="number">The `NumberInput` component.</param>
  /// <returns>
  /// Filter with values and types matching the attributes of the specified <see cref="Base.NumberInput"/>
  /// instance.
  /// </returns>
  public static NumberInputFilter CreateWithAttributes([NotNull] NumberInput number)
  {
    // The component is checked before any filter is built from it.
    EnsureArg6.IsNotNull(number, null, nameof(number));

    var numberFilter = new NumberInputFilter();
    numberFilter.CopyOverridesFrom(number);
    return numberFilter;
  }

  /// <summary>
  /// Null or empty only; whitespace counts as set. Shared by AreOverridesEmpty and the cross-type
  /// branch of Equals, so both agree on what unset means.
  /// </summary>
  private bool AreOwnOverridesEmpty =>
    string.IsNullOrEmpty(this.Min)
    && string.IsNullOrEmpty(this.Max)
    && string.IsNullOrEmpty(this.Increment)
    && string.IsNullOrEmpty(this.Units);
}
