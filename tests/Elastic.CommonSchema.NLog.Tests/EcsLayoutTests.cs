using System.Text.Json;
using Elastic.CommonSchema.NLog;
using NLog;

namespace Elastic.CommonSchema.NLog.Tests;

public class EcsLayoutTests
{
    [Fact]
    public void LogEventIsRenderedAsEcsJsonDocument()
    {
        // The positional {0} argument must be rendered into message, not left as a template.
        var logEvent = LogEventInfo.Create(LogLevel.Warn, "Port", null, "Port {0} lost", new object[] { "COM3" });

        var json = new EcsLayout().Render(logEvent);

        using var document = JsonDocument.Parse(json);
        Assert.Equal("Port COM3 lost", document.RootElement.GetProperty("message").GetString());
        Assert.Equal("Warn", document.RootElement.GetProperty("log.level").GetString());
        Assert.True(document.RootElement.TryGetProperty("@timestamp", out _));
        Assert.True(document.RootElement.TryGetProperty("host", out _));
        // Process fields are expected to stay out of the document.
        Assert.False(document.RootElement.TryGetProperty("process", out _));
    }
}
