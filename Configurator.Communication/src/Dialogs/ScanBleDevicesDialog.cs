/*
 * Reads the device's BLE parameter group and collects the short info of BLE devices its scan
 * reports. The only expected reply is a StReadParams response, which HandleResult filters.
 */
using Configurator.Communication.Brirenex;

using System.Linq;

using Jalterex.Brirenex.ProtoMessages;
using static Jalterex.Brirenex.ProtoMessages.STParamScanBLEDevices.Types;

namespace Configurator.Communication.Dialogs;
public class ScanBleDevicesDialog : BrirenexDialogSingleResponse
{
    /// <summary>
    /// Empty until a reply is handled. Devices of unknown type are never included.
    /// </summary>
    public BLEShortInfo[] BleDevices { get; private set; } = [];

    public ScanBleDevicesDialog()
        : base(RootResponse.ResponseOneofCase.StReadParams)
    {
        // Reads only the BLE asset tracking group.
        RequestMessage = new RootRequest
        {
            StReadParams = new STReadParametersRequest
            {
                Groups = { STParameterGroup.StgroupBle }
            }
        };
    }

    /// <summary>
    /// For example, two scan parameters listing three and two devices, one of them unknown, give
    /// four entries.
    /// </summary>
    protected override void HandleResult(RootResponse data)
    {
        IsReceiveCompleted = true;
        // Keeps only BLE scan parameters, flattens their device lists and drops entries whose type
        // is unknown.
        BleDevices = [.. data.StReadParams.Params
            .Where(stParameter => stParameter.ParamCase == STParameter.ParamOneofCase.BleScanDevices)
            .Select(parameter => parameter.BleScanDevices)
            .SelectMany(bleDevices => bleDevices.BleDevicesInfo)
            .Where(bleShortInfo => bleShortInfo.DeviceType != BLEDeviceType.BleDeviceUnknown)
        ];
    }
}
