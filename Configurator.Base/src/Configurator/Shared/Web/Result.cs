namespace Configurator.Shared.Web;

public enum ErrorType
{
    None = 0,
    Timeout,
    NotSupportedKeyword,
    Warning,
    NotFound,
    EmptyFile
}

/// <summary>
/// Outcome of an operation: success, or failure with an error text, an optional title and a type.
/// </summary>
public class Result
{
    protected Result(bool isSuccess, string error, string? errorTitle, ErrorType errorType)
    {
        IsSuccess = isSuccess;
        Error = error;
        ErrorTitle = errorTitle;
        ErrorType = errorType;
    }

    public bool IsSuccess { get; }
    public bool IsFailure => !IsSuccess;
    public string Error { get; }
    public string? ErrorTitle { get; }
    public ErrorType ErrorType { get; }

    public static Result Ok() => new(true, string.Empty, null, ErrorType.None);

    public static Result<T> Ok<T>(T value) => new(value, true, string.Empty, null, ErrorType.None);

    public static Result Fail(string error, string? errorTitle = null, ErrorType errorType = ErrorType.None) =>
        new(false, error, errorTitle, errorType);

    public static Result Fail(string error, ErrorType errorType) => Fail(error, null, errorType);

    public static Result Fail(Result result) => Fail(result.Error, result.ErrorTitle, result.ErrorType);

    public static Result<T> Fail<T>(string error, string? errorTitle = null, ErrorType errorType = ErrorType.None) =>
        new(default!, false, error, errorTitle, errorType);

    public static Result<T> Fail<T>(Result result) => Fail<T>(result.Error, result.ErrorTitle, result.ErrorType);
}

/// <summary>
/// A result carrying a value on success. Value does not throw on failure: it holds the default.
/// </summary>
public class Result<T> : Result
{
    protected internal Result(T value, bool isSuccess, string error, string? errorTitle, ErrorType errorType)
        : base(isSuccess, error, errorTitle, errorType)
    {
        Value = value;
    }

    public T Value { get; }
}

/// <summary>
/// An optional reference; null converts to an empty Maybe.
/// </summary>
public readonly struct Maybe<T> where T : class
{
    private readonly T? _value;

    private Maybe(T? value) => _value = value;

    public bool HasValue => _value is not null;
    public bool HasNoValue => !HasValue;
    public T Value => _value ?? throw new InvalidOperationException("Maybe has no value");

    public static implicit operator Maybe<T>(T? value) => new(value);
}
