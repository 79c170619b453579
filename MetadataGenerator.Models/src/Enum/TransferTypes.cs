namespace MetadataGenerator.Models.Enum;

/// <summary>
/// File transfer type specifier.
/// </summary>
[Flags]
public enum TransferTypes
{
    /// <summary>
    /// Unknown/none
    /// </summary>
    None = 0x0,

    /// <summary>
    /// Allows the user to download file from the device.
    /// </summary>
    Download = 0x1,

    /// <summary>
    /// Allows the user to upload file to the device.
    /// </summary>
    Upload = 0x2,

    /// <summary>
    /// Allows the user to both upload and download files from the device.
    /// </summary>
    UploadDownload = Download | Upload,

    /// <summary>
    /// A transfer type text that is not a known type.
    /// </summary>
    Custom = 0x4
}
