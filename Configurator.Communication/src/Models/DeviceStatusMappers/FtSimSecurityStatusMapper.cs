/*
 * Fills an FtSimSecurityStatus from ModemSimStatuses. It records the slot of the active SIM and
 * keeps an array of every reported status entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configurator.Device.Status;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Models.DeviceStatusMappers;

public class FtSimSecurityStatusMapper : FtGenericStatusMapper<FtSimSecurityStatus, Action<FtSimSecurityStatus, STParameter>>
{
    private static readonly Dictionary<STParameter.ParamOneofCase, Action<FtSimSecurityStatus, STParameter>> StatusMappingsTable = new()
    {
        {
            STParameter.ParamOneofCase.ModemSimStatuses, (FtSimSecurityStatus obj, STParameter value) =>
            {
                // If several entries are active the last one wins. If none is active,
                // ActiveSimIndex is not assigned here.
                foreach (var modemSimStatus in value.ModemSimStatuses.Statuses)
                {
                    if (!modemSimStatus.Active) continue;
                    obj.ActiveSimIndex = modemSimStatus.SimSlot;
                }

                // ToArray copies the repeated field into a new array, so later changes to the
                // message's list do not show through.
                obj.SimStatuses = value.ModemSimStatuses.Statuses.ToArray();
            }
        }
    };

    protected override IReadOnlyDictionary<STParameter.ParamOneofCase, Action<FtSimSecurityStatus, STParameter>> StatusMappings => StatusMappingsTable;
}
