using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using EnsureThat;
using MetadataGenerator.Models.Base;

namespace MetadataGenerator.Models.Filtering;

/// <summary>
/// The <see cref="TextBoxFilter"/> class is a filter intended to exclude certain
/// <see cref="Base.TextBox"/> instances comprising the <see cref="List"/> from being
/// selected for the purposes of metadata generation.
/// </summary>
/// <remarks>
/// <para>It has two attributes of its own, other than those inherited from <see cref="Filter"/>.</para>
/// <para>This filter type matches the <see cref="Base.TextBox"/> component type.</para>
/// </remarks>
public class TextBoxFilter : Filter
{
  /// <summary>
  /// Overrides the <b>TextMaxLength</b> attribute of the <see cref="Base.TextBox"/> component type being
  /// filtered.
  /// The attribute is ignored if it has whitespace, empty, or <see langword="null"/> value.
  /// </summary>
  /// <remarks>If the <b>TextMaxLength</b> value is not empty, the restriction applies that only
  /// <see cref="Base.TextBox"/> instances of which the <see cref="Base.TextBox.TextMaxLength"/>
  /// property is set to this value will be candidates for selection. Otherwise, it is ignored.</remarks>
  [XmlAttribute]
  public string? TextMaxLength { get; set; }

  /// <summary>
  /// Overrides the <b>Validate</b> attribute of the <see cref="Base.TextBox"/> component type being filtered.
  /// The attribute is ignored if it has whitespace, empty, or <see langword="null"/> value.
  /// </summary>
  /// <remarks>If the <b>Validate</b> value is not empty, the restriction applies that only
  /// <see cref="Base.TextBox"/> instances of which the <see cref="Base.TextBox.Validate"/>
  /// property is set to this value will be candidates for selection. Otherwise, it is ignored.</remarks>
  [XmlAttribute]
  public string? Validate { get; set; }

  /// <inheritdoc />
  public override Filter Squeeze()
  {
    // If the value is empty, return a parent version, to keep from filtering it out.
    if (string.IsNullOrEmpty(this.TextMaxLength)
        && string.IsNullOrEmpty(this.Validate))
    {
      // Only null or empty counts as unset. Both TextMaxLength and Validate must be unset to fall
      // back to the base type; either one set keeps the TextBoxFilter.
      return base.Squeeze();
    }

    // A new instance is returned even when nothing is dropped, so the caller never gets this
    // object back.
    var squeezed = new TextBoxFilter();
    this.CopyTo(squeezed);
    return squeezed;
  }

  /// <inheritdoc />
  public override void CopyTo([NotNull] Filter otherFilter)
  {
    // Inherited attributes go first; the two text values are copied only into another
    // TextBoxFilter and are dropped for any other target.
    base.CopyTo(otherFilter);

    if (otherFilter is TextBoxFilter text)
    {
      text.TextMaxLength = this.TextMaxLength;
      text.Validate = this.Validate;
    }
  }

  /// <inheritdoc />
  public override void CopyOverridesFrom([NotNull] Component component)
  {
    base.CopyOverridesFrom(component);
    // Components of other types leave TextMaxLength and Validate as they were.
    if (component is TextBox text)
    {
      this.TextMaxLength = text.TextMaxLength;
      this.Validate = text.Validate;
    }
  }

  /// <inheritdoc />
  public override void CopyOverridesFrom([NotNull] Filter otherFilter)
  {
    base.CopyOverridesFrom(otherFilter);
    if (otherFilter is TextBoxFilter text)
    {
      this.TextMaxLength = text.TextMaxLength;
      this.Validate = text.Validate;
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
    // The two values are compared only against another TextBoxFilter; for any other filter type
    // just the inherited attributes decide.
    if (otherFilter is TextBoxFilter otherTextBoxFilter)
    {
      if (!StringAttrsEqual(this.TextMaxLength, otherTextBoxFilter.TextMaxLength)
          || !StringAttrsEqual(this.Validate, otherTextBoxFilter.Validate))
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
    var target = new TextBoxFilter();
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

    // If either side is another filter type, only inherited attributes are trimmed and both values
    // stay as copied from this filter.
    if (target is not TextBoxFilter targetTextBoxFilter
        || otherFilter is not TextBoxFilter otherTextBoxFilter)
    {
      return;
    }

    // A value StringAttrsEqual reports as matching is cleared to null, since it is no difference;
    // otherwise FirstNotEmptyOrNull chooses, given the other filter's value before this one's.
    // Example: TextMaxLength "50" on both sides ends as null.
    if (!StringAttrsEqual(targetTextBoxFilter.TextMaxLength, otherTextBoxFilter.TextMaxLength))
    {
      targetTextBoxFilter.TextMaxLength = FirstNotEmptyOrNull(
        otherTextBoxFilter.TextMaxLength,
        targetTextBoxFilter.TextMaxLength);
    }
    else
    {
      targetTextBoxFilter.TextMaxLength = null;
    }

    // Same rule as TextMaxLength, decided independently of it.
    if (!StringAttrsEqual(targetTextBoxFilter.Validate, otherTextBoxFilter.Validate))
    {
      targetTextBoxFilter.Validate = FirstNotEmptyOrNull(
        otherTextBoxFilter.Validate,
        targetTextBoxFilter.Validate);
    }
    else
    {
      targetTextBoxFilter.Validate = null;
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

    if (otherFilter is TextBoxFilter otherTextBoxFilter)
    {
      if (!StringAttrsEqual(this.TextMaxLength, otherTextBoxFilter.TextMaxLength)
          || !StringAttrsEqual(this.Validate, otherTextBoxFilter.Validate))
      {
        return false;
      }

      return base.Equals(otherFilter);
    }

    // A filter of another type matches only when neither value is set and the inherited attributes
    // agree.
    return this.AreOwnOverridesEmpty && base.Equals(otherFilter);
  }

  /// <inheritdoc />
  public override int GetHashCode()
  {
    // Both values feed the hash together with the inherited hash, in the same set Equals compares.
    return HashCode.Combine(base.GetHashCode(), this.TextMaxLength, this.Validate);
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="TextBoxFilter"/> overriding its attributes with
  /// values from the state of the specified <see cref="Base.TextBox"/> component.
  /// </summary>
  /// <param name="text">The <see cref="Base.TextBox"/> component.</param>
  /// <returns>
  /// Filter with values and types matching the attributes of the specified
  /// <see cref="Base.TextBox"/> instance.
  /// </returns>
  public static TextBoxFilter CreateWithAttributes([NotNull] TextBox text)
  {
    EnsureArg6.IsNotNull(text, null, nameof(text));

    var textFilter = new TextBoxFilter();
    textFilter.CopyOverridesFrom(text);
    return textFilter;
  }

  /// <summary>
  /// Null or empty only; whitespace counts as set. Shared by AreOverridesEmpty and the cross-type
  /// branch of Equals.
  /// </summary>
  private bool AreOwnOverridesEmpty =>
    string.IsNullOrEmpty(this.TextMaxLength)
    && string.IsNullOrEmpty(this.Validate);
}
