/*
 * Builds an FtDeviceInfoStatus from device parameters keyed by their oneof case, using a static
 * table that pairs each parameter case with an action that copies that parameter's fields onto the
 * status object. The base mapper creates the target, walks this table, and runs each action whose
 * case is present with a non-null value. Cases missing from the input leave their properties at
 * default values.
 */
using Configurator.Device.Status;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Models.DeviceStatusMappers
{
    public class FtDeviceInfoStatusMapper : FtGenericStatusMapper<FtDeviceInfoStatus, Action<FtDeviceInfoStatus, STParameter>>
    {
        protected override IReadOnlyDictionary<STParameter.ParamOneofCase, Action<FtDeviceInfoStatus, STParameter>> StatusMappings => StatusMappingsTable;

        /// <summary>
        /// The table is static, so every instance shares it, and a new parameter case gets mapped
        /// by adding an entry here. In the Storage entry, each storage becomes an FtStorageStatus
        /// whose status enum is kept as text, and the list is typed as the base StorageStatus.
        /// </summary>
        private static readonly Dictionary<STParameter.ParamOneofCase, Action<FtDeviceInfoStatus, STParameter>> StatusMappingsTable = new Dictionary<STParameter.ParamOneofCase, Action<FtDeviceInfoStatus, STParameter>>()
        {
            { STParameter.ParamOneofCase.DevName, (obj, value) => obj.DeviceName = value.DevName.DeviceName },
            { STParameter.ParamOneofCase.ModemInfo, (obj, value) => obj.DeviceImei = value.ModemInfo.Imei },
            { STParameter.ParamOneofCase.FwVer, (obj, value) => obj.FirmwareVersion = value.FwVer.FwVersion },
            {
                STParameter.ParamOneofCase.DevTime, (obj, value) =>
                {
                    // CurrentTs is stored as seconds without scaling, but UptimeMs on the next
                    // line is divided down from milliseconds.
                    obj.RtcTimeSeconds = Convert.ToInt64(value.DevTime.CurrentTs);
                    // Integer division truncates, so an uptime of 5999 ms gives 5 seconds.
                    obj.UpTimeSeconds = Convert.ToInt64(value.DevTime.UptimeMs) / 1000;
                }
            },
            {
                STParameter.ParamOneofCase.Power, (obj, value) =>
                {
                    obj.PowerVoltageMv = value.Power.PowerVoltageMv;
                    obj.BatteryVoltageMv = value.Power.BatteryVoltageMv;
                    // The charge percentage is converted to int, while the voltages above are
                    // copied as they are.
                    obj.BatteryStatusPercent = Convert.ToInt32(value.Power.BatteryChargePct);
                    obj.ChargerStatus = value.Power.ChargerStatus;
                }
            },
            {
                STParameter.ParamOneofCase.Storage, (obj, value)
                    => obj.StorageStatuses =
                        value.Storage.Storages.Select(storage => new FtStorageStatus
                        {
                            StorageType = storage.Type,
                            StorageState = storage.Status.ToString(),
                            FreeExtStorageB = Convert.ToInt64(storage.FreeSpaceBytes),
                            TotalExtStorageB = Convert.ToInt64(storage.TotalSpaceBytes),
                        }).Cast<StorageStatus>().ToList()
            },
            { STParameter.ParamOneofCase.McuInfo, (obj, value) => obj.McuStatuses = value.McuInfo.McuInfo.ToArray() },
        };

        /// <summary>
        /// Adds nothing to the base mapping.
        /// </summary>
        public override FtDeviceInfoStatus Map(IDictionary<STParameter.ParamOneofCase, STParameter> statuses)
        {
            return base.Map(statuses);
        }
    }
}
