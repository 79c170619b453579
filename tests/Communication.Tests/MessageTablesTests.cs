using System.Globalization;
using Communication.Debug;
using Configurator.Shared.Web.Localization;

namespace Communication.Tests;

public class MessageTablesTests
{
    [Fact]
    public void TableFile_InfoIsRead_AndAnInvalidFileIsRejected()
    {
        var path = Path.GetTempFileName();
        try
        {
            var table = DebugPortListenerTests.Table("1.2.3", "Jan 5 2024 10:00:00", 2, (7, "text"));
            File.WriteAllBytes(path, table);
            Assert.Equal(new MessageTableInfo("1.2.3", "Jan 5 2024 10:00:00", 2), MessageTablesFacade.GetFileInformation(path));
            Assert.False(MessageTablesFacade.GetFileInformation(path, cpuId: 1).IsValid);
            Assert.False(MessageTablesFacade.LoadFromFile(path).IsEmpty);

            File.WriteAllBytes(path, table[..^2]);
            Assert.True(MessageTablesFacade.LoadFromFile(path).IsEmpty);
            Assert.True(MessageTablesFacade.LoadFromBytes("MTAX"u8).IsEmpty);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void ZonelessBuildTime_FormatsAsUtc_AndParsesBack()
    {
        var tz = Environment.GetEnvironmentVariable("TZ");
        Environment.SetEnvironmentVariable("TZ", "Europe/Berlin");
        TimeZoneInfo.ClearCachedData();
        try
        {
            using var _ = new CurrentCultureScope(CultureInfo.GetCultureInfo("de-DE"));
            var formatted = MessageTableExtensions.GetFormattedDateTime("Jan  5 2024 10:00:00");

            Assert.Equal("2024/01/05 10:00:00 GMT +00:00", formatted);
            Assert.Equal(new DateTime(2024, 1, 5, 10, 0, 0), MessageTableExtensions.ParseDateTime(formatted));
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", tz);
            TimeZoneInfo.ClearCachedData();
        }
    }
}
