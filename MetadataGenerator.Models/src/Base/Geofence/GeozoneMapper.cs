/*
 * Declares partial methods whose bodies the Mapperly source generator writes at build time. With
 * UseDeepCloning set, each generated DeepClone builds a new object graph instead of sharing
 * references, so a clone can be edited without changing its source. The private mappings cover
 * nested filter, collection, list and shape configuration types, which Mapperly can reuse when
 * copying members of those types.
 */
using MetadataGenerator.Models.Collections;
using MetadataGenerator.Models.Filtering;
using MetadataGenerator.Models.Lists;
using System.Diagnostics.CodeAnalysis;

namespace MetadataGenerator.Models.Base.Geofence;

[Riok.Mapperly.Abstractions.Mapper(UseDeepCloning = true)]
public static partial class GeozoneMapper
{
    // =========================================================================
    // DEEP CLONES
    // =========================================================================

    public static partial NumberInput DeepClone(NumberInput source);

    public static partial TextBox DeepClone(TextBox source);

    public static partial TextBoxDomain DeepClone(TextBoxDomain source);

    public static partial TextBoxMasked DeepClone(TextBoxMasked source);

    public static partial DropDownList DeepClone(DropDownList source);

    public static partial Collection DeepClone(Collection source);

    public static partial Component DeepClone(Component source);

    public static partial GeoFrameBorder DeepClone(GeoFrameBorder source);

    public static partial GeoShapeType DeepClone(GeoShapeType source);

    public static partial GeoRadius DeepClone(GeoRadius source);

    public static partial GeoPointCount DeepClone(GeoPointCount source);


    /// <summary>
    /// This attribute tells nullable analysis that a non-null argument yields a non-null result, so
    /// callers need no null check afterward.
    /// </summary>
    [return: NotNullIfNotNull(nameof(source))]
    private static partial Filter? MapToFilter(Filter? source);

    /// <summary>
    /// The result is a new mutable List even though the input is read-only, so the clone's filters
    /// can be changed.
    /// </summary>
    private static partial List<Filter> MapToListOfFilter(IReadOnlyCollection<Filter> source);

    private static partial CollectionConfiguration MapToCollectionConfiguration(
        CollectionConfiguration source);

    private static partial ListConfiguration MapToListConfiguration(
        ListConfiguration source);

    private static partial ShapeConfiguration MapToShapeConfiguration(ShapeConfiguration source);

    private static partial ShapeConfiguration[] MapToShapeConfigurationArray(ShapeConfiguration[] source);
}
