/*
 * Fills an FtGnssStatus from three parameter cases: module status, per-constellation satellite
 * counts and module version. The satellite handler decodes an enabled-constellation bitmask. Each
 * bit decides whether that constellation's counts are copied from the device or replaced with 0
 * visible and -1 in use. Totals are copied regardless of the mask.
 */
using System;
using System.Collections.Generic;
using Configurator.Device.Status;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Models.DeviceStatusMappers;

public class FtGnssStatusMapper : FtGenericStatusMapper<FtGnssStatus, Action<FtGnssStatus, STParameter>>
{
    /// <summary>
    /// One bit per constellation: bit 0 GPS, bit 1 GLONASS, bit 2 Galileo, bit 3 BeiDou, bit 4 QZSS
    /// and bit 5 IRNSS, so 63 enables all six.
    /// </summary>
    private const uint DefaultEnabledConstellations = 0b111111;
    
    private static readonly Dictionary<STParameter.ParamOneofCase, Action<FtGnssStatus, STParameter>> StatusMappingsTable = new()
    {
        {
            STParameter.ParamOneofCase.GnssStatus, (FtGnssStatus gnssStatus, STParameter value) =>
            {
                gnssStatus.ModuleStatus = value.GnssStatus.Status;
                // Millisecond times are widened to long through checked conversion.
                gnssStatus.TimeToFirstFixMs = Convert.ToInt64(value.GnssStatus.TtffMs);
                gnssStatus.TimeToLastFixMs = Convert.ToInt64(value.GnssStatus.TtlfMs);
                gnssStatus.FixStatus = Convert.ToByte(value.GnssStatus.Fix);
                gnssStatus.GnssPacketsCount = Convert.ToInt64(value.GnssStatus.NmeaCnt);
            }
        },
        {
            STParameter.ParamOneofCase.GnssSatInfo, (FtGnssStatus gnssStatus, STParameter value) =>
            {
                var enabledConstellations = value.GnssSatInfo.EnabledConstellations;
                // A reported mask of 0 is treated as all enabled. For example, 0 becomes 63 and
                // every branch copies the device counts. A mask of 5 (0b000101) copies GPS and
                // Galileo, and the other four get 0 and -1.
                if (enabledConstellations == 0) enabledConstellations = DefaultEnabledConstellations;
                
                // Each test isolates one bit and compares it to that bit's value, so it holds
                // exactly when the bit is set. The -1 in-use value marks a disabled constellation,
                // distinct from an enabled one with zero satellites in use.
                if ((enabledConstellations & 1U) == 1)
                {
                    gnssStatus.GpsVisibleCount = Convert.ToInt32(value.GnssSatInfo.GpsInView);
                    gnssStatus.GpsInUseCount = Convert.ToInt32(value.GnssSatInfo.GpsInUse);
                }
                else
                {
                    gnssStatus.GpsVisibleCount = 0;
                    gnssStatus.GpsInUseCount = -1;
                }

                if ((enabledConstellations & 0b00010) == 2)
                {
                    gnssStatus.GlonassVisibleCount = Convert.ToInt32(value.GnssSatInfo.GlonassInView);
                    gnssStatus.GlonassInUseCount = Convert.ToInt32(value.GnssSatInfo.GlonassInUse);
                }
                else
                {
                    gnssStatus.GlonassVisibleCount = 0;
                    gnssStatus.GlonassInUseCount = -1;
                }

                if ((enabledConstellations & 0b00100) == 4)
                {
                    gnssStatus.GalileoVisibleCount = Convert.ToInt32(value.GnssSatInfo.GalileoInView);
                    gnssStatus.GalileoInUseCount = Convert.ToInt32(value.GnssSatInfo.GalileoInUse);
                }
                else
                {
                    gnssStatus.GalileoVisibleCount = 0;
                    gnssStatus.GalileoInUseCount = -1;
                }

                if ((enabledConstellations & 0b01000) == 8)
                {
                    gnssStatus.BeiDouVisibleCount = Convert.ToInt32(value.GnssSatInfo.BeidouInView);
                    gnssStatus.BeiDouInUseCount = Convert.ToInt32(value.GnssSatInfo.BeidouInUse);
                }
                else
                {
                    gnssStatus.BeiDouVisibleCount = 0;
                    gnssStatus.BeiDouInUseCount = -1;
                }

                // Bit 5 (IRNSS) is tested before bit 4 (QZSS). Order does not matter because each
                // branch writes only its own pair of properties.
                if ((enabledConstellations & 0b100000) == 32)
                {
                    gnssStatus.IrnssVisibleCount = Convert.ToInt32(value.GnssSatInfo.IrnssInView);
                    gnssStatus.IrnssInUseCount = Convert.ToInt32(value.GnssSatInfo.IrnssInUse);
                }
                else
                {
                    gnssStatus.IrnssVisibleCount = 0;
                    gnssStatus.IrnssInUseCount = -1;
                }

                if ((enabledConstellations & 0b10000) == 16)
                {
                    gnssStatus.QzssVisibleCount = Convert.ToInt32(value.GnssSatInfo.QzssInView);
                    gnssStatus.QzssInUseCount = Convert.ToInt32(value.GnssSatInfo.QzssInUse);
                }
                else
                {
                    gnssStatus.QzssVisibleCount = 0;
                    gnssStatus.QzssInUseCount = -1;
                }

                // Totals are taken straight from the device, not summed from the masked
                // per-constellation fields above, so they can differ from that sum.
                gnssStatus.TotalVisibleCount = Convert.ToInt32(value.GnssSatInfo.TotalInView);
                gnssStatus.TotalInUseCount = Convert.ToInt32(value.GnssSatInfo.TotalInUse);
            }
        },
        {
            STParameter.ParamOneofCase.GnssInfo, (FtGnssStatus gnssStatus, STParameter value) =>
            {
                // The version is stored as given, independent of the other two cases.
                gnssStatus.GnssVersion = value.GnssInfo.Version;
            }
        }
    };

    protected override IReadOnlyDictionary<STParameter.ParamOneofCase, Action<FtGnssStatus, STParameter>>
        StatusMappings => StatusMappingsTable;
}
