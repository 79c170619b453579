/*
 * Extends UpdateStatus with the MCU, the file type and the outcome of one firmware bundle step.
 * The factory methods build in-progress, succeeded and failed reports from a step and its
 * progress.
 */
using Configurator.Shared.Web.FirmwareBundleUpdate;

namespace Configurator.Messaging.Models;

public class BundleUpdateStatus : UpdateStatus
{
    public McuType McuType { get; set; }
    public BundleFileType FileType { get; set; }
    public UpdateStatusType Status { get; set; }
    public BundleUpdateStatus() { }
    /// <summary>
    /// Percentage and Stage are init-only, so they can only be copied from progress inside a
    /// constructor like this one.
    /// </summary>
    public BundleUpdateStatus(FirmwareBundleUpdateStep updateStep, UpdateStatusType status, UpdateStatus progress)
    {
        this.McuType = updateStep.McuType;
        this.FileType = updateStep.FileType;
        this.Status = status;
        this.Percentage = progress.Percentage;
        this.Stage = progress.Stage;
    }
    public static BundleUpdateStatus CreateInProgress(FirmwareBundleUpdateStep updateStep, UpdateStatus progress)
    {
        return new BundleUpdateStatus(updateStep, UpdateStatusType.INPROGRESS, progress);
    }
    public static BundleUpdateStatus CreateSucceeded(FirmwareBundleUpdateStep updateStep, UpdateStatus progress)
    {
        return new BundleUpdateStatus(updateStep, UpdateStatusType.SUCCESS, progress);
    }
    /// <summary>
    /// A failure has no progress object, so Percentage is fixed at 100 and Stage comes from the
    /// caller. The object initializer relies on the parameterless constructor.
    /// </summary>
    public static BundleUpdateStatus CreateFailed(FirmwareBundleUpdateStep updateStep, UpdateStages stage)
    {
        return new BundleUpdateStatus
        {
            FileType = updateStep.FileType,
            McuType = updateStep.McuType,
            Stage = stage,
            Percentage = 100,
            Status = UpdateStatusType.FAIL
        };
    }
    public override string ToString()
    {
        return $"[Percentage {Percentage}, Stage {Stage}, Mcu {McuType}, File {FileType}]";
    }
}
