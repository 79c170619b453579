// Stand-in for the Ensure.That package, which the package registry does not serve: only the
// argument guards that this code base calls, each returning its argument or throwing the
// exception its name implies.
using System.Text.RegularExpressions;

namespace EnsureThat;

public static class EnsureArg
{
    public static T IsNotNull<T>(T? value, string? paramName = null) =>
        value is null ? throw new ArgumentNullException(paramName ?? "value") : value;

    public static string IsNotNullOrEmpty(string? value, string? paramName = null) =>
        string.IsNullOrEmpty(IsNotNull(value, paramName)) ? throw new ArgumentException("Value can not be empty.", paramName) : value!;

    public static string IsNotEmpty(string? value, string? paramName = null) =>
        value is { Length: 0 } ? throw new ArgumentException("Value can not be empty.", paramName) : value!;

    public static int IsGt(int value, int limit, string? paramName = null) =>
        value > limit ? value : throw new ArgumentOutOfRangeException(paramName, value, $"Value must be greater than {limit}.");
}

/// <summary>
/// The same guards with an unused options argument in the middle, as callers pass null there.
/// </summary>
public static class EnsureArg6
{
    public static T IsNotNull<T>(T? value, object? options = null, string? paramName = null) =>
        EnsureArg.IsNotNull(value, paramName);

    public static string IsNotNullOrEmpty(string? value, object? options = null, string? paramName = null) =>
        EnsureArg.IsNotNullOrEmpty(value, paramName);

    public static string IsNotEmpty(string? value, object? options = null, string? paramName = null) =>
        EnsureArg.IsNotEmpty(value, paramName);

    public static string IsEqualTo(string? value, string? expected, object? options = null, string? paramName = null) =>
        string.Equals(value, expected, StringComparison.Ordinal) ? value! : throw new ArgumentException($"Value is not equal to {paramName ?? "the expected value"}.", paramName);

    public static string Matches(string? value, string pattern, object? options = null, string? paramName = null) =>
        value is not null && Regex.IsMatch(value, pattern) ? value : throw new ArgumentException($"Value does not match the pattern {pattern}.", paramName);

    public static int IsGte(int value, int limit, object? options = null, string? paramName = null) =>
        value >= limit ? value : throw new ArgumentOutOfRangeException(paramName, value, $"Value must be at least {limit}.");

    public static object IsNotOfType(object value, Type type, object? options = null, string? paramName = null) =>
        type.IsInstanceOfType(value) ? throw new ArgumentException($"Value must not be of type {type.Name}.", paramName) : value;
}

public static class EnsureExtensions
{
    public static T IsNotNull<T>(this T? value) => EnsureArg.IsNotNull(value);

    public static T EnsureArgIsNotNull<T>(this T? value, string? paramName = null) =>
        EnsureArg.IsNotNull(value, paramName);
}
