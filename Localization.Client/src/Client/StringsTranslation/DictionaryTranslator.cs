using Configurator.Base;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace Localization.Client.StringsTranslation;

/// <summary>
/// Implements the <see cref="IConfigurationTranslator"/> interface.
/// Uses a <see cref="IReadOnlyDictionary{TKey, TValue}"/> with string keys and values,
/// that must be provided in the constructor.
/// </summary>
public class DictionaryTranslator : TranslatorBase
{
	private readonly ILogger _logger;

	/// <summary>Constructor.</summary>
	public DictionaryTranslator(
		IEnumerable<LanguageDictionary> translations,
		ILoggerFactory loggerFactory)
	{
		_logger = loggerFactory.GetLogger(this);

		// Clears anything the base set up so only the given dictionaries remain.
		Dictionaries.Clear();

		foreach (var dictionary in translations)
		{
			// Add throws on a second dictionary for the same culture, ignoring case; dictionaries
			// are not merged here.
			Dictionaries.Add(dictionary.Culture, dictionary);
		}
	}

	/// <summary>Constructor.</summary>
	public DictionaryTranslator(
		IEnumerable<LanguageDictionaryDto> translations,
		ILoggerFactory loggerFactory)
	{
		_logger = loggerFactory.GetLogger(this);

		Dictionaries.Clear();

		foreach (var dictionary in translations)
		{
			// The DTO's culture name is used as given, so it must be the two-letter code that
			// lookups use.
			Dictionaries.Add(dictionary.CultureName,
				new LanguageDictionary(dictionary.CultureName, dictionary.Translations));
		}
	}

	protected override ILogger ClassLogger => _logger;
}
