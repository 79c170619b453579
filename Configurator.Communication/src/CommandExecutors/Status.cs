/*
 * Reads device status by requesting one parameter group over the shared ICommunication and mapping
 * the returned parameters to a status model. A failed exchange is passed through as a failed
 * Result of the target type.
 */
using System.Diagnostics.CodeAnalysis;
using Configurator.Communication.Dialogs;
using Configurator.Communication.Models.DeviceStatusMappers;
using Configurator.Device.Status;
using Configurator.Shared.Web;
using Jalterex.Brirenex.ProtoMessages;
using Configurator.Shared.Enums;
using Resources = Configurator.StaticResources.Resources;
using Configurator.Communication.Models;

namespace Configurator.Communication.CommandExecutors;

internal class Status : IStatusCommands
{
    private readonly ICommunication _communication;

    public Status(ICommunication communication)
    {
        _communication = communication;
    }

    public async Task<Result<CommonDeviceStatus>> GetInternalStatusAsync(CancellationToken cancellationToken)
    {
        // Only the unspecified (general) parameter group is requested; the mapper works from those parameters
        // alone.
        StReadParamsDialog paramDialog = new(new ContinuousList<STParameterGroup>(STParameterGroup.StgroupNotSpecified));

        Result res = await _communication.ProcessDialog(paramDialog, cancellationToken);
        if (res.IsFailure)
        {
            // Result.Fail(res) carries the failed exchange's outcome into the typed result without
            // mapping any parameters.
            return Result.Fail<CommonDeviceStatus>(res);
        }

        return Result.Ok<CommonDeviceStatus>(FtStatusMapper.Map(paramDialog.GetParameters()));
    }
    /// <summary>
    /// Requests only the modem parameter group, which the SIM security mapper turns into
    /// SimSecurityStatus. Unlike the general status mapper, this one is used through a new
    /// instance.
    /// </summary>
    public async Task<Result<SimSecurityStatus>> GetSimSecurityStatusAsync(CancellationToken cancellationToken)
    {
        StReadParamsDialog paramDialog =
            new(new ContinuousList<STParameterGroup>(STParameterGroup.StgroupModem));

        Result res = await _communication.ProcessDialog(paramDialog, cancellationToken);
        if (res.IsFailure)
        {
            return Result.Fail<SimSecurityStatus>(res);
        }

        SimSecurityStatus status =
            new FtSimSecurityStatusMapper().Map(paramDialog.GetParameters());
        return Result.Ok<SimSecurityStatus>(status);
    }
}
