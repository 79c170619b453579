using System.Globalization;
using Microsoft.Extensions.Hosting;

namespace Configurator.Tests;

/// <summary>
/// The language is the program's own (the threads' default culture), so these tests run alone.
/// </summary>
[CollectionDefinition(nameof(LanguageTests), DisableParallelization = true)]
[Collection(nameof(LanguageTests))]
public class LanguageTests : IDisposable
{
    private readonly string _folder = StartSession.NewFolder();

    private IHost Host() => StartSession.Host(_folder);

    private static async Task<string> RunAsync(IHost host, string input) => string.Join(Environment.NewLine, await StartSession.RunAsync(host, input));

    /// <summary>
    /// The default cultures belong to the whole process; resetting them to null keeps a chosen
    /// language from leaking into the tests that follow.
    /// </summary>
    public void Dispose() => CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = null;

    [Fact]
    public async Task ALanguageChangeTranslatesTheBuiltLayout()
    {
        using var host = Host();
        var output = await RunAsync(host, "layout\nlanguage de\nmenu\nframe 0 0\nhelp 1001\n");

        Assert.Contains("0 System: 0 Systemeinstellungen", output);
        Assert.Contains("1000 Ruhezeit = 60", output);
        Assert.Contains("\"text\":\"Tiefschlaf\"", output);
        Assert.DoesNotContain("!!!", output);
    }

    [Fact]
    public async Task TheChosenLanguageIsKeptForTheNextStart()
    {
        using (var first = Host())
        {
            await RunAsync(first, "language de\nquit\n");
            // The first host is stopped before the next one starts on the same folder. The next
            // host must then find the language there without a language command.
            await first.StopAsync();
        }

        using var next = Host();
        Assert.True(File.Exists(Path.Combine(_folder, "UserSettings.json")));
        Assert.Contains("1000 Ruhezeit = 60", await RunAsync(next, "layout\nframe 0 0\n"));
    }
}
