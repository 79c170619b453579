using System.Diagnostics.CodeAnalysis;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Bluetooth;
using MetadataGenerator.Models.Base.EcoCalculator;
using MetadataGenerator.Models.Base.Geofence;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Base.Table;

namespace MetadataGenerator.Extensions;

/// <summary>
/// Provides extension methods for <see cref="ConfigModelReference"/> to support parameter enumeration and version ordering.
/// </summary>
/// <remarks>These extension methods add functionality to <see cref="ConfigModelReference"/> for working with parameter references 
/// and software/hardware versioning, and are intended for use in scenarios involving configuration model analysis and management.</remarks>
public static class ConfigModelReferenceExtensions
{
    /// <summary>
    /// Enumerates all parameter references contained within the specified configuration model reference.
    /// </summary>
    /// <remarks>This method traverses the children of the referenced element to find references that are classified as parameters.
    /// The returned collection is lazily filtered.</remarks>
    /// <param name="ref">The configuration model reference from which to enumerate parameter references.</param>
    /// <returns>An enumerable collection of <see cref="ConfigModelReference"/> objects representing the parameters found within the provided model.</returns>
    public static IEnumerable<ConfigModelReference> EnumerateParameters([NotNull] this ConfigModelReference @ref)
    {
        var enumerator = new ConfigModelVisitor();
        // Only the child references of the given element are visited, not the element itself;
        // Where keeps the result lazy.
        return enumerator.VisitReferenceChildren(@ref).Where(IsParameterRef);
    }

    /// <summary>
    /// Returns a collection of configuration model references ordered by software and then hardware version in ascending order.
    /// </summary>
    /// <remarks>The ordering is performed primarily by the software version, then by the hardware version if the
    /// software versions are equal. The sort is stable and compares the version strings with the default string comparer.</remarks>
    /// <param name="refs">The collection of configuration model references to order. Cannot be null.</param>
    /// <returns>An ordered enumerable of configuration model references, sorted by software and hardware version.</returns>
    [return: NotNull]
    public static IEnumerable<ConfigModelReference> OrderBySoftHardVersions([NotNull] this IEnumerable<ConfigModelReference> refs)
    {
        // The versions are ordered as strings, not as versions, so "10.0" sorts before "9.0".
        return refs
            .OrderBy(@ref => @ref.Software.Version)
            .ThenBy(@ref => @ref.Hardware.Version);
    }

    /// <summary>
    /// Determines whether the referenced element is a recognized parameter component or I/O item.
    /// </summary>
    /// <remarks>This method checks for various parameter and I/O item types, including <see
    /// cref="Component"/>, <see cref="IOItem"/>, <see cref="CanItem"/>, <see cref="List"/>, and several specialized
    /// types such as <see cref="AveragingConstant"/>, <see cref="Bluetooth"/>, <see cref="Bluetooth40"/>, <see
    /// cref="Column"/>, <see cref="Geofencing"/>, <see cref="DropDownList"/>, <see cref="Geozones"/>, <see
    /// cref="Rs232Rs485"/>, <see cref="CustomButton"/>, <see cref="Calculator"/>, <see cref="Lls"/>, <see
    /// cref="FileTransfer"/>, <see cref="TypedFileTransfer"/>, and <see cref="CustomIoTable"/>.</remarks>
    /// <param name="ref">The reference to the element to evaluate for parameter compatibility.</param>
    /// <returns>true if the element is a parameter component or I/O item applicable to parameter processing; otherwise, false.</returns>
    private static bool IsParameterRef([NotNull] ConfigModelReference @ref)
    {
        // Elements that are not components are never parameters.
        if (@ref.Element is Component component)
        {
            // Description: Based on the component type the item is to be counted or not.
            // Ioitem is handled by checking if the 'IODecalaration.Avl_Id' is there. The id is used to reference the ioitem. All subclasses of IOItem has the Hardware configuration embedded
            // Same applies for the CanItem
            if (component.ParameterId > 0)
            {
                return true;
            }
                
            // An IOItem or CanItem with IoId 0 has no id to be referenced by and is not counted.
            if (component is Models.Base.Io.IOItem { IoId: not 0 })
            {
                return true;
            }
                        
            if (component is CanItem { IoId: not 0 })
            {
                return true;
            }

            // A list only counts when its ListAttribute is neither null nor empty.
            if (component is List { ListAttribute: { } and not "" })
            {
                return true;
            }

            if (component is AveragingConstant)
            {
                return true;
            }

            if (component is Bluetooth or Bluetooth40)
            {
                return true;
            }

            // Items that could have been lists are set. However it doesn't work to create a list of these in the configurator so they have to be identified specifically to create the parameter set.
            if (component is Column)
            {
                return true;
            }
                    
            if (component is Geofencing)
            {
                return true;
            }

            if(component is DropDownList)
            {
                return true;
            }

            if (component is Geozones)
            {
                return true;
            }

            if (component is Rs232Rs485)
            {
                return true;
            }

            if (component is CustomButton)
            {
                return true;
            }

            if (component is Calculator)
            {
                return true;
            }

            if (component is Lls)
            {
                return true;
            }

            if (component is FileTransfer)
            {
                return true;
            }

            if (component is TypedFileTransfer)
            {
                return true;
            }

            if (component is CustomIoTable)
            {
                return true;
            }
        }

        // Reached both by non-components and by components matching none of the rules above.
        return false;
    }
}
