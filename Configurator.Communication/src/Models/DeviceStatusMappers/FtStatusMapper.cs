/*
 * Builds one FtDeviceStatus by handing the same parameter dictionary to every section mapper. The
 * table-driven mappers are static single instances reused by all calls. IO, DTB, modem-info and
 * software-feature sections are built by their own constructor or MapFrom factory.
 */
using System.Collections.Generic;
using Configurator.Device.Status;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Models.DeviceStatusMappers;

public static class FtStatusMapper
{
    private static readonly FtDeviceInfoStatusMapper DeviceInfoStatusMapper = new();
    private static readonly FtCellularStatusMapper CellularStatusMapper = new();
    private static readonly FtGnssLocationStatusMapper GnssLocationStatusMapper = new();
    private static readonly FtGnssStatusMapper GnssStatusMapper = new();

    private static readonly FtSimSecurityStatusMapper SimSecurityStatusMapper = new();

    /// <summary>
    /// The dictionary holds at most one STParameter per oneof case, so a newer reading of a kind
    /// must replace the older entry before this call.
    /// </summary>
    public static FtDeviceStatus Map(IDictionary<STParameter.ParamOneofCase, STParameter> statuses)
    {
        return new FtDeviceStatus
        {
            DeviceInformation = DeviceInfoStatusMapper.Map(statuses),
            CellularInformation = CellularStatusMapper.Map(statuses),
            GnssLocationInformation = GnssLocationStatusMapper.Map(statuses),
            GnssStatusInformation = GnssStatusMapper.Map(statuses),
            SimSecurity = SimSecurityStatusMapper.Map(statuses),
            IoStatuses = new IoStatuses(statuses),
            DtbInformation = DtbInfo.MapFrom(statuses),
            ModemInformation = ModemInfo.MapFrom(statuses),
            SwFeatures = SwFeatures.MapFrom(statuses),
        };
    }
}
