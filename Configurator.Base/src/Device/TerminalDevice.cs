namespace Configurator.Base.Device;

/// <summary>
/// Represents device with IMEI and group of connection ports.
/// </summary>
public record TerminalDevice(string ModelName, string Imei, IEnumerable<PortStatus> Ports);
