using System.Text;
using Configurator.Configuration.Csv.ListFileFormatters;
using Configurator.Configuration.Models;
using Configurator.Device;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Enums;
using Configurator.Shared.Web;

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
        var formatted = beacons.Format(Lines("BBBB:1", "AAAA", "BBBB:1", "", "0001"));
        Assert.Equal(["0001", "AAAA", "BBBB:1"], formatted.Result);
        Assert.NotNull(formatted.Warning);

        var buttons = ListFormatterFactory.Create(new TypedFileTransfer { FileType = FileType.IbuttonList });
        Assert.Equal(["0123456789ABCDEF"], buttons.Format(Lines("0123456789ABCDEF")).Result);
        Assert.True(buttons.Format(Lines("0123456789ABCDEF", "XYZ")).IsError);
    }

    [Fact]
    public void TheModemFileNeedsAnActiveUserKeyAndTheDtbNameGivesTheVersion()
    {
        var service = new UpdateFileService(new NoKeys(), new ModemFirmwareFileNameValidator(new CurrentDevice()));

        Assert.Equal(StaticResources.Resources.UserKey_ModemFWUpdateKey, service.GetModemFile("EG915UEUABR03A02M08.zip").Error);

        var dtb = Path.Combine(Directory.CreateTempSubdirectory().FullName, "fw123e.xim");
        File.WriteAllText(dtb, "");
        Assert.Equal("fw123", UpdateFileService.GetDtbFile(dtb).Value);
        Assert.True(UpdateFileService.GetDtbFile("fw123.xim").IsFailure);
    }

    /// <summary>
    /// A user-key store with no key in it.
    /// </summary>
    private sealed class NoKeys : IUserKeysService
    {
        public event EventHandler? KeyAdded { add { } remove { } }
        public event EventHandler? KeyRemoved { add { } remove { } }
        public Result<UserKey> AddKey(UserKey key) => Result.Fail<UserKey>("not stored");
        public Result<UserKey[]> GetAllKeys() => Result.Ok(Array.Empty<UserKey>());
        public Result<UserKey[]> GetAllActiveKeys() => Result.Ok(Array.Empty<UserKey>());
        public Result<string[]> GetActiveKeyValuesOfType(UserKeyType keyType) => Result.Ok(Array.Empty<string>());
        public Result<UserKey> GetKey(int id) => Result.Fail<UserKey>("no key");
        public Result DeleteKey(int id) => Result.Fail("no key");
        public Result DeleteKeys(int[] ids) => Result.Fail("no key");
        public Result<UserKey> ParseKey(string keyString) => Result.Fail<UserKey>("no key");
    }
}
