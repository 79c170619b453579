using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Resources;

namespace Localization.Client;

/// <summary>
/// This class implements a read only dictionary with a well known language as part of it.
/// </summary>
public class LanguageDictionary : IReadOnlyDictionary<string, string>
{
	private readonly Dictionary<string, string> _dictionary;

	public string Culture { get; }

	public LanguageDictionary(
		System.Globalization.CultureInfo culture,
		ResourceReader reader)
		: this(culture, reader.Cast<DictionaryEntry>())
	{
	}

	public LanguageDictionary(
		System.Globalization.CultureInfo culture,
		ResourceSet resourceSet)
		: this(culture, resourceSet.Cast<DictionaryEntry>())
	{
	}

	/// <summary>Salve constructor allowing to set the culture and initial content.</summary>
	public LanguageDictionary(
		System.Globalization.CultureInfo culture,
		IEnumerable<DictionaryEntry> dictionaryEntries)
	{
		// Stored as the two-letter code so it matches the keys used by translator lookups, e.g.
		// "de-AT" becomes "de".
		Culture = culture.TwoLetterISOLanguageName;

		// Entries whose key or value is not a string are dropped. Keys compare ignoring case, so
		// two keys differing only in case throw on construction.
		_dictionary = dictionaryEntries
			.Where(entry => entry.Key is string && entry.Value is string)
			.ToDictionary(
				entry => (string)entry.Key,
				entry => (string)(entry.Value ?? ""),
				StringComparer.OrdinalIgnoreCase
			);
	}

	public LanguageDictionary(string cultureName, IEnumerable<KeyValuePair<string, string>> entries)
	{
		Culture = cultureName;

		// Duplicate keys differing only in case throw here too.
		_dictionary = new Dictionary<string, string>(entries, StringComparer.OrdinalIgnoreCase);
	}

	/// <summary>Creates and returns a new instance by applying the given specifying dictionary.</summary>
	public LanguageDictionary CreateMergedWith(LanguageDictionary specDictionary)
	{
		ArgumentNullException.ThrowIfNull(specDictionary);

		// Merging across languages would mix texts, so cultures must match, ignoring case.
		if (!Culture.Equals(specDictionary.Culture, StringComparison.OrdinalIgnoreCase))
		{
			throw new InvalidOperationException($"Culture {Culture} does not match {specDictionary.Culture}.");
		}

		var resultingEntries = new List<KeyValuePair<string, string>>();

		// Keys of this dictionary keep their spelling; only the value comes from the specific
		// dictionary when it has the key.
		foreach (var entry in _dictionary)
		{
			if (specDictionary.TryGetValue(entry.Key, out var value))
			{
				resultingEntries.Add(new KeyValuePair<string, string>(entry.Key, value));
			}
			else
			{
				resultingEntries.Add(entry);
			}
		}

		// Keys only the specific dictionary has are appended. Except compares ignoring case,
		// and a key differing only in case was already taken above, so the result holds no
		// duplicates.
		foreach (var key in specDictionary.Keys.Except(_dictionary.Keys, StringComparer.OrdinalIgnoreCase))
		{
			resultingEntries.Add(new KeyValuePair<string, string>(key, specDictionary[key]));
		}

		return new LanguageDictionary(Culture, resultingEntries);
	}

	/// <summary>Creates a transport object.</summary>
	public LanguageDictionaryDto ToLanguageDictionaryDto()
	{
		// The DTO receives the internal dictionary itself.
		return new LanguageDictionaryDto(Culture, _dictionary);
	}

	public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
	{
		return _dictionary.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public int Count => _dictionary.Count;

	public bool ContainsKey(string key)
	{
		return _dictionary.ContainsKey(key);
	}

	public bool TryGetValue(string key, [MaybeNullWhen(false)] out string value)
	{
		return _dictionary.TryGetValue(key, out value);
	}

	public string this[string key] => _dictionary[key];

	public IEnumerable<string> Keys => _dictionary.Keys;

	public IEnumerable<string> Values => _dictionary.Values;
}
