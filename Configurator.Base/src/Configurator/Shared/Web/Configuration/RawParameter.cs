namespace Configurator.Shared.Web.Configuration;

/// <summary>
/// A parameter id with its value as text.
/// </summary>
public record RawParameter<T>
{
    /// <summary>
    /// Leaves Id as default(T) and Value empty.
    /// </summary>
    public RawParameter()
    {
    }

    public RawParameter(T id, string value)
    {
        Id = id;
        Value = value;
    }

    /// <summary>
    /// For a reference-type T this starts as null despite the non-nullable annotation.
    /// </summary>
    public T Id { get; set; } = default!;
    public string Value { get; set; } = string.Empty;
}

/// <summary>
/// As a record, equality compares Id and Value.
/// </summary>
public record RawDeviceParameter : RawParameter<int>
{
    public RawDeviceParameter()
    {
    }

    public RawDeviceParameter(int id, string value) : base(id, value)
    {
    }
}
