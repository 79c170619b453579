/*
 * Extends the base data store with per-session Session and UserSettings slots.
 */
using Configurator.Data.Common.Interfaces;
using Configurator.Data.Settings;

namespace Configurator.Data;

public interface IDataStoreServer : IDataStore
{
    public Session? Session { get; set; }
    public UserSettings? UserSettings { get; set; }
}
