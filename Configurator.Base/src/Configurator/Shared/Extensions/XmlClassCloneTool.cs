using System.Xml.Serialization;

namespace Configurator.Shared.Extensions;

public static class XmlClassCloneTool
{
    /// <summary>
    /// Fills the target's unset (null or default) public properties with the source's values, so
    /// a template completes an item without overwriting what the item sets itself.
    /// </summary>
    public static void CopyProperties(object target, object source)
    {
        foreach (var property in target.GetType().GetProperties().Where(p => p is { CanRead: true, CanWrite: true } && p.GetIndexParameters().Length == 0))
        {
            if (!property.DeclaringType!.IsInstanceOfType(source)) continue;
            var targetValue = property.GetValue(target);
            var unset = targetValue is null || (property.PropertyType.IsValueType && targetValue.Equals(Activator.CreateInstance(property.PropertyType)));
            if (unset)
            {
                property.SetValue(target, property.GetValue(source));
            }
        }
    }

    public static T DeepCloneViaXml<T>(this T source) where T : class
    {
        var serializer = new XmlSerializer(source.GetType());
        using var stream = new MemoryStream();
        serializer.Serialize(stream, source);
        stream.Position = 0;
        return (T)serializer.Deserialize(stream)!;
    }
}
