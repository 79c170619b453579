/*
 * Contract for building a populated layout for given hardware and software versions, returned as a
 * Result; specId defaults to 1.
 */
using Configurator.Shared.Web;
using MetadataGenerator.Models.Layout;

namespace MetadataGenerator.Models
{
    public interface ILayoutProvider
    {
        /// <summary>
        /// Provides populated Layout
        /// </summary>
        Result<LayoutMetadata> Provide( string hardwareVersion, Version softwareVersion, int specId = 1,
            IEnumerable<int> featureSet = null,
            bool resolveComponents = true, string[] devicePins = null );
    }
}
