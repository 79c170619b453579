using System.Diagnostics.CodeAnalysis;
using EnsureThat;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.BaseExtension;

namespace MetadataGenerator.Extensions;

public static class ConfigModelExtensions
{
    /// <summary>
    /// Enumerates all element references contained within the specified base configuration hierarchy.
    /// </summary>
    /// <param name="baseConfiguration">The base configuration whose element references are to be enumerated. Cannot be null.</param>
    /// <returns>An enumerable collection of <see cref="ConfigModelReference"/> objects containing all element references
    /// found in the configuration. The collection will be empty if there are no element references.</returns>
    [return: NotNull]
    public static IEnumerable<ConfigModelReference> EnumerateElementRefs([NotNull]this Configuration baseConfiguration)
    {
        // A new visitor per call, so no state carries over between enumerations.
        var enumerator = new ConfigModelVisitor();
        return enumerator.VisitBaseConfiguration(baseConfiguration);
    }
    
    /// <summary>
    /// Enumerates all element references contained within the specified base extensions configuration.
    /// </summary>
    /// <param name="baseExtensions">The base extensions configuration to traverse for element references. Cannot be null.</param>
    /// <returns>An enumerable collection of <see cref="ConfigModelReference"/> objects representing all element
    /// references found in the configuration. The collection will be empty if there are no element references.</returns>
    [return: NotNull]
    public static IEnumerable<ConfigModelReference> EnumerateElementRefs([NotNull] this BaseExtensions baseExtensions)
    {
        var enumerator = new ConfigModelVisitor();
        return enumerator.VisitBaseExtensions(baseExtensions);
    }

    /// <summary>
    /// Enumerates all element references contained within the specified software instance.
    /// </summary>
    /// <param name="software">The software instance whose element references are to be enumerated. Cannot be null.</param>
    /// <returns>An enumerable collection of <see cref="ConfigModelReference"/> objects containing all element references
    /// found in the software instance. The collection will be empty if no element references are present.</returns>
    [return: NotNull]
    public static IEnumerable<ConfigModelReference> EnumerateElementRefs([NotNull] this Software software)
    {
        var enumerator = new ConfigModelVisitor();
        return enumerator.VisitSoftware(software);
    }

    /// <summary>
    /// Enumerates all components contained within the specified base configuration hierarchy.
    /// </summary>
    /// <param name="baseConfiguration">The base configuration whose components are to be enumerated. Cannot be null.</param>
    /// <returns>An enumerable collection of all <see cref="Component"/> objects found within the specified configuration.
    /// The collection will be empty if no components are present.</returns>
    [return: NotNull]
    public static IEnumerable<Component> EnumerateComponents([NotNull] this Configuration baseConfiguration)
    {
        // Non-component elements, for example other model objects, are dropped by OfType.
        return EnumerateElementRefs(baseConfiguration).Select(@ref => @ref.Element).OfType<Component>();
    }
    
    /// <summary>
    /// Enumerates all components contained within the specified base extensions configuration.
    /// </summary>
    /// <param name="baseExtensions">The base extensions object whose components are to be enumerated. Cannot be null.</param>
    /// <returns>An enumerable collection of all <see cref="Component"/> objects found within the provided base extensions.
    /// The collection will be empty if no components are present.</returns>
    [return: NotNull]
    public static IEnumerable<Component> EnumerateComponents([NotNull] this BaseExtensions baseExtensions)
    {
        return EnumerateElementRefs(baseExtensions).Select(@ref => @ref.Element).OfType<Component>();
    }

    /// <summary>
    /// Enumerates all components contained within the specified software instance.
    /// </summary>
    /// <remarks>This method uses reference-based enumeration to traverse the software's internal
    /// structure.</remarks>
    /// <param name="software">The software instance whose components are to be enumerated. Cannot be null.</param>
    /// <returns>An enumerable collection of <see cref="Component"/> objects representing all components managed by the
    /// specified software instance. The collection will be empty if no components are present.</returns>
    [return: NotNull]
    public static IEnumerable<Component> EnumerateComponents([NotNull] this Software software)
    {
        return EnumerateElementRefs(software).Select(@ref => @ref.Element).OfType<Component>();
    }
}
