/*
 * Serves translated strings from per-language dictionaries that subclasses place in a shared map.
 * A lookup picks the dictionary for the culture's two-letter language name, or the English one
 * when that is absent, and returns the key's value. A missing or empty value yields the caller's
 * default string instead. Lookups without a culture use the current thread's UI culture.
 * Initialize does nothing here, so the map must be filled before the first lookup, or each lookup
 * logs a critical message and returns the default.
 */
using Configurator.Shared.Web;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace Localization.Client.StringsTranslation;

/// <summary>
/// Abstract base class implementing the <see cref="IConfigurationTranslator"/>
/// and the <see cref="IConfigurationTranslatorSetup"/> interface.
/// </summary>
public abstract class TranslatorBase
	: IConfigurationTranslator, IConfigurationTranslatorSetup
{
	private static readonly IReadOnlyDictionary<string, string> EmptyLanguageDictionary
		= new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase).AsReadOnly();

	/// <summary>
	/// Keys are two-letter language names compared ignoring case, so "EN" and "en" address the same
	/// dictionary.
	/// </summary>
	protected readonly Dictionary<string, LanguageDictionary> Dictionaries
		= new(StringComparer.OrdinalIgnoreCase);

	protected abstract ILogger ClassLogger { get; }

	public static System.Globalization.CultureInfo DefaultCulture { get; }
		= new("en");

	public static CultureInfo CurrentCulture => System.Threading.Thread.CurrentThread.CurrentUICulture;

	public virtual void Initialize()
	{
	}

	/// <summary>
	/// Returns a list of all language dictionaries held by this translator.
	/// </summary>
	public List<LanguageDictionary> GetLanguageDictionaries()
	{
		return Dictionaries.Values.ToList();
	}

	public IConfigurationTranslator GetTranslator()
	{
		return this;
	}

	[return: NotNullIfNotNull(nameof(defaultString))]
	public string? GetString(
		string key,
		string? defaultString = null,
		TranslationRequirement requirement = default)
	{
		return GetString(key, CurrentCulture, defaultString, requirement);
	}

	public virtual string? GetString(
		string key,
		CultureInfo culture,
		string? defaultString = null,
		TranslationRequirement requirement = default)
	{
		// Look for dynamic resources first
		var dynamicResourceString = GetDynamicResourcesString(key, culture);

		if (!string.IsNullOrEmpty(dynamicResourceString))
		{
			return dynamicResourceString;
		}

		return defaultString;
	}

	public IReadOnlyDictionary<string, string> GetLanguageDictionary(string twoLetterISOName)
	{
		if (Dictionaries.TryGetValue(twoLetterISOName, out var localizationResource))
		{
			return localizationResource;
		}
		return EmptyLanguageDictionary;
	}

	private string? GetDynamicResourcesString(string key, CultureInfo culture)
	{
		// Example: for culture de-AT the key is "de"; if only "en" is held, the English dictionary
		// answers.
		if (!Dictionaries.TryGetValue(culture.TwoLetterISOLanguageName, out var resources) &&
			!Dictionaries.TryGetValue(DefaultCulture.TwoLetterISOLanguageName, out resources))
		{
			ClassLogger.LogCritical($"No resources dictionary for default language ({DefaultCulture.Name}) was found. Forgot to call Initialize?");
			return null;
		}

		return resources.GetValueOrDefault(key);
	}
}
