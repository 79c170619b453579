using Configurator.Shared.Web;
using Configurator.StaticResources;

using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Extensions;

public static class EnumExtensions
{
    /// <summary>
    /// With no path, no file type is allowed; with a path, only ByPath is accepted.
    /// </summary>
    public static Result ChosenFilePathOrType(this FileType fileType, string filePath)
    {
        // Ir nežinome kelio iki failo, failo programiniame kode nėra - reikia žinoti kaip failas pavadintas prietaise
        if (string.IsNullOrEmpty(filePath))
            return fileType switch
            {
                _ => Result.Fail(Resources.FileTypeNotSupportedForFileOperation)
            };

        // Ir nesame įrašę konkretaus (predefined) failo - reikia žinoti kas yra failas
        return fileType switch
        {
            FileType.ByPath => Result.Ok(),
            _ => Result.Fail(Resources.InvalidFileTypeForFileOperationByPath)
        };
    }
}
