using System.Collections.Generic;

namespace Localization.Client;

/// <summary>
/// Transport form of one language's texts: the two-letter culture name and the texts by key.
/// </summary>
public record LanguageDictionaryDto(string CultureName, IReadOnlyDictionary<string, string> Translations);
