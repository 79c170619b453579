using Configurator.Shared.Web;
using Configurator.StaticResources;

using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Extensions;

public static class EnumExtensions
{
    /// <summary>
    /// With no path, only file types the device knows by name are allowed; with a path, only
    /// AnyFile is accepted.
    /// </summary>
    public static Result ChosenFilePathOrType(this FileType fileType, string filePath)
    {
        // Ir nežinome kelio iki failo, failo programiniame kode nėra - reikia žinoti kaip failas pavadintas prietaise
        if (string.IsNullOrEmpty(filePath))
            return fileType switch
            {
                FileType.SparkyFile => Result.Ok(),
                FileType.TedgeTraffelimiterFile => Result.Ok(),
                _ => Result.Fail(Resources.FileTypeNotSupportedForFileOperation)
            };

        // Ir nesame įrašę konkretaus (predefined) failo - reikia žinoti kas yra failas
        return fileType switch
        {
            FileType.AnyFile => Result.Ok(),
            _ => Result.Fail(Resources.InvalidFileTypeForFileOperationByPath)
        };
    }
}
