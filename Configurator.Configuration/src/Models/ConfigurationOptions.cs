/*
 * Immutable options naming a hardware version, spec id and optional configuration version.
 */
using System.Diagnostics;

namespace Configurator.Configuration.Models;

[DebuggerStepThrough]
public sealed record ConfigurationOptions(string? HardwareVersion, int SpecId, string? ConfigurationVersion = null);
