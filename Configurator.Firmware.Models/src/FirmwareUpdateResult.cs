/*
 * Immutable outcome of a firmware update: a FirmwareUpdateResultType code plus optional detail
 * text. Instances come only from the static factories, each fixing one code, or from WithType for
 * any code; ConvertFromValidateVersionException maps a validation failure onto one of these
 * factories.
 */
using Configurator.Firmware.Models.Enums;

namespace Configurator.Firmware.Models
{
    /// <summary>
    /// Because Ok is zero, default(FirmwareUpdateResult) has Type Ok and null ErrorDetails, exactly
    /// like Ok().
    /// </summary>
    public readonly struct FirmwareUpdateResult
    {
        public readonly FirmwareUpdateResultType Type;

        /// <summary>
        /// Null unless the caller of a factory passes text; Ok() leaves it null.
        /// </summary>
        public readonly string ErrorDetails;

        private FirmwareUpdateResult(FirmwareUpdateResultType type, string errorDetails = null)
        {
            Type = type;
            ErrorDetails = errorDetails;
        }

        public static FirmwareUpdateResult Ok()
        {
            return new FirmwareUpdateResult(FirmwareUpdateResultType.Ok, null);
        }

        /// <summary>
        /// Uses UpdatedFailed, the value also named UpdateFailed and ModemUpdateFailed.
        /// </summary>
        public static FirmwareUpdateResult UpdateFailed(string errorDetails = null)
        {
            return new FirmwareUpdateResult(FirmwareUpdateResultType.UpdatedFailed, errorDetails);
        }

        /// <summary>
        /// Uses the Canceled code, spelled with one l in the enum.
        /// </summary>
        public static FirmwareUpdateResult Cancelled(string errorDetails = null)
        {
            return new FirmwareUpdateResult(FirmwareUpdateResultType.Canceled, errorDetails);
        }

        public static FirmwareUpdateResult NotAcceptedUnknown(string errorDetails = null)
        {
            return new FirmwareUpdateResult(FirmwareUpdateResultType.NotAcceptedUnknown, errorDetails);
        }

        public static FirmwareUpdateResult FwUpdateMustBeExtended(string errorDetails = null)
        {
            return new FirmwareUpdateResult(FirmwareUpdateResultType.FwUpdateMustBeExtended, errorDetails);
        }

        public static FirmwareUpdateResult FwNotMatch(string errorDetails = null)
        {
            return new FirmwareUpdateResult(FirmwareUpdateResultType.FwNotMatch, errorDetails);
        }

        public static FirmwareUpdateResult FwUpdateNotAllowed(string errorDetails = null)
        {
            return new FirmwareUpdateResult(FirmwareUpdateResultType.FwUpdateNotAllowed, errorDetails);
        }

        public static FirmwareUpdateResult InvalidImei(string errorDetails = null)
        {
            return new FirmwareUpdateResult(FirmwareUpdateResultType.InvalidImei, errorDetails);
        }

        public static FirmwareUpdateResult InvalidFw(string errorDetails = null)
        {
            return new FirmwareUpdateResult(FirmwareUpdateResultType.InvalidFw, errorDetails);
        }

        /// <summary>
        /// The factories from here to NoSdCard return the Uart-prefixed codes, for example
        /// FotaRunning gives UartFotaRunning.
        /// </summary>
        public static FirmwareUpdateResult FotaRunning(string errorDetails = null)
        {
            return new FirmwareUpdateResult(FirmwareUpdateResultType.UartFotaRunning, errorDetails);
        }

        public static FirmwareUpdateResult AnotherPortRunning(string errorDetails = null)
        {
            return new FirmwareUpdateResult(FirmwareUpdateResultType.UartAnotherPortRunning, errorDetails);
        }

        public static FirmwareUpdateResult NoFreeSpace(string errorDetails = null)
        {
            return new FirmwareUpdateResult(FirmwareUpdateResultType.UartNoFreeSpace, errorDetails);
        }

        public static FirmwareUpdateResult NoSdCard(string errorDetails = null)
        {
            return new FirmwareUpdateResult(FirmwareUpdateResultType.UartNoSdCard, errorDetails);
        }

        /// <summary>
        /// The code is NotAcceptedInvalidHeader, not a version-specific value;
        /// ConvertFromValidateVersionException reaches it from WrongVersion.
        /// </summary>
        public static FirmwareUpdateResult NotAcceptedVersion(string errorDetails = null)
        {
            return new FirmwareUpdateResult(FirmwareUpdateResultType.NotAcceptedInvalidHeader, errorDetails);
        }

        public static FirmwareUpdateResult NotAcceptedDeviceId(string errorDetails = null)
        {
            return new FirmwareUpdateResult(FirmwareUpdateResultType.NotAcceptedDevIdMismatch, errorDetails);
        }

        public static FirmwareUpdateResult NotAcceptedSpecId(string errorDetails = null)
        {
            return new FirmwareUpdateResult(FirmwareUpdateResultType.NotAcceptedInvalidSpecId, errorDetails);
        }

        /// <summary>
        /// A null exception makes exception?.Error null, which matches no listed case and falls to
        /// the discard, giving NotAcceptedUnknown; so does any numeric value outside the declared
        /// members. Alias members such as WrongImei hit the case of the value they share, here
        /// InvalidImei. No factory called here receives error details, so every result has null
        /// ErrorDetails and the exception message is not carried over.
        /// </summary>
        public static FirmwareUpdateResult ConvertFromValidateVersionException(ValidateVersionException exception)
        {
            return exception?.Error switch
            {
                ValidateVersionError.Timeout => FirmwareUpdateResult.Cancelled(),
                ValidateVersionError.NotAllowedImei => FirmwareUpdateResult.InvalidImei(),
                ValidateVersionError.NotAllowedVersion => FirmwareUpdateResult.FwNotMatch(),
                ValidateVersionError.NotAllowedUpdate => FirmwareUpdateResult.FwUpdateNotAllowed(),
                ValidateVersionError.NotCompatible => FirmwareUpdateResult.FwUpdateMustBeExtended(),
                ValidateVersionError.WrongVersion => FirmwareUpdateResult.NotAcceptedVersion(),
                ValidateVersionError.WrongDeviceId => FirmwareUpdateResult.NotAcceptedDeviceId(),
                ValidateVersionError.WrongSpecId => FirmwareUpdateResult.NotAcceptedSpecId(),
                ValidateVersionError.Error => FirmwareUpdateResult.NotAcceptedUnknown(),
                _ => FirmwareUpdateResult.NotAcceptedUnknown()
            };
        }

        /// <summary>
        /// Accepts any value, including aliases and numbers outside the enum, without checking it.
        /// </summary>
        public static FirmwareUpdateResult WithType(FirmwareUpdateResultType result, string errorDetails = null)
        {
            return new FirmwareUpdateResult(result, errorDetails);
        }
    }
}
