/*
 * Kinds of configuration key, with NoKey as the zero default.
 */
namespace Configurator.Device.Enums;

public enum ConfigurationKeyType
{
    NoKey = 0,
    Primary = 1,
    Recovery = 2,
    Dmk = 3,
}
