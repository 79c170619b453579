/*
 * Immutable row for one device family's configuration: label, source, version, publish time and
 * hash.
 */
using Configurator.Base.Device;

namespace Configurator.Configuration.Models;

public record SourceInformation(string Platform, DeviceFamily DeviceFamily, string Source, string? Version, DateTime? PublishTime, string? Hash);
