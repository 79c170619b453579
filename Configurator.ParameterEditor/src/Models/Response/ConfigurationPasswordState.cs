/*
 * Names the three outcomes for a configuration password: leave it unchanged, add it, or remove it.
 */
namespace Configurator.ParameterEditor.Models.Response;

public enum ConfigurationPasswordState
{
    NoChange,
    Add,
    Remove,
}
