namespace Configurator.Device.Status.StatusBytes;

/// <summary>
/// The id of the status value a property holds in the device's status protocol.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class StatusAttribute(int id) : Attribute
{
    public int Id { get; } = id;
}
