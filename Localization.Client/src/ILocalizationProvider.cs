using System.Collections.Generic;

using System.Globalization;
using Localization.Client;

namespace Localization;

/// <summary>
/// This interface must be implemented by each localization service. The service can be asked
/// for supported languages or to change the <see cref="CultureInfo.DefaultThreadCurrentCulture"/>
/// programmatically.
/// </summary>
public interface ILocalizationProvider
{
	/// <summary>
	/// Property to access the culture of the thread which is currently executed.
	/// Every service must implement this property by using the culture from the current thread.
	/// The culture of the current thread can be accessed by using the <see cref="Thread.CurrentThread"/>
	/// property and its <see cref="Thread.CurrentCulture"/> property.
	/// A setter implementation of a service is only useful for services that can apply a specific culture
	/// to all new threads.
	/// This can be achieved by setting the <see cref="CultureInfo.DefaultThreadCurrentCulture"/> property.
	/// </summary>
	CultureInfo CurrentCulture
	{
		// Per the summary, implementations read the culture from the current thread.
		get;
		// A setter only pays off for services that apply the culture to new threads via
		// DefaultThreadCurrentCulture; otherwise only the current thread changes.
		set;
	}

	/// <summary>Determines if the given language is supported.</summary>
	/// <param name="languageShortName">A <see cref="CultureInfo.TwoLetterISOLanguageName"/>.</param>
	/// <returns>True, if the given language is supported, otherwise false.</returns>
	bool IsLanguageSupported(string languageShortName);

	/// <summary>
	/// Returns all supported languages by their <see cref="CultureInfo.TwoLetterISOLanguageName"/>.
	/// </summary>
	IEnumerable<string> GetSupportedLanguages();

	/// <summary>
	/// Returns the item texts known to the provider, one Translation per Id.
	/// </summary>
	List<Translation> GetListOfTranslations();
}
