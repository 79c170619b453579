namespace Configurator.Device;

public static class ModemTypeParser
{
    /// <summary>
    /// The modem module is told by the name in its firmware version, the same names the modem
    /// firmware files carry, e.g. "EG915UEUABR03A01M08" is a Cydevex modem.
    /// </summary>
    public static ModemType TryGetModemType(string modemVersion) => modemVersion switch
    {
        _ when modemVersion.Contains("EG915UEUAB", StringComparison.InvariantCulture) => ModemType.Cydevex,
        _ when modemVersion.Contains("SLM336", StringComparison.InvariantCulture) => ModemType.Meig,
        _ when modemVersion.Contains("LUF", StringComparison.InvariantCulture) || modemVersion.Contains("PCUL", StringComparison.InvariantCulture) => ModemType.Netprisma,
        _ => ModemType.Unknown
    };
}
