/*
 * Update parameters extended with a target version and two feature flags; path and IMEI go to the
 * base, which derives IsContainerImage from the path.
 */
using Semver;

namespace Configurator.Firmware.Models
{
    public sealed class FirmwareConfiguration : UpdateParameters
    {
        public SemVersion FirmwareVersion { get; set; }

        public bool SupportXimMinification { get; set; }
        
        public bool BlueNrg { get ; set ; }

        /// <summary>
        /// The path comes first here but second in the base constructor.
        /// </summary>
        public FirmwareConfiguration(string path, string imei, SemVersion firmwareVersion, bool supportXimMinification, bool blueNrg = false)
            :base(imei, path)
        {
            FirmwareVersion = firmwareVersion;
            SupportXimMinification = supportXimMinification;
            BlueNrg = blueNrg;
        }
    }
}
