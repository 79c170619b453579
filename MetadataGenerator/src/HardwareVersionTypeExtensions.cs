/*
 * Converts a MetadataGenerator hardware version model into the Configurator model of the same name
 * by copying six properties into a new instance.
 */
using Configurator.Configuration.Models.Hardware;

namespace MetadataGenerator
{
    public static class HardwareVersionTypeExtensions
    {
        public static HardwareVersionType ToSharedHwVType(this MetadataGenerator.Models.Hardware.HardwareVersionType hwType)
        {
            return new HardwareVersionType
            {
                Version = hwType.Version,
                BaseOf = hwType.BaseOf,
                FmType = hwType.FmType,
                Attributes = hwType.Attributes,
                Technology = hwType.Technology,
                Family = hwType.Family
            };
        }
    }
}
