/*
 * Fills an FtGnssLocationStatus from the GnssPos parameter, the only case its single-entry table
 * handles. The table reaches the generic base mapper through StatusMappings.
 */
using System;
using System.Collections.Generic;
using Configurator.Device.Status;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Models.DeviceStatusMappers;

public class FtGnssLocationStatusMapper : FtGenericStatusMapper<FtGnssLocationStatus, Action<FtGnssLocationStatus, STParameter>>
{
    private static readonly Dictionary<STParameter.ParamOneofCase, Action<FtGnssLocationStatus, STParameter>> StatusMappingsTable = new()
    {
        {
            STParameter.ParamOneofCase.GnssPos, (FtGnssLocationStatus obj, STParameter value) =>
            {
                // Position fields are copied as they arrive, with no scaling or unit conversion,
                // so the device's units must match the property names.
                obj.Latitude = value.GnssPos.Lat;
                obj.Longitude = value.GnssPos.Lon;
                obj.AltitudeMeters = value.GnssPos.Alt;
                obj.AngleDegrees = value.GnssPos.Course;
                obj.SpeedMetersPerSecond = value.GnssPos.GsMs;
            }
        }
    };

    protected override IReadOnlyDictionary<STParameter.ParamOneofCase, Action<FtGnssLocationStatus, STParameter>>
        StatusMappings => StatusMappingsTable;
}
