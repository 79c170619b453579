using Communication.Debug;

namespace Communication.Tests;

public class MessageTablesTests
{
    [Fact]
    public void TableFileInfoIsReadAndAnInvalidFileIsRejected()
    {
        var path = Path.GetTempFileName();
        try
        {
            var table = DebugPortListenerTests.Table("1.2.3", "Jan 5 2024 10:00:00", 2, (7, "text"));
            File.WriteAllBytes(path, table);
            Assert.Equal(new MessageTableInfo("1.2.3", "Jan 5 2024 10:00:00", 2), MessageTablesFacade.GetFileInformation(path));
            // CPU id 1 differs from the file's 2, so the info is invalid.
            Assert.False(MessageTablesFacade.GetFileInformation(path, cpuId: 1).IsValid);
            Assert.False(MessageTablesFacade.LoadFromFile(path).IsEmpty);

            // Dropping the last two bytes leaves the last text without its '\0', and the whole
            // table loads as empty rather than partly.
            File.WriteAllBytes(path, table[..^2]);
            Assert.True(MessageTablesFacade.LoadFromFile(path).IsEmpty);
            // A wrong magic gives an empty table too.
            Assert.True(MessageTablesFacade.LoadFromBytes("MTAX"u8).IsEmpty);
        }
        finally
        {
            File.Delete(path);
        }
    }

}
