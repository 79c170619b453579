using Configurator.Configuration.Models;
using Configurator.Data.Common.Interfaces;
using Configurator.Device;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Configurator.Configuration.Tests;

/// <summary>
/// The configuration services of one session, composed by the start (its own classes and the
/// product data, ResourcesLibrary), with the layout of the hardware version FT3000AA generated.
/// </summary>
internal sealed class Session : IDisposable
{
    /// <summary>
    /// Each session gets its own temp data folder, so stored data is never shared between tests.
    /// </summary>
    private readonly IHost _host = Start.Build([$"--DataFolder={Directory.CreateTempSubdirectory().FullName}"]);

    /// <summary>
    /// Set only by WithLayoutAsync; a session made with new Session() leaves it null.
    /// </summary>
    public GeneratedLayout Layout { get; private set; } = null!;

    public T Get<T>() where T : notnull => _host.Services.GetRequiredService<T>();

    public CurrentDevice Device => Get<CurrentDevice>();
    public ParametersEditingService Editing => Get<ParametersEditingService>();
    public GeofenceService Geofence => Get<GeofenceService>();
    public ConfigurationPacker Packer => Get<ConfigurationPacker>();
    public Base.Bluetooth.IBleScenariosService Ble => Get<Base.Bluetooth.IBleScenariosService>();
    public LayoutRepositoryService Repository => Get<LayoutRepositoryService>();
    public SearchService Search => Get<SearchService>();
    public HelpService Help => Get<HelpService>();

    public static async Task<Session> WithLayoutAsync()
    {
        var session = new Session();
        var metadata = session.Get<MetadataGenerator.Models.ILayoutProvider>().Provide("FT3000AA", null);
        Assert.True(metadata.IsSuccess, metadata.Error);
        // With failIfUnsupported set, anything the generator cannot handle fails instead of being
        // skipped.
        var generated = await session.Get<LayoutGenerationService>().GenerateLayoutAsync(metadata.Value, null!, failIfUnsupported: true);
        Assert.True(generated.IsSuccess, generated.Error);
        session.Layout = generated.Value;
        return session;
    }

    /// <summary>
    /// Reads configuration 1, the id of the generated layout.
    /// </summary>
    public string Value(int parameterId) => Get<IDataService>().GetDeviceConfiguration(1, true)!.Properties[parameterId].ParameterValue;

    public void Dispose() => _host.Dispose();
}
