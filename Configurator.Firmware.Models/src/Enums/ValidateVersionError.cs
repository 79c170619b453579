/*
 * Reasons a version validation can fail; the last three names alias earlier values, so WrongImei
 * equals NotAllowedImei and CheckFirmware equals Error.
 */
namespace Configurator.Firmware.Models.Enums
{
    public enum ValidateVersionError
    {
        Timeout,
        NotAllowedImei,
        NotAllowedVersion,
        NotAllowedUpdate,
        NotCompatible,
        WrongVersion,
        WrongDeviceId,
        WrongSpecId,
        Error,
        WrongImei = NotAllowedImei,
        WrongFirmware = NotAllowedVersion,
        CheckFirmware = Error
    }
}
