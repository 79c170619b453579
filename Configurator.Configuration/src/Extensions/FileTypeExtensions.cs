/*
 * Converts the layout model's file type enum into the protobuf message enum; only BalanceCsv and
 * IoDictionaryXml have a counterpart, and any other value throws NotSupportedException.
 */
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Configuration.Extensions;

public static class FileTypeExtensions
{
    public static FileType ToProtoFileType(this LayoutModels.Enums.FileType fileType) {
        return fileType switch {
            LayoutModels.Enums.FileType.BalanceCsv => FileType.BalanceCsv,
            LayoutModels.Enums.FileType.IoDictionaryXml => FileType.IoDictionaryXml,
            _ => throw new NotSupportedException($"Jalterex.Brirenex.ProtoMessages.FileType does not support {fileType}")
        };
    }
}
