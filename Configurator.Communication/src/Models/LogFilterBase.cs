/*
 * Unsealed record pairing an unsigned 64-bit id with an enabled flag.
 */
namespace Configurator.Communication.Models;

public record LogFilterBase(ulong Id, bool Enabled);
