/*
 * Immutable options pairing the connected device with optional feature ids and device pins.
 */
using System.Diagnostics;
using Configurator.Device;

namespace Configurator.Configuration.Models;

[DebuggerStepThrough]
public sealed record DeviceOptions(CurrentDevice OnlineDevice, IEnumerable<int>? Features = null, string[]? DevicePins = null);
