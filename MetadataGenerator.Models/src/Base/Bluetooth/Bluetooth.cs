namespace MetadataGenerator.Models.Base.Bluetooth;

/// <summary>
/// These types have no members of their own. The element name in NestedComponent alone selects each
/// one.
/// </summary>
public class Bluetooth : Component
{
}

public class Bluetooth40 : Component
{
}
