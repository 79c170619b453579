using Configurator.LayoutModels;
using Configurator.LayoutModels.Enums;
using Configurator.Shared.Web.Results;

namespace Configurator.Configuration.Csv.ListFileFormatters;

/// <summary>
/// Checks the lines of a list file, drops duplicates and sorts them.
/// </summary>
public interface IListFormatter
{
    BackendResult<string[]> Format(Stream inputStream);
}

/// <summary>
/// Picks the formatter for a list file transfer: one per data type when it names several, its own
/// pattern when it has one, else the fixed iButton or MAC list format.
/// </summary>
public static class ListFormatterFactory
{
    public static IListFormatter Create(TypedFileTransfer fileTransfer) => fileTransfer switch
    {
        { DataTypes.Count: > 0 } => new MultiFormatListFormatter(fileTransfer),
        { Validate.Length: > 0 } => new SingleFormatListFormatter(fileTransfer),
        { FileType: FileType.IbuttonList } => new IButtonListFormatter(),
        _ => new ColonlessMacListFormatter(),
    };
}
