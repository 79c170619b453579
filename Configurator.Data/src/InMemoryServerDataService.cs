/*
 * Answers settings requests for one session at a time on top of InMemoryDataService. Every call
 * goes through _serverDataStore, which is chosen by GetOrCreateDataStore. With the public
 * constructor that call must come first, because the field is otherwise unassigned. Most getters
 * and setters read or change the live UserSettings object in place. GetUserSettingsAsync hands out
 * a copy, and SetUserSettingsAsync merges selected fields into the stored settings.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Configurator.Data.Common;
using Configurator.Data.Interfaces;
using Configurator.Data.Settings;
using Configurator.ParameterEditor.Helpers;
using Configurator.Shared.Web;
using EnsureThat;


namespace Configurator.Data;

public sealed class InMemoryServerDataService : InMemoryDataService, IDataServiceServer
{
    private readonly InMemoryDataStoreManager _dataStoreManager;
    /// <summary>
    /// The store of the session currently being served. Switching sessions replaces it for all
    /// later calls on this instance.
    /// </summary>
    private IDataStoreServer _serverDataStore;

    public InMemoryServerDataService(
        [NotNull] IDeviceGuideUpdater deviceGuideUpdater,
        [NotNull] InMemoryDataStoreManager dataStoreManager
    )
        : base(deviceGuideUpdater)
    {
        _dataStoreManager = EnsureArg6.IsNotNull(dataStoreManager);
    }

    /// <summary>
    /// Wraps the given store in a manager where it is registered under Guid.Empty, and selects it
    /// right away.
    /// </summary>
    internal InMemoryServerDataService(IDataStoreServer dataStore, IDeviceGuideUpdater deviceGuideUpdater)
        : base(dataStore, deviceGuideUpdater)
    {
        EnsureArg6.IsNotNull(dataStore);
        _dataStoreManager = new InMemoryDataStoreManager(dataStore);
        _serverDataStore = dataStore;
    }

    public Task SetSessionExpirationAsync(DateTimeOffset sessionExpirationDate)
    {
        _serverDataStore.Session!.ExpirationDate = sessionExpirationDate;
        return Task.CompletedTask;
    }

    /// <summary>
    /// Points both the base class DataStore and _serverDataStore at the same session store,
    /// creating it if needed.
    /// </summary>
    public void GetOrCreateDataStore(Guid sessionId)
    {
        var dataStore = _dataStoreManager.GetOrCreateDataStore(sessionId);
        DataStore = dataStore;
        _serverDataStore = dataStore;
    }

    public void SetSession(Session? session)
    {
        _serverDataStore.Session = session;
    }

    /// <summary>
    /// The new session takes its language from the stored settings and never expires until
    /// SetSessionExpirationAsync sets a date.
    /// </summary>
    public Task<Session?> CreateSessionAsync(Guid sessionId)
    {
        _serverDataStore.Session = new Session
        {
            SessionGuid = sessionId,
            SelectedLanguage = _serverDataStore.UserSettings!.SelectedLanguage,
            ExpirationDate = DateTimeOffset.MaxValue,
        };
        return Task.FromResult(_serverDataStore.Session);
    }

    public async Task<string> GetCurrentLanguageAsync() =>
        await Task.FromResult(_serverDataStore.UserSettings!.SelectedLanguage);

    /// <summary>
    /// Lookup matches the hardware version ignoring case, and the spec id and online flag exactly.
    /// </summary>
    public Task<DeviceSettings?> GetDeviceSettingsAsync(string hwVersion, int specId, bool online) =>
        Task.FromResult(_serverDataStore.UserSettings!.DeviceSettings.FirstOrDefault(hwVersion, specId, online));

    public Task<Session?> GetSessionAsync()
    {
        return Task.FromResult(_serverDataStore?.Session)!;
    }

    public Task<UserSettings?> GetUserSettingsAsync()
    {
        // Passes the stored settings through DeepCloneViaJson instead of returning the stored
        // instance.
        return Task.FromResult(_serverDataStore.UserSettings.DeepCloneViaJson());
    }

    public string? GetDefaultFwSelected()
    {
        return _serverDataStore.UserSettings!.DefaultFwSelected;
    }

    /// <summary>
    /// Returns the value that was just assigned.
    /// </summary>
    public string? SetDefaultFwSelected(string? fwSelected)
    {
        return _serverDataStore.UserSettings!.DefaultFwSelected = fwSelected;
    }

    public string? GetSelectedFw()
    {
        return _serverDataStore.UserSettings!.SelectedFw;
    }

    public string? SetSelectedFw(string? selectedFw)
    {
        return _serverDataStore.UserSettings!.SelectedFw = selectedFw;
    }

    public Task SetCurrentLanguageAsync(string language)
    {
        _serverDataStore.UserSettings!.SelectedLanguage = language;
        return Task.CompletedTask;
    }

    /// <summary>
    /// Equals compares only HwVersion, SpecId and Online. So an entry ("A1", 3, true) replaces any
    /// stored ("A1", 3, true), whatever its path, and the new entry goes to the end of the list.
    /// </summary>
    public Task SetDeviceSettingsAsync(DeviceSettings deviceSettings)
    {
        _serverDataStore.UserSettings!.DeviceSettings.RemoveAll(ds => ds.Equals(deviceSettings));
        _serverDataStore.UserSettings!.DeviceSettings.Add(deviceSettings);
        return Task.CompletedTask;
    }

    public Task SetUserSettingsAsync(UserSettings userSettings)
    {
        UpdateUserSettings(userSettings);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Merges rather than replaces the settings. ConfiguratorLogPath, DefaultFwSelected and
    /// SelectedFw are not copied. Device entries are added or updated but never removed, and a null
    /// DeviceSettings list leaves the stored list untouched.
    /// </summary>
    private void UpdateUserSettings(UserSettings userSettings)
    {
        _serverDataStore.UserSettings!.CaptureLogPath = userSettings.CaptureLogPath;
        _serverDataStore.UserSettings.HideOptions = userSettings.HideOptions;
        _serverDataStore.UserSettings.SelectedLanguage = userSettings.SelectedLanguage;
        _serverDataStore.UserSettings.SessionId = userSettings.SessionId;
        UpdateContents(userSettings.ChosenSpecs, _serverDataStore.UserSettings.ChosenSpecs);
        if (userSettings.DeviceSettings is null)
        {
            return;
        }

        foreach (var settings in userSettings.DeviceSettings)
        {
            // A matching entry is updated in place, so references to it stay valid; only
            // LoadStatus, Path and FileName change.
            var oldSettings = _serverDataStore.UserSettings.DeviceSettings.FirstOrDefault(ds => ds.Equals(settings));
            if (oldSettings is null)
            {
                _serverDataStore.UserSettings.DeviceSettings.Add(settings);
            }
            else
            {
                oldSettings.LoadStatus = settings.LoadStatus;
                oldSettings.Path = settings.Path;
                oldSettings.FileName = settings.FileName;
            }
        }
    }

    /// <summary>
    /// Makes destination mirror source. Example: source {a:1, b:2} and destination {b:5, c:3} give
    /// {a:1, b:2}. The keys to remove are copied with ToArray before any removal.
    /// </summary>
    private void UpdateContents(
        IDictionary<string, int> source,
        ConcurrentDictionary<string, int> destination
    )
    {
        foreach (var entry in source)
        {
            destination.AddOrUpdate(entry.Key, entry.Value, (_, _) => entry.Value);
        }
        foreach (var key in destination.Keys.Where(k => !source.Keys.Contains(k)).ToArray())
        {
            destination.TryRemove(key, out var _);
        }
    }
}
