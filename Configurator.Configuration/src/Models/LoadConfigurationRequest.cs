/*
 * Carries the inputs for loading a configuration, with a log-friendly ToString that wraps each
 * value in backticks; SpecId defaults to 1 when not set.
 */
using Configurator.Base.Device;

namespace Configurator.Configuration.Models;

public class LoadConfigurationRequest
{
    public string HardwareVersion { get; init; } = string.Empty;
    public int SpecId { get; init; } = 1;
    public string? SoftwareVersion { get; init; }
    public bool LoadPreviousParameterValues { get; set; }

    public override string ToString() =>
        $"{nameof(HardwareVersion)}=`{HardwareVersion}`, {nameof(SpecId)}=`{SpecId}`, {nameof(SoftwareVersion)}=`{SoftwareVersion}`, {nameof(LoadPreviousParameterValues)}=`{LoadPreviousParameterValues}`";
}
