/*
 * Immutable record bundling a localization key with display text and a value.
 */
namespace Configurator.Base.Device;

public record TableLabelProps(string LocalizationKey, string Text, string Value);
