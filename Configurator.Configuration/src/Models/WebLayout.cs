/*
 * Immutable bundle of layout metadata, string-keyed validations and translations, with raw
 * parameters and file options left null unless supplied.
 */
using Configurator.ParameterEditor.Models.RegexValidation;
using Configurator.Shared.Web.Configuration;
using Localization.Client;
using MetadataGenerator.Models.Layout;

namespace Configurator.Configuration.Models;

public record WebLayout(LayoutMetadata Layout, Dictionary<string, Validation> Validations, List<LanguageDictionaryDto> Translations, List<RawDeviceParameter>? Parameters = null, FileOptions? FileOptions = null);
