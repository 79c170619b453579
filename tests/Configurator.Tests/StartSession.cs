using Microsoft.Extensions.Hosting;

namespace Configurator.Tests;

/// <summary>
/// A session of the start as piped input runs it: the host on the device stand-in, the commands one a line.
/// </summary>
internal static class StartSession
{
    internal static string NewFolder() => Directory.CreateTempSubdirectory().FullName;

    internal static IHost Host(string folder, params string[] settings) =>
        Start.Build(["--Features:SimulateDevice=true", $"--DataFolder={folder}", .. settings]);

    /// <summary>Runs the commands; the output lines.</summary>
    internal static async Task<string[]> RunAsync(IHost host, string input)
    {
        var output = new StringWriter();
        await new Commands(host.Services, output).RunAsync(new StringReader(input));
        return output.ToString().Split(Environment.NewLine);
    }
}
