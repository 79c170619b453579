/*
 * Fills an FtCellularStatus from device status parameters keyed by their protobuf oneof case. The
 * static table ties each of four cases (modem status, data counters, open sockets, modem version)
 * to an action that copies that sub-message's fields onto the status object. The table reaches the
 * generic base mapper only through the StatusMappings override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configurator.Device.Status;
using Configurator.Device.Status.Sockets;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Models.DeviceStatusMappers;

public class FtCellularStatusMapper : FtGenericStatusMapper<FtCellularStatus, Action<FtCellularStatus, STParameter>>
{
    /// <summary>
    /// Each action reads only the sub-message named by its key, so it must stay paired with that
    /// exact ParamOneofCase.
    /// </summary>
    private static readonly Dictionary<STParameter.ParamOneofCase, Action<FtCellularStatus, STParameter>> StatusMappingsTable = new()
    {
        {
            STParameter.ParamOneofCase.ModemStatus, (FtCellularStatus obj, STParameter value) =>
            {
                obj.ModemPowerState = value.ModemStatus.Power;
                // Convert.ToInt32 is checked and throws OverflowException for values outside the
                // int range instead of wrapping.
                obj.CurrentOperatorCode = Convert.ToInt32(value.ModemStatus.ModemOperator);
                obj.SignalLevelStatus = value.ModemStatus.SignalLevel;
            }
        },
        {
            STParameter.ParamOneofCase.ModemDataStatus, (FtCellularStatus obj, STParameter value) =>
            {
                // Monthly counters are widened to long, so large byte totals fit without overflow.
                obj.ReceivedSmsCount = Convert.ToInt64(value.ModemDataStatus.SmsReceivedMonthCnt);
                obj.SentSmsCount = Convert.ToInt64(value.ModemDataStatus.SmsSentMonthCnt);
                obj.SentDataB = Convert.ToInt64(value.ModemDataStatus.DataSentMonthBytes);
                obj.ReceivedDataB = Convert.ToInt64(value.ModemDataStatus.DataReceivedMonthBytes);
                // Convert.ToByte gives 1 or 0 for a bool and throws OverflowException for numbers
                // outside 0 to 255.
                obj.NetworkStatus = Convert.ToByte(value.ModemDataStatus.GprsActive);
                obj.SentRecordsCount = Convert.ToInt64(value.ModemDataStatus.RecordsSentCnt);
                obj.LastServerResponseTimeSeconds = Convert.ToInt64(value.ModemDataStatus.LastRecordAcceptedTs);
                obj.LastRecordSendTimeSeconds = Convert.ToInt64(value.ModemDataStatus.LastRecordSentTs);
            }
        },
        {
            STParameter.ParamOneofCase.ModemSockets, (FtCellularStatus obj, STParameter value) =>
            {
                // Select is deferred, so the FtSocketsModel objects are built each time Sockets is
                // enumerated, not when this action runs.
                obj.Sockets = value.ModemSockets.Sockets
                    .Select(socket =>
                    {
                        return new FtSocketsModel(
                            socket.IpAddress,
                            socket.Port, 
                            socket.Service.ToString(),
                            socket.Encryption.ToString()
                            );
                    });
            }
        },
        {
            STParameter.ParamOneofCase.ModemInfo, (FtCellularStatus obj, STParameter value) =>
            {
                obj.ModemVersion = value.ModemInfo.Version;
            }
        },
    };
    
    protected override IReadOnlyDictionary<STParameter.ParamOneofCase, Action<FtCellularStatus, STParameter>> StatusMappings => StatusMappingsTable;
}
