/*
 * Unpacked firmware image exposing its bytes and size and checking a version or IMEI string.
 */
using System;

namespace Configurator.Firmware.Models
{
    public interface IFirmwareContainer
    {
        bool IsFirmwareAllowed(string firmwareVersion);
        bool IsImeiAllowed(string imei);
        ReadOnlyMemory<byte> GetBytes();
        int GetSize();
    }
}
