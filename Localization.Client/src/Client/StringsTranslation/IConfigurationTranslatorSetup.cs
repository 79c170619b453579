/*
 * Declares setup for a translator: initialization, access to its per-language dictionaries, and
 * the translator itself.
 */
using Configurator.Shared.Web;
using System.Collections.Generic;

namespace Localization.Client.StringsTranslation;

public interface IConfigurationTranslatorSetup
{
	/// <summary>Initializes the translator, e.g. loads dictionary.</summary>
	void Initialize();

	List<LanguageDictionary> GetLanguageDictionaries();

	IConfigurationTranslator GetTranslator();
}
