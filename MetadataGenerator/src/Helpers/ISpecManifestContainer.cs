/*
 * Contract for a changeable set of known spec configurations, added as SpecInfo and removed by
 * Guid.
 */
using MetadataGenerator.Models;

namespace MetadataGenerator.Helpers;

public interface ISpecManifestContainer
{
    IEnumerable<SpecInfo> KnownSpecConfigurations { get; }

    void RemoveSpecConfiguration(Guid specDesignator);

    void AddSpecConfiguration(SpecInfo spec);
}
