/*
 * Localized accordion settings; IsNotNullOrEmpty reports whether a localization key is set.
 */
using Configurator.LayoutModels.Localization;

namespace Configurator.LayoutModels;

public class Accordion : Localized
{
    public bool IsNotNullOrEmpty => !string.IsNullOrEmpty(LocalizationKey);
}
