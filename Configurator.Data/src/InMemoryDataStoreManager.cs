/*
 * Maps session ids to data stores in a concurrent dictionary and creates a file-backed
 * InMemoryDataStore the first time an id is requested. It reports the session count to an event
 * source after each creation and each removal. Removing a session also deletes that store's
 * settings file, and PersistAllDataStores saves every registered store.
 */
namespace Configurator.Data;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using EnsureThat;
using Microsoft.Extensions.Logging;
using Configurator.Shared.Metrics;
using Configurator.Base;

public sealed class InMemoryDataStoreManager
{
    private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();
    private readonly string _pathToSettingsDirectory;
    private readonly ConcurrentDictionary<Guid, IDataStoreServer> _dataStoreSessions = [];

    public InMemoryDataStoreManager(string pathToUserSettingsDirectory)
    {
        _pathToSettingsDirectory = EnsureArg6.IsNotNull(pathToUserSettingsDirectory);
    }

    /// <summary>
    /// Pre-registers the given store under Guid.Empty. The settings directory is empty, so stores
    /// created later get a file name relative to the working directory.
    /// </summary>
    internal InMemoryDataStoreManager(IDataStoreServer dataStore)
    {
        _pathToSettingsDirectory = string.Empty;
        _dataStoreSessions.TryAdd(Guid.Empty, dataStore);
    }

    /// <summary>
    /// An existing store is returned as is; otherwise a new store is built, which reads that
    /// session's settings file, and is added under the id.
    /// </summary>
    public IDataStoreServer GetOrCreateDataStore(Guid sessionId)
    {
        if (_dataStoreSessions.TryGetValue(sessionId, out var dataStore))
        {
            return dataStore;
        }

        dataStore = new InMemoryDataStore(sessionId, _pathToSettingsDirectory);
        SetDataStore(sessionId, dataStore);
        SessionCountEventSource.Log.SessionCount(_dataStoreSessions.Count);
        return dataStore;
    }

    /// <summary>
    /// An unknown id does nothing; a known one is unregistered and its settings file deleted.
    /// </summary>
    public void RemoveDataStore(Guid sessionId)
    {
        if (!_dataStoreSessions.TryRemove(sessionId, out var dataStore))
        {
            return;
        }

        dataStore.Destroy();
        SessionCountEventSource.Log.SessionCount(_dataStoreSessions.Count);
    }

    public IEnumerable<IDataStoreServer> GetAllDataStores()
    {
        return _dataStoreSessions.Values;
    }

    /// <summary>
    /// Each store decides for itself whether Save writes anything, for example through
    /// DoNothingOnSave.
    /// </summary>
    public void PersistAllDataStores()
    {
        Logger.LogInformation("Saving data store sessions");
        foreach (var dataStore in _dataStoreSessions.Values)
        {
            dataStore.Save();
        }
        Logger.LogInformation("Data store sessions have been saved");
    }

    internal void SetDataStore(Guid sessionId, IDataStoreServer dataStore)
    {
        _dataStoreSessions[sessionId] = dataStore;
    }
}
