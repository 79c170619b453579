/*
 * Keeps one session's state in memory and persists only its UserSettings, as indented JSON in a
 * file whose name depends on the session id. The constructor loads that file or falls back to
 * defaults. Save writes the settings back unless DoNothingOnSave is set, and Destroy deletes the
 * file. SetDataStore copies all four state references from another store.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using Configurator.Base;
using Configurator.Data.Common.Interfaces;
using Configurator.Data.Settings;
using Configurator.LayoutModels.DeviceGuide;
using Configurator.LayoutServices;
using Configurator.Shared.Metrics;
using Microsoft.Extensions.Logging;

namespace Configurator.Data;

public class InMemoryDataStore : IDataStoreServer
{
    private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();

    /// <summary>
    /// Null properties are left out of the written JSON, so on reload they keep whatever the
    /// UserSettings constructor assigns.
    /// </summary>
    private static readonly JsonSerializerOptions UserSettingsSerializerOptions =
        new()
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            WriteIndented = true,
        };

    private readonly string _settingsPath;

    /// <summary>
    /// Keeps the shared settings file in the application data folder that UserSettings also uses.
    /// </summary>
    public InMemoryDataStore()
        : this(Guid.Empty, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalterex", "DRALAVO")) { }

    /// <summary>
    /// With Guid.Empty the file is "&lt;dir&gt;/UserSettings.json"; with any other id it is
    /// "&lt;dir&gt;/UserSettings-&lt;id&gt;.json", so each session has its own file.
    /// </summary>
    public InMemoryDataStore(Guid sessionId, string pathToSettingsDirectory)
    {
        _settingsPath = Path.Combine(
            pathToSettingsDirectory,
            sessionId == Guid.Empty ? "UserSettings.json" : $"UserSettings-{sessionId}.json"
        );
        // Settings are read here, once, so later reads are served from memory until Save writes
        // them back.
        UserSettings = GetUserSettings();
    }

    public Session? Session { get; set; }
    public DeviceConfiguration? Configuration { get; set; }
    public UserSettings? UserSettings { get; set; }
    public DeviceGuide? DeviceGuide { get; set; }

    public bool DoNothingOnSave { get; init; }

    /// <summary>
    /// Assigns references, so both stores then share the same Session and UserSettings instances,
    /// and a change through one is seen by the other.
    /// </summary>
    internal void SetDataStore(InMemoryDataStore dataStore)
    {
        Session = dataStore.Session;
        Configuration = dataStore.Configuration;
        UserSettings = dataStore.UserSettings;
        DeviceGuide = dataStore.DeviceGuide;
    }

    public void Save()
    {
        if (!DoNothingOnSave)
        {
            SaveUserSettingsToFile();
        }
    }

    public void Destroy()
    {
        DeleteUserSettingsFile();
    }

    private void SaveUserSettingsToFile()
    {
        File.WriteAllText(
            _settingsPath,
            JsonSerializer.Serialize(UserSettings, UserSettingsSerializerOptions),
            Encoding.UTF8
        );
    }

    /// <summary>
    /// A missing file yields default settings. Any read or parse error is logged and also yields
    /// defaults, so a corrupt file is overwritten on the next Save.
    /// </summary>
    private UserSettings GetUserSettings()
    {
        if (!File.Exists(_settingsPath))
        {
            return new UserSettings();
        }

        try
        {
            return JsonSerializer.Deserialize<UserSettings>(
                File.ReadAllText(_settingsPath, Encoding.UTF8),
                UserSettingsSerializerOptions
            )!;
        }
        catch (Exception e)
        {
            Logger.LogError(e, "Unable to deserialize UserSettings");
            return new UserSettings();
        }
    }

    /// <summary>
    /// Only the file is removed; the settings held in memory stay as they are.
    /// </summary>
    private void DeleteUserSettingsFile()
    {
        if (File.Exists(_settingsPath))
        {
            File.Delete(_settingsPath);
        }
    }
}
