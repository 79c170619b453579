/*
 * Immutable positional record pairing a name with its translated text and an integer index.
 */
namespace Configurator.LayoutModels.Localization;

public record TranslatableName(string Name, string TranslatedName, int Index);
