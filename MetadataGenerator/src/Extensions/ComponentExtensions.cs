using System.Diagnostics.CodeAnalysis;
using EnsureThat;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Base.Table;

namespace MetadataGenerator.Extensions;

public static class ComponentExtensions
{
    /// <summary>
    /// Gets the best available identity token for the specified component.
    /// </summary>
    /// <remarks>The identity type returned depends on the concrete type of the component and its
    /// configuration. For example, parameter components may return a parameter identity if their ParameterId is set
    /// above zero, while list components may return a list identity. The returned identity can be used to uniquely
    /// identify the component in scenarios such as logging, tracking, or persistence.</remarks>
    /// <param name="component">The component for which to retrieve the identity. Cannot be null.</param>
    /// <returns>An <see cref="IParameterIdentity"/> instance representing the identity of the component, or <see
    /// langword="null"/> if the component does not have a recognized identity type.</returns>
    public static IParameterIdentity? GetParameterIdentity([NotNull] this Component component)
    {
        EnsureArg.IsNotNull(component);

        // Arms are tested in order, so a subtype is handled by the first arm it matches.
        return component switch
        {
            IOItem ioItem => IOItemIdentity.CreateIfValid(ioItem),
            CanItem canItem => IOItemIdentity.CreateIfValid(canItem),
            List list => ListIdentity.CreateIfValid(list),
            Collection collection => ParameterIdentity.CreateCollectionIdIfValid(collection),
            NumberInput input => ParameterIdentity.CreateIfParameterIdValid(input),
            TextBox textBox => ParameterIdentity.CreateIfParameterIdValid(textBox),
            _ => null
        };
    }

    /// <summary>
    /// Determines whether the component satisfies at least one of its configured filters for the specified software and
    /// hardware versions.
    /// </summary>
    /// <remarks>A component is considered to satisfy the filter if at least one of its filters is fulfilled.
    /// A component without filters always satisfies the filter.</remarks>
    /// <param name="component">The component whose filters are to be evaluated. Cannot be null.</param>
    /// <param name="softwareVersion">The software version to use when checking filter satisfaction.</param>
    /// <param name="hwVersion">The hardware version to use when checking filter satisfaction.</param>
    /// <returns>true if the component has no filters or any of its filters are satisfied for the specified versions; otherwise, false.</returns>
    public static bool SatisfiesFilter(this Component component, Version softwareVersion, string hwVersion)
    {
        // Description: A component is only available if at least one of the filters is satisfied
        if (component.Filters?.Any() != true)
        {
            return true;
        }

        // The filters are OR-ed together: one satisfied filter is enough.
        return component.Filters.Any(filter => filter.IsSatisfied(softwareVersion, hwVersion));
    }
}
