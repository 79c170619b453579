/*
 * Records how parameters are loaded for one device, identified by hardware version, spec id and
 * online flag. Equality and hash code use only those three values, so entries that differ only in
 * load status, path or file name count as equal.
 */
using System;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace Configurator.Data.Settings
{
    [DebuggerDisplay("DeviceSettings: HwVersion=`{HwVersion}`, SpecId=`{SpecId}`, Online={Online}, LoadStatus={LoadStatus}")]
    public class DeviceSettings
    {
        /// <summary>
        /// The enum is written to JSON by member name, not by number.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public enum ParametersLoadSetting
        {
            Default,
            FromDevice,
            FromFile,
        };

        public string HwVersion { get; set; }

        public int SpecId { get; set; }

        public ParametersLoadSetting LoadStatus { get; set; }

        public string Path { get; set; }

        public string FileName { get; set; }

        public bool Online { get; set; }

        public DeviceSettings() { }

        /// <summary>
        /// An online device starts with FromDevice and an offline one with Default; path and file
        /// name start empty.
        /// </summary>
        public DeviceSettings(string hwVersion, int specId, bool isOnline)
        {
            HwVersion = hwVersion;
            SpecId = specId;
            Online = isOnline;

            Path = "";
            FileName = "";

            LoadStatus = isOnline ? ParametersLoadSetting.FromDevice : ParametersLoadSetting.Default;
        }

        public override bool Equals(object obj)
        {
            return obj is DeviceSettings other && Equals(other);
        }

        /// <summary>
        /// HwVersion is compared case-sensitively here, unlike the lookup extension. "A1" and "a1"
        /// are unequal here, yet the lookup finds either.
        /// </summary>
        bool Equals(DeviceSettings other)
        {
            return HwVersion == other.HwVersion && SpecId == other.SpecId && Online == other.Online;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(HwVersion, SpecId, Online);
        }

        public override string ToString()
        {
            return $"{nameof(HwVersion)}: {HwVersion}, {nameof(SpecId)}: {SpecId}, {nameof(LoadStatus)}: {LoadStatus}, {nameof(Path)}: {Path}, {nameof(FileName)}: {FileName}, {nameof(Online)}: {Online}";
        }
    }
}
