/*
 * Declares the server-side data service. It selects a session's store, then reads and writes that
 * session's user settings, language, session record, per-device settings and firmware selections.
 */
using System;
using System.Threading.Tasks;
using Configurator.Data.Common.Interfaces;
using Configurator.Data.Settings;

namespace Configurator.Data.Interfaces;

public interface IDataServiceServer : IDataService
{
    void GetOrCreateDataStore(Guid sessionId);

    Task SetUserSettingsAsync(UserSettings userSettings);
    Task<UserSettings?> GetUserSettingsAsync();
    Task SetCurrentLanguageAsync(string language);
    Task<string> GetCurrentLanguageAsync();

    Task<Session?> GetSessionAsync();
    void SetSession(Session? session);
    Task<Session?> CreateSessionAsync(Guid sessionId);

    Task<DeviceSettings?> GetDeviceSettingsAsync(string hwVersion, int specId, bool online);
    Task SetDeviceSettingsAsync(DeviceSettings deviceSettings);

    string? GetDefaultFwSelected();
    /// <summary>
    /// These setters return the value they stored.
    /// </summary>
    string? SetDefaultFwSelected(string? fwSelected);

    string? GetSelectedFw();
    string? SetSelectedFw(string? selectedFw);
}
