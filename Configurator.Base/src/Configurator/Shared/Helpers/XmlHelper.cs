using System.Reflection;
using System.Xml.Serialization;
using Configurator.Shared.Web;

namespace Configurator.Shared.Helpers;

public static class XmlHelper
{
    /// <summary>
    /// Only IOException becomes a failed result. Other errors from opening the file are thrown.
    /// </summary>
    public static Result<object> DeserializeFromFile(Type type, string path)
    {
        try
        {
            using var stream = File.OpenRead(path);
            return Deserialize(type, stream, path);
        }
        catch (IOException e)
        {
            return Result.Fail<object>($"Unable to read '{path}': {e.Message}");
        }
    }

    public static Result<object> DeserializeFromResource(Type type, string assemblyName, string resource)
    {
        // A missing resource gives a failed result, while a missing assembly makes Assembly.Load
        // throw.
        using var stream = Assembly.Load(assemblyName).GetManifestResourceStream(resource);
        return stream is null
            ? Result.Fail<object>($"Resource '{resource}' not found in '{assemblyName}'")
            : Deserialize(type, stream, resource);
    }

    /// <summary>
    /// Does not dispose the stream; the caller owns it.
    /// </summary>
    private static Result<object> Deserialize(Type type, Stream stream, string name)
    {
        try
        {
            var document = new XmlSerializer(type).Deserialize(stream);
            return document is null ? Result.Fail<object>($"'{name}' is empty") : Result.Ok(document);
        }
        catch (InvalidOperationException e)
        {
            // XmlSerializer wraps parse errors, with the cause in InnerException, so that message
            // is the more specific one.
            return Result.Fail<object>($"'{name}' is not a valid {type.Name} document: {e.InnerException?.Message ?? e.Message}");
        }
    }
}
