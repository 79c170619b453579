/*
 * Groups two integer ids with a name and a value kept as text.
 */
namespace Configurator.Communication.Models;

public record SensorStatus(int IoId, int AvlId, string Value, string Name);
