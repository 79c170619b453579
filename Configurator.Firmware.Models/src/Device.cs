/*
 * Immutable record of a connected unit's type, IMEI, parsed version and raw version text, built
 * only through Create because the constructor is private.
 */
using Configurator.Firmware.Models.Enums;
using Semver;

namespace Configurator.Firmware.Models
{
    public sealed class Device
    {
        private Device(DeviceType type, string imei, SemVersion version, string versionText)
        {
            Type = type;
            IMEI = imei;
            Version = version;
            VersionText = versionText;
        }

        public DeviceType Type { get; }

        public string IMEI { get; }

        public SemVersion Version { get; }

        public string VersionText { get; }

        public static Device Create(DeviceType type, string imei, SemVersion version, string versionText)
            => new(type, imei, version, versionText);

        /// <summary>
        /// VersionText is left out, so the result reads like FMB,&lt;imei&gt;,1.2.3.
        /// </summary>
        public override string ToString() => $"{Type},{IMEI},{Version}";
    }
}
