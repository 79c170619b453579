/*
 * Holds the XML Hardware overrides and returns the first whose expanded Version list contains the
 * requested version, or null when Hardwares is null or nothing matches.
 */
using MetadataGenerator.Models.Extensions;
using System.Xml.Serialization;

namespace MetadataGenerator.Models.BaseExtension.Environments
{
    public class HardwareOverrides
    {
        [XmlElement("Hardware")]
        public List<HardwareOverride> Hardwares { get; set; }

        public HardwareOverride GetHardwareOverride(string hardwareVersion)
        {
            return Hardwares?.FirstOrDefault(hw =>
                hw.Version.ExpandHwVersions().Any(version => version == hardwareVersion));
        }
    }
}
