/*
 * Finds the first entry for a device. The hardware version matches with the invariant culture,
 * ignoring case, and the spec id and online flag must match exactly; with no match the result is
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Configurator.Data.Settings
{
    public static class DeviceSettingsExtensions
    {
        public static DeviceSettings FirstOrDefault(
            this IEnumerable<DeviceSettings> deviceSettings,
            string hwVersion,
            int specId,
            bool online
        )
        {
            return deviceSettings.FirstOrDefault(s =>
                string.Compare(s.HwVersion, hwVersion, StringComparison.InvariantCultureIgnoreCase) == 0
                && s.SpecId == specId
                && s.Online == online
            );
        }
    }
}
