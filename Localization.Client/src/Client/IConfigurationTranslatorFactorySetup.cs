/*
 * Declares a setup that registers translators per device family from embedded resources, a path or
 * dictionaries, and hands out the resulting factory.
 */
using Configurator.Base.Device;
using System.Collections.Generic;

namespace Localization.Client;

public interface IConfigurationTranslatorFactorySetup
{
	void AddEmbeddedTranslator(DeviceFamily deviceFamily, string familyName);

	void AddTranslatorFromPath(DeviceFamily deviceFamily, string pathToTranslations);

	void AddTranslatorFromDictionary(
		DeviceFamily deviceFamily,
		IEnumerable<LanguageDictionaryDto> translations);

	IConfigurationTranslatorFactory GetFactory();
}
