using System.Text;
using Configurator.Configuration.Csv.ListFileFormatters;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Enums;

namespace Configurator.Configuration.Tests;

public class ListAndUpdateFileTests
{
    private static MemoryStream Lines(params string[] lines) => new(Encoding.ASCII.GetBytes(string.Join('\n', lines)));

    [Fact]
    public void ListFilesAreFormattedInOneOrSeveralFormats()
    {
        var beacons = ListFormatterFactory.Create(new TypedFileTransfer
        {
            FileType = FileType.IbeaconList,
            DataTypes = [new FileDataType { Validate = "^[0-9A-F]{4}$" }, new FileDataType { Validate = "^[0-9A-F]{4}:[0-9]+$" }],
        });
        // Each line may match either data type. Empty lines and duplicates are dropped and the
        // rest sorted, with a warning given.
        var formatted = beacons.Format(Lines("BBBB:1", "AAAA", "BBBB:1", "", "0001"));
        Assert.Equal(["0001", "AAAA", "BBBB:1"], formatted.Result);
        Assert.NotNull(formatted.Warning);

        var buttons = ListFormatterFactory.Create(new TypedFileTransfer { FileType = FileType.IbuttonList });
        Assert.Equal(["0123456789ABCDEF"], buttons.Format(Lines("0123456789ABCDEF")).Result);
        // A single invalid line makes the whole file an error.
        Assert.True(buttons.Format(Lines("0123456789ABCDEF", "XYZ")).IsError);
    }

    [Fact]
    public void TheModemFileNeedsAnActiveUserKeyAndTheDtbNameGivesTheVersion()
    {
        using var session = new Session();
        var service = session.Get<UpdateFileService>();

        // Without an active user key the modem file is refused, and the message is the key's
        // resource text.
        Assert.Equal(StaticResources.Resources.UserKey_ModemFWUpdateKey, service.GetModemFile("EG915UEUABR03A02M08.zip").Error);

        // Created empty in its own temp folder, so "fw123" can only come from the file name.
        var dtb = Path.Combine(Directory.CreateTempSubdirectory().FullName, "fw123e.xim");
        File.WriteAllText(dtb, "");
        Assert.Equal("fw123", UpdateFileService.GetDtbFile(dtb).Value);
        Assert.True(UpdateFileService.GetDtbFile("fw123.xim").IsFailure);
    }
}
