/*
 * Carries a ValidateVersionError out of version checks;
 * FirmwareUpdateResult.ConvertFromValidateVersionException turns it into an update result.
 */
using System;
using Configurator.Firmware.Models.Enums;

namespace Configurator.Firmware.Models
{
    public sealed class ValidateVersionException : Exception
    {
        public ValidateVersionError Error { get; }

        /// <summary>
        /// For an alias value the message may show either of the shared names.
        /// </summary>
        public ValidateVersionException(ValidateVersionError error)
            : base($"Validation failed with error: {error}")
        {
            Error = error;
        }
    }
}
