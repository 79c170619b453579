namespace Configurator.Base.Communication;

/// <summary>
/// The link a device was found on. It is logged and passed with each device change.
/// </summary>
public enum ConnectionType
{
    COMPort,
    Bluetooth
}
