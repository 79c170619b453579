namespace Configurator.Shared.Web.Results;

public record BackendMessage(string Title, string[] Paragraphs);

/// <summary>
/// A result for the user interface: a value, and an error or a warning shown with it.
/// </summary>
public class BackendResult<T>
{
    public BackendResult(T? result)
    {
        Result = result;
    }

    public T? Result { get; }
    public BackendMessage? Error { get; private init; }
    public BackendMessage? Warning { get; private init; }
    public bool IsError => Error is not null;

    public static BackendResult<T> CreateError(T? result, string title, params string[] messages) =>
        new(result) { Error = new BackendMessage(title, messages) };

    public static BackendResult<T> CreateWarning(T result, string title, params string[] messages) =>
        new(result) { Warning = new BackendMessage(title, messages) };
}
