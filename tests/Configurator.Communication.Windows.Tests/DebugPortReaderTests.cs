/*
 * Tests DebugPortReader with in-memory doubles for the serial link, the message table locator and
 * the terminal hub. The link answers the reader's build-info request with a build info and two log
 * frames; the locator gives a table only for build 1.0.0, so frame 1 decodes through it while
 * frame 7 does not. The tests check what reaches the hub and the log file in the temp folder, log
 * redirection, a port that fails to open and a port that is unplugged.
 */
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Text;
using Communication.Debug;
using Configurator.Communication.Windows.DebugTerminal;
using Configurator.Messaging;
using Configurator.Messaging.Models;
using Configurator.Shared.Web;
using Microsoft.Extensions.Logging.Abstractions;

namespace Configurator.Communication.Windows.Tests;

public class DebugPortReaderTests
{
    [Fact]
    public async Task DecodesTheDeviceBytesIntoTheLogFileAndTheTerminalAndRedirectsTheLog()
    {
        // A unique name keeps this run's log file, named after the last part of the port path
        // inside the temp folder, apart from other runs.
        var name = $"dbg{Guid.NewGuid():N}";
        var hub = new Hub();
        var reader = new DebugPortReader($"/dev/{name}", null, hub, new Locator(), NullLoggerFactory.Instance, new DeviceLink(), CancellationToken.None);
        Assert.Equal(Path.Combine(Path.GetTempPath(), name), reader.LogFileName);

        // Polls up to 50 times at 100 ms for the two messages the hub should receive.
        for (var i = 0; i < 50 && hub.Messages.Count < 2; i++) await Task.Delay(100);
        // Frame 1 with argument 42 goes through the table text Voltage {0} mV; frame 7 has no
        // table entry and shows as dots followed by its raw argument.
        Assert.Equal(["Voltage 42 mV", "......hi"], hub.Messages.Select(m => m.Message));
        Assert.All(hub.Messages, m => Assert.Equal($"/dev/{name}", m.Port));
        var log = File.ReadAllText(reader.LogFileName!);
        // Each log line is a space, a date and time to the millisecond, the text and CRLF.
        Assert.Matches(@"^ \d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} Voltage 42 mV\r\n \S+ \S+ \.\.\.\.\.\.hi\r\n$", log);

        var newPath = Path.Combine(Path.GetTempPath(), name + ".log");
        // After redirection and disposal the new file holds exactly the text the old one had.
        Assert.True((await reader.RedirectDebugPortLogAsync(newPath)).IsSuccess);
        await reader.DisposeAsync();
        Assert.Equal(log, File.ReadAllText(newPath));
        File.Delete(newPath);
        File.Delete(Path.Combine(Path.GetTempPath(), name));
    }

    [Fact]
    public async Task APortThatDoesNotOpenLeavesNoLogFileOpenAndAnUnpluggedPortIsReported()
    {
        var name = $"dbg{Guid.NewGuid():N}";
        // With Connected false OpenAsync returns a failure, and the constructor is expected to
        // throw InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => new DebugPortReader($"/dev/{name}", null, new Hub(), new Locator(), NullLoggerFactory.Instance, new DeviceLink { Connected = false }, CancellationToken.None));
        // Opening the log file for sole use succeeds only once the reader has closed it.
        new FileStream(Path.Combine(Path.GetTempPath(), name), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        File.Delete(Path.Combine(Path.GetTempPath(), name));

        var link = new DeviceLink();
        var reader = new DebugPortReader($"/dev/{name}", null, new Hub(), new Locator(), NullLoggerFactory.Instance, link, CancellationToken.None);
        var inaccessible = new TaskCompletionSource<string>();
        reader.OnPortInaccessible += (_, port) => inaccessible.TrySetResult(port);
        // From the next poll on, WaitForDataAsync throws IOException, which the reader is expected
        // to report through OnPortInaccessible with the port name; the wait gives up after five
        // seconds.
        link.Unplugged = true;
        Assert.Equal($"/dev/{name}", await inaccessible.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        await reader.DisposeAsync();
        File.Delete(Path.Combine(Path.GetTempPath(), name));
    }

    /// <summary>
    /// Builds a frame: 0xA5, the packet length as a little-endian 16-bit value, then the packet of
    /// four zero bytes, the id little-endian and the UTF-8 arguments; Frame(1, "42") gives A5 08 00
    /// 00 00 00 00 01 00 and then the two bytes of 42.
    /// </summary>
    private static byte[] Frame(ushort id, string arguments)
    {
        var packet = new byte[] { 0, 0, 0, 0, (byte)id, (byte)(id >> 8) }.Concat(Encoding.UTF8.GetBytes(arguments)).ToArray();
        return [0xA5, (byte)packet.Length, (byte)(packet.Length >> 8), .. packet];
    }

    /// <summary>
    /// Answers the build-info request with its build info, then sends a known and an unknown message.
    /// </summary>
    private sealed class DeviceLink : IDebugTerminalLink
    {
        private readonly ConcurrentQueue<byte[]> _pending = new();

        public SerialPort SerialPort => null!;
        public bool Connected { get; init; } = true;
        public bool Unplugged { get; set; }
        /// <summary>
        /// Throws when Connected is true and returns a failure when it is false.
        /// </summary>
        public Task<Result> OpenAsync(string address, CancellationToken ct) =>
            Connected ? throw new InvalidOperationException("already open") : Task.FromResult(Result.Fail("no such port"));

        public void Close()
        {
        }

        /// <summary>
        /// Waits the given delay, then throws if Unplugged is set, else reports whether a chunk is
        /// queued.
        /// </summary>
        public async Task<bool> WaitForDataAsync(int delayBetweenChecksMs, CancellationToken ct)
        {
            await Task.Delay(delayBetweenChecksMs);
            return Unplugged ? throw new IOException("unplugged") : !_pending.IsEmpty;
        }

        /// <summary>
        /// Hands over one whole queued chunk per call and returns its length.
        /// </summary>
        public Task<int> ReadAsync(byte[] array, int offset, int count, CancellationToken ct)
        {
            _pending.TryDequeue(out var bytes);
            bytes.CopyTo(array, offset);
            return Task.FromResult(bytes.Length);
        }

        public Task<bool> WriteAsync(ReadOnlyMemory<byte> bytes, CancellationToken ct)
        {
            // Only an exact empty-argument frame with id 0xFFFF triggers the reply: the build
            // info, then frames 1 and 7, queued as one chunk; every write reports success.
            if (bytes.Span.SequenceEqual(Frame(0xFFFF, "")))
                _pending.Enqueue([.. Frame(0xFFFF, "1.0.0\0Jan 5 2024 10:00:00\00"), .. Frame(1, "42"), .. Frame(7, "hi")]);
            return Task.FromResult(true);
        }
    }

    private sealed class Locator : IMessageTableLocator
    {
        public Task InitAsync(CancellationToken ct) => Task.CompletedTask;

        /// <summary>
        /// Build 1.0.0 gets a table holding the text Voltage {0} mV; any other build gets the empty
        /// table.
        /// </summary>
        public Task<IMessageTable> FindMessageTableAsync(string buildVersion, string buildTime, int cpuId, CancellationToken ct) =>
            Task.FromResult(buildVersion == "1.0.0"
                ? MessageTablesFacade.LoadFromBytes([.. "MTAB\0\0\0\0"u8, .. "1.0.0\0Jan 5 2024 10:00:00\0"u8, 1, 0, .. "Voltage {0} mV\0"u8])
                : MessageTablesFacade.FtEmpty);
    }

    private sealed class Hub : ITerminalHubPublisher
    {
        /// <summary>
        /// Collects only what is sent to the port group; the other two sends are dropped.
        /// </summary>
        public ConcurrentQueue<TerminalMessage> Messages { get; } = new();

        public Task SendPortAvailabilityEventAsync(PortAvailability portAvailability) => Task.CompletedTask;

        public Task SendPortMessagesForGroupAsync(string portName, IEnumerable<TerminalMessage> messages)
        {
            foreach (var message in messages) Messages.Enqueue(message);
            return Task.CompletedTask;
        }

        public Task SendPortMessagesEventAsync(IEnumerable<TerminalMessage> messages) => Task.CompletedTask;
    }
}
