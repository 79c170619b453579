namespace Configurator.Communication.Models.DeviceStatusMappers;

/// <summary>
/// Generic status mapper interface that maps device status parameters to a typed status object.
/// </summary>
/// <typeparam name="TMapTarget">The type of the object to map status parameters to.</typeparam>
/// <typeparam name="TParamKey">The type of the parameter key (input).</typeparam>
/// <typeparam name="TParamValue">The type of the parameter value (input).</typeparam>
public interface IGenericStatusMapper<out TMapTarget, TParamKey, TParamValue>
    where TMapTarget : new()
{
    /// <summary>
    /// Maps the provided status parameters to an instance of <typeparamref name="TMapTarget"/>.
    /// </summary>
    /// <param name="statuses">Dictionary of status parameter keys and values.</param>
    /// <returns>A new instance of type <typeparamref name="TMapTarget"/> with mapped status data.</returns>
    TMapTarget Map(IDictionary<TParamKey, TParamValue> statuses);
}
