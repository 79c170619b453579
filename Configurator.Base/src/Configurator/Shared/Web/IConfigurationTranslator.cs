namespace Configurator.Shared.Web;

public enum TranslationRequirement
{
    None = 0,
    Optional
}

public interface IConfigurationTranslator
{
    /// <summary>
    /// Requirement defaults to None (0).
    /// </summary>
    string? GetString(string key, string? defaultString = null, TranslationRequirement requirement = default);
}
