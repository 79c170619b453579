using System.Diagnostics.CodeAnalysis;
using EnsureThat;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.BaseExtension;

namespace MetadataGenerator.Extensions;

public readonly struct ConfigModelReference
{
    /// <summary>
    /// References made from the base configuration carry this software; InExtension compares
    /// against its version string.
    /// </summary>
    public static readonly Software BaseSoftware = new() { Version = "0.0.0.0" };
    /// <summary>
    /// Used as the hardware for references that do not depend on any hardware.
    /// </summary>
    public static readonly Hardware AnyHardware = new() { Version = string.Empty };

    public ConfigModelReference(
        [NotNull] object element, 
        [NotNull] Software software, 
        [NotNull] Hardware hardware,
        RefModificationType modificationType = RefModificationType.Add)
    {
        // The Ensure.That checks throw on null arguments here.
        Element = EnsureArg.IsNotNull(element);
        Software = EnsureArg.IsNotNull(software);
        Hardware = EnsureArg.IsNotNull(hardware);
        ModificationType = modificationType;
    }

    /// <summary>
    /// Gets an arbitrary element contained within the component tree.
    /// </summary>
    public object Element { [return: NotNull] get; }

    /// <summary>
    /// Gets the software configuration associated with the current base configuration.
    /// </summary>
    public Software Software { [return: NotNull] get; }

    /// <summary>
    /// Gets the hardware configuration associated with the current instance.
    /// </summary>
    public Hardware Hardware { [return: NotNull] get; }

    /// <summary>
    /// Type of modification performed.
    /// </summary>
    public RefModificationType ModificationType { get; }

    /// <summary>
    /// Gets a value indicating whether the component is defined within a base extension configuration.
    /// </summary>
    public bool InExtension => BaseSoftware.Version.Equals(Software.Version, StringComparison.Ordinal) == false;

    public override string ToString()
    {
        return $"{GetType().Name} BaseExt:{InExtension}, {ModificationType}, Element: {{{Element}}}, Software: {{{Software}}}, Hardware:{{{Hardware}}}";
    }
}
