/*
 * Bit flags for transfer directions; UploadDownload combines Download (1) and Upload (2) into 3,
 * and Custom is the separate bit 4.
 */
using System.Text.Json.Serialization;

namespace Configurator.LayoutModels.Enums;

[Flags]
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum TransferTypes
{
    None = 0,
    Download = 1 << 0,
    Upload = 1 << 1,
    UploadDownload = Download | Upload,
    Custom = 1 << 2
}
