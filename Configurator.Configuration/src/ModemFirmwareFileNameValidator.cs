/*
 * Picks the first modem-specific validator whose marker appears in the path and lets it act only
 * when its modem type equals the one the current device reports. Validation turns every mismatch
 * into a failed Result, while version extraction falls back to the raw path.
 */
using Configurator.Shared.Web;
using Configurator.StaticResources;
using Configurator.Device;

namespace Configurator.Configuration
{
    public class ModemFirmwareFileNameValidator(CurrentDevice currentDevice)
    {
        /// <summary>
        /// Order matters: GetValidator returns the first match, so a path carrying several markers
        /// goes to the earliest entry.
        /// </summary>
        private static readonly IModemFirmwareFileNameValidator[] Validators =
        [
            new CydevexModemFirmwareFileNameValidator(),
            new MeigModemFirmwareFileNameValidator(),
            new NetprismaModemFirmwareFileNameValidator()
        ];

        public string ExtractModemFwVersion(string filePath)
        {
            // Unlike ValidateFileName, this does not catch the NotSupportedException thrown when
            // no marker is found, so it reaches the caller.
            IModemFirmwareFileNameValidator validator = GetValidator(filePath);

            if (validator.GetSupportedModemType() != currentDevice.TryGetDeviceModemType())
            {
                // A file for another modem type yields the full path, not just a file name.
                return filePath;
            }

            return validator.ExtractModemFwVersion(filePath);
        }

        public Result ValidateFileName(string filePath)
        {
            IModemFirmwareFileNameValidator validator;
            try
            {
                validator = GetValidator(filePath);
            }
            catch (NotSupportedException)
            {
                return Result.Fail(Resources.ModemFileNotSupported);
            }

            if (validator.GetSupportedModemType() != currentDevice.TryGetDeviceModemType())
            {
                return Result.Fail(string.Format(Resources.ModemFileNotSupportedByDeviceFmt1, validator.GetSupportedModemType() ,currentDevice.TryGetDeviceModemType()));
            }

            return validator.ValidateFileName(filePath);
        }

        private static IModemFirmwareFileNameValidator GetValidator(string filePath)
        {
            foreach (var validator in Validators)
            {
                if (validator.CanValidate(filePath))
                {
                    return validator;
                }
            }

            throw new NotSupportedException("No validator found for file: " + filePath);
        }
    }
}
