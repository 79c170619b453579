/*
 * A do-nothing spec manifest container: it reports no known spec configurations and ignores every
 * add and remove request.
 */
using MetadataGenerator.Models;

namespace MetadataGenerator.Helpers;

public class EmptySpecManifestContainer : ISpecManifestContainer
{
    public IEnumerable<SpecInfo> KnownSpecConfigurations => Array.Empty<SpecInfo>();
    public void RemoveSpecConfiguration(Guid specDesignator) { }

    public void AddSpecConfiguration(SpecInfo spec) { }
}
