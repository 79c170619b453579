/*
 * Codes for every outcome of a firmware update, each tagged with its own Description text,
 * followed by alias names that reuse existing values rather than adding codes. Values are implicit
 * and positional from Ok = 0, so Canceled is 1, InvalidFw 3 and NothingToUpdate 31; inserting a
 * member mid-list renumbers every member after it.
 */
using System.ComponentModel;

namespace Configurator.Firmware.Models.Enums
{
    public enum FirmwareUpdateResultType
    {
        /// <summary>
        /// Zero makes Ok the value of default(FirmwareUpdateResultType) and of an unset
        /// FirmwareUpdateResult.
        /// </summary>
        [Description("FirmwareSuccessfulyUpdated")]
        Ok = 0,

        [Description("FirmwareUpdateCanceled")]
        Canceled,

        [Description("CantReadWrite")]
        CantReadWrite,

        [Description("InvalidFirmware")]
        InvalidFw,

        [Description("InvalidImei")]
        InvalidImei,

        [Description("FirmwareDoNotMatch")]
        FwNotMatch,

        [Description("FirmwareUpdateNotAllowed")]
        FwUpdateNotAllowed,

        [Description("FSeek")]
        NotAcceptedFseek,

        [Description("FRead")]
        NotAcceptedFRead,

        [Description("InvalidHeader")]
        NotAcceptedInvalidHeader,

        [Description("HeaderPointerNull")]
        NotAcceptedHeadPtrNull,

        [Description("DevIdMismatch")]
        NotAcceptedDevIdMismatch,

        [Description("UpdateNotAllowed")]
        NotAcceptedNotAllowed,

        [Description("InvalidParam")]
        NotAcceptedInvalidParam,

        [Description("InvalidSpecId")]
        NotAcceptedInvalidSpecId,

        [Description("UnknownError")]
        NotAcceptedUnknown,

        // UART errors

        [Description("FotaRunning")]
        UartFotaRunning,

        [Description("NoSdCard")]
        UartNoSdCard,

        [Description("UpdaterAlreadyRunning")]
        UartAnotherPortRunning,

        [Description("NotEnoughSpace")]
        UartNoFreeSpace,

        [Description("FailedUartMode")]
        UpdatedFailedEnterUart,

        [Description("FailedBuildPackets")]
        UpdatedFailedBuildPackets,

        [Description("FailedToUpdate")]
        UpdatedFailed,

        [Description("TwoStagesRequired")]
        TwoStages,

        [Description("UpdateMustBeExtended")]
        FwUpdateMustBeExtended,

        [Description("FailedToOpenLinkToDevice")]
        FailedToOpenLinkToDevice,

        [Description("FailedToEnterBootMode")]
        FailedToEnterBootMode,

        [Description("FailedToTransmitFirmwareImage")]
        FailedToTransmitFirmwareImage,

        [Description("FailedToReconnectToDevice")]
        FailedToReconnectToDevice,

        [Description("DTBUpdateNotSupported")]
        DTBUpdateNotSupported,

        [Description("ModemUpdateNotSupported")]
        ModemUpdateNotSupported,

        [Description("NothingToUpdate")]
        NothingToUpdate,

        // Names the update code uses for the codes above
        UpdateOk = Ok,
        /// <summary>
        /// Aliases equal their targets, so UpdateFailed == UpdatedFailed is true, a switch cannot
        /// list both as cases, and Enum.ToString or GetName may return either name for a shared
        /// value. Aliases carry no Description of their own, so a Description lookup only finds
        /// text through the original member's field.
        /// </summary>
        Success = Ok,
        UpdateFailed = UpdatedFailed,
        ModemUpdateFailed = UpdatedFailed,
        NoFilesToUpdate = NothingToUpdate,
        UpdateInProgress = UartAnotherPortRunning,
        /// <summary>
        /// DeviceResurrectionError shares the value 28 with FailedToReconnectToDevice.
        /// </summary>
        DeviceResurrectionError = FailedToReconnectToDevice
    }
}
