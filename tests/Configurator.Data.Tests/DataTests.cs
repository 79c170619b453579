using Configurator.Data;
using Configurator.Data.Settings;
using Configurator.ParameterEditor.Helpers;
using Microsoft.Extensions.Logging.Abstractions;

namespace Configurator.Data.Tests;

public class DataTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets a folder of its own.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory().FullName;

    [Fact]
    public void SessionStoreIsCreatedPersistedAndRemoved()
    {
        var manager = new InMemoryDataStoreManager(_dir);
        var sessionId = Guid.NewGuid();
        var store = manager.GetOrCreateDataStore(sessionId);
        // The same session id gives back the same store instance.
        Assert.Same(store, manager.GetOrCreateDataStore(sessionId));

        store.UserSettings!.SelectedLanguage = "de";
        manager.PersistAllDataStores();
        var file = Path.Combine(_dir, $"UserSettings-{sessionId}.json");
        // A new store built for the same id reads the persisted file.
        Assert.Equal("de", new InMemoryDataStore(sessionId, _dir).UserSettings!.SelectedLanguage);

        manager.RemoveDataStore(sessionId);
        // Removing the store deletes its settings file as well.
        Assert.False(File.Exists(file));
        Assert.Empty(manager.GetAllDataStores());
    }

    [Fact]
    public async Task UserSettingsAreMergedIntoTheSessionAndHandedOutAsCopies()
    {
        var service = new InMemoryServerDataService(
            new DeviceGuideUpdater(new DeviceGuideParameterHelper(NullLoggerFactory.Instance)),
            new InMemoryDataStoreManager(_dir));
        service.GetOrCreateDataStore(Guid.NewGuid());
        await service.SetDeviceSettingsAsync(new DeviceSettings("FT3000AA", 1, false));
        (await service.GetUserSettingsAsync())!.ChosenSpecs["old"] = 1;

        // The incoming device settings replace the stored ones, and ChosenSpecs is replaced, so
        // "old" is gone.
        await service.SetUserSettingsAsync(new UserSettings
        {
            SelectedLanguage = "de",
            DeviceSettings = [new DeviceSettings("FT3000AA", 1, false) { Path = "a.cfg" }, new DeviceSettings("FT3000AA", 2, true)],
            ChosenSpecs = new() { ["FT"] = 2 },
        });

        var settings = (await service.GetUserSettingsAsync())!;
        Assert.Equal(2, settings.DeviceSettings.Count);
        // The lookup ignores the case of the hardware version.
        Assert.Equal("a.cfg", (await service.GetDeviceSettingsAsync("ft3000aa", 1, false))!.Path);
        Assert.Equal(["FT"], settings.ChosenSpecs.Keys);
        // The returned settings are a copy; changing them leaves the stored language as it was.
        settings.SelectedLanguage = "fr";
        Assert.Equal("de", await service.GetCurrentLanguageAsync());
    }
}
