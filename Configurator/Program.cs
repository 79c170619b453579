using Configurator;
using Configurator.Base;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

// The start: the host joins every part and runs what runs by itself (port discovery, tracking,
// status polling); the commands come one a line on standard input until "quit" or its end.
using var host = Start.Build(args);
LoggingFacade.Setup(host.Services.GetRequiredService<ILoggerFactory>());
await host.StartAsync();
// Reading standard input blocks, so the commands run beside the host, which Ctrl+C stops.
var commands = Task.Run(() => new Commands(host.Services, Console.Out, echo: Console.IsInputRedirected).RunAsync(Console.In));
await Task.WhenAny(commands, Task.Delay(Timeout.Infinite, host.Services.GetRequiredService<IHostApplicationLifetime>().ApplicationStopping));
await host.StopAsync();
