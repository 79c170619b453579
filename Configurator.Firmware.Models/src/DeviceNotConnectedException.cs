/*
 * Sealed exception with a fixed message and no inner exception, raised for a device that is not
 * connected.
 */
using System;

namespace Configurator.Firmware.Models
{
    public sealed class DeviceNotConnectedException : Exception
    {
        public DeviceNotConnectedException()
            : base("The device has not been connected.")
        {
        }
    }
}
